/*
 * A burst spell. ExecuteSpell arms a timed spawner, sets the Enemy-tagged animation to channel 1
 * and plays the cast particles. Update then fires projectileQuantity pooled projectiles, the first
 * after initialDelay and the rest timeDelay apart, each dealing abilityResult times
 * offensiveDamageModifier. Once the count is spent, the next expiry calls TurnOffSpawner, which
 * reverts both.
 */
using UnityEngine;

public class SpellInstanceRepeatSpawner : SpellInstance {
	public GameObject projectilePrefab;
	public GameObject projectileCastEffect;
	private GameObject particleEffect;
	public int projectileQuantity;
	public float initialDelay;
	public float timeDelay;
	private AnimationManager am;
	private bool isActive;
	private int projectileAcc;
	private float timeAcc;
	private ParticleSystem ps;
	// Use this for initialization
	protected override void Start () {
		base.Start();
		am = GameObject.FindGameObjectWithTag("Enemy").GetComponentInChildren<AnimationManager>();
		// The cast effect is created once at the caster's pose and is not parented to it.
		particleEffect = Instantiate(projectileCastEffect, this.transform.position, this.transform.rotation) as GameObject;
		ps = particleEffect.GetComponentInChildren<ParticleSystem>();
		isActive = false;
		timeAcc = initialDelay;
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			// Timing depends on frames: with a quantity of 3, an initialDelay of 0.5 and a
			// timeDelay of 0.2, shots leave at about 0.5, 0.7 and 0.9 seconds, and the spawner
			// stops near 1.1.
			if(timeAcc < 0){
				if(projectileAcc>0){
					GameObject newProj = SpawnProjectileFromTemplate(projectilePrefab, transform.position, transform.rotation);
					if(newProj!=null){
						ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
						newProjScript.DamageValue = (abilityResult*offensiveDamageModifier);
					}
					timeAcc = timeDelay;
					projectileAcc--;
				}else{
					TurnOffSpawner();
				}
			}
			timeAcc -= Time.deltaTime;
		}
	}

	public override void ExecuteSpell(){
		isActive = true;
		timeAcc = initialDelay;
		projectileAcc = projectileQuantity;
		am.SetChannel(1);
		ps.Play();
	}

	public void TurnOffSpawner(){
		isActive = false;
		am.SetChannel(0);
		ps.Stop();
	}
}
