/*
 * Drives one runner enemy. Awake sets up its animation layers and starts it walking, AssignSpeed
 * sends it along its forward axis, and touching a Player-tagged collider damages that player and
 * switches to the attack animation. CalledTrigger always notifies the projectile, but only an
 * element found in damageElement starts the death sequence, which raises Died with the prefab name
 * from SetName after 1.2 seconds. ResetCharacteristics restores the collider, animation and glow
 * so a pooled runner can be used again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 
/// RunnerControllerScript
/// 
/// Controls the actions of the runners
/// 
/// </summary>


public class RunnerControllerScript : MonoBehaviour {

	public float damage;
	public int[] damageElement;

	private string originPrefabName;

	public GameObject glowPlane;

	public AudioClip attackPlayerSound;
	public AudioClip deathSound;
	public AudioClip[] spellCollisionSound;
	
	private Animation anim;
	
	public delegate void DeathEvent(GameObject sender, RunnerControllerScript controller, string originprefabname);
	public event DeathEvent Died;
	
	void Awake()
	{
		anim = GetComponentInChildren(typeof(Animation)) as Animation;
		
		// Higher layers win in Unity animation blending, so attack and die (3) override run (2),
		// which overrides walk (1) and idle (0).
		anim["idle"].layer = 0;
	 	anim["run"].layer = 2;
	 	anim["walk"].layer = 1;
	 	anim["attack"].layer = 3;
		anim["die"].layer = 3;
		
		anim.Stop();
		anim.Play("idle");
		anim.Play("walk");
		anim.Play("run");
	 	// Run plays with weight 0, so walk shows until AssignSpeed raises the run weight.
	 	anim.Blend("run",0);
		
		glowPlane.renderer.enabled = true;
		
	}
  
	public void ResetCharacteristics()
	{
		collider.enabled = true;
		
		anim.Stop();
		anim.Play("idle");
		anim.Play("walk");
		anim.Play("run");
	 	anim.Blend("run",0);
		
		glowPlane.renderer.enabled = true;
	}
  
	public void AssignSpeed(float runspeed)
	{
		rigidbody.velocity = transform.forward*runspeed;
		
		// Only speeds above 5 switch to the run animation; the spawner's default 14.5 / 6 ≈ 2.42
		// keeps the walk.
		if (runspeed > 5.0f)
	  	{anim.Blend("run",1);}
	}
	
	void OnTriggerEnter( Collider hit ) {
   
		if( hit.CompareTag("Player") )
		{
			// The collider goes off first so this runner cannot trigger on the player again.
			collider.enabled = false;
			
			hit.GetComponent<WizardHealthController>().takeProjectileDamage(damage);
			
			rigidbody.velocity = Vector3.zero;
			
			anim.Play("attack");
			anim.Stop("run");
			anim.Stop("walk");
			
			audio.PlayOneShot(attackPlayerSound);
		}
	}

	public void CalledTrigger(GameObject projectile, int comparedcen) {
		
		projectile.GetComponent<ProjectileInteractiveController>().HitAvatarDeath();
		
		for (int i=0;i<damageElement.Length;i++)
		{
			if (comparedcen == damageElement[i])
			{
				
				PlaySpellCollisionSound();
				audio.PlayOneShot(deathSound);
				
				DeathEffect();
				
				// Break stops duplicate entries in damageElement from starting the death sequence
				// twice.
				break;
			}
		}

	}
	
	public void DeathEffect()
	{
		StartCoroutine(DeathSequence());	
	}
	
	public void PlayerLoseBehaviour() {
           
		rigidbody.velocity = Vector3.zero;
		collider.enabled = false;
		
		anim.Stop("run");
		anim.Stop("walk");
   	}
	
	IEnumerator DeathSequence() {

		rigidbody.velocity = Vector3.zero;
		
		collider.enabled = false;
  		anim.CrossFade("die", 0.1f, PlayMode.StopAll);

		glowPlane.renderer.enabled = false;

		// The wait lets the die animation play before listeners get Died.
		yield return new WaitForSeconds(1.2f);

		RaiseDied();
	}
	
	public void RaiseDied() {
		if (Died != null)
			Died(gameObject, this, originPrefabName);
	}

	public void SetName(string originprefabname) {

		originPrefabName = originprefabname;

	}

	void PlaySpellCollisionSound()
	{
		GameObject nso = new GameObject("SoundObj");
		nso.AddComponent<AudioSource>();
		
		// The int overload of Random.Range excludes its upper bound, so every clip can be picked;
		// the array must not be empty.
		AudioClip spellsound = spellCollisionSound[UnityEngine.Random.Range(0, spellCollisionSound.Length)];

		nso.audio.PlayOneShot(spellsound);
		
		// The sound plays on its own temporary object, which is destroyed once the clip's length
		// has passed.
		Destroy(nso.gameObject, spellsound.length);
	}
}
