/*
 * Makes a ParticleAnimator shatter. PlayShatter restores the animator's starting forces, then
 * after delay seconds swaps in shatterForce and randomForce.
 */
using UnityEngine;
using System.Collections;

public class IceParticleShatter : MonoBehaviour {
	
	public float delay = 1;
	
	public Vector3 shatterForce;
	public Vector3 randomForce;
	private Vector3 startShatterForce;
	private Vector3 startRandomForce;
	
	ParticleAnimator PA;
	
	// Use this for initialization
	void Start () {
		PA = GetComponent<ParticleAnimator>();
		startShatterForce = PA.force;
		startRandomForce = PA.rndForce;
			
		// A root yaw past 180° negates the shatter forces, so they push the mirrored way.
		if(transform.root.eulerAngles.y > 180){
			shatterForce *= -1;
			randomForce *= -1;
		}
	}
	
	public void PlayShatter(){
		
		// Resetting first lets a replay start from the calm forces.
		PA.force = startShatterForce;
		PA.rndForce = startRandomForce;
	
		StartCoroutine(Shatter());
	}
	
	IEnumerator Shatter(){
		yield return new WaitForSeconds(delay);
		PA.force = shatterForce;
		PA.rndForce = randomForce;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
