/*
 * A timed beam spell. ExecuteSpell shows the edge and line objects, plays the sound, sets the
 * Enemy-tagged animation to channel 1 and starts a lifetime. While the beam is active, Update
 * raycasts forward up to 50 units once per tickTime and moves the edge to whatever it hits. When
 * liveTime runs out, DeactivateBeam reverses all of this.
 */
using UnityEngine;

public class SpellInstanceBeam : SpellInstance {
	public GameObject beamEdgeObject;
	public GameObject beamLineSpawnObject;
	private Transform beamEdgeTransform;
	public float massDamagePerSec;
	public float healthDamagePerSec;

	public float tickTime;
	public float liveTime;
	private float timeAccumulator;
	private float tickAccumulator;

	private Vector3 holdingPosition;
	
	private bool isActive;
	private AnimationManager am;


	protected override void Start () {
		am = GameObject.FindGameObjectWithTag("Enemy").GetComponentInChildren<AnimationManager>();
		beamEdgeTransform = beamEdgeObject.transform;
		beamEdgeTransform.rotation = Quaternion.Euler(Vector3.zero);
		holdingPosition = new Vector3(0,0,2500);
		// The beam stays off until the first cast.
		DeactivateBeam();
	}

	public override void ExecuteSpell(){
		ActivateBeam();
		ResetTimeToLive();
	}
	

	void Update () {
		if(isActive){
			tickAccumulator-=Time.deltaTime;
			if(tickAccumulator<0){
				
				RaycastHit hit;
				if(Physics.Raycast(transform.position, transform.forward, out hit, 50f)){
					beamEdgeTransform.position = hit.transform.position;
					if(hit.collider.CompareTag("Player")){
						// Damage per tick is the per-second rate times tickTime: 20 per second
						// with 0.25-second ticks deals 5.
						hit.collider.GetComponent<WizardHealthController>().takeProjectileDamage(healthDamagePerSec*tickTime);
					}else if(!hit.collider.CompareTag("AIReaction")){
						// Any hit not tagged AIReaction is treated as a projectile, which loses
						// mass and is raised as died once its mass goes below zero.
						ProjectileInteractiveController projController = hit.collider.GetComponent<ProjectileInteractiveController>();	
						projController.ProjectileMass -= (massDamagePerSec*tickTime);
						if(projController.ProjectileMass <0){
							projController.RaiseDied();
						}
					}
				}
				tickAccumulator = tickTime;
			}
			timeAccumulator-=Time.deltaTime;
			if(timeAccumulator<0){
				DeactivateBeam();
			}
		}
	}

	private void ResetTimeToLive(){
		timeAccumulator = liveTime;
		// The negative value makes the first Update of a cast fire a tick at once.
		tickAccumulator = -1;
	}

	private void ActivateBeam(){
		beamEdgeTransform.position = transform.position;
		beamLineSpawnObject.transform.position = transform.position;
		beamEdgeObject.active = true;
		beamLineSpawnObject.active = true;
		isActive = true;
		audio.Play();
		am.SetChannel(1);
	}

	public void DeactivateBeam(){
		beamEdgeTransform.position = holdingPosition;
		beamLineSpawnObject.transform.position = holdingPosition;
		beamEdgeObject.active = false;
		beamLineSpawnObject.active = false;
		isActive = false;
		audio.Stop();
		am.SetChannel(0);
	}
}
