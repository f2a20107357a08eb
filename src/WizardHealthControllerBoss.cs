/*
 * Replaces the death sequence for boss wizards. The same bookkeeping as the base die runs at once,
 * but the defeat animation and the post-death spirit effect are delayed through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class WizardHealthControllerBoss : WizardHealthController {

	public float animSwitchDeathDelay = 4.0f;
	public float animSoundDelay = 0.4f;
	
  	public override void die ()
	{
		isDead = true;
		isDisabled = true;
		TurnOffCollider();
		
		GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs(gameObject);
		
		GameObject gh = GameObject.FindGameObjectWithTag("GameHandler");
		gh.GetComponent<GameHandler>().ReportDeath(gameObject.tag, gameObject);
		
		AnimationManager a = GetComponentInChildren<AnimationManager>();
		if (a != null){
			if (gameObject.CompareTag("Enemy"))
			{
				GetComponent<WizardAIController>().StopAllCoroutines();
				GetComponent<WizardAIController>().AnnounceDecision(null);
				
				a.StopAllAnimations();
			}
			SelfEffectsManager se = GetComponent<SelfEffectsManager>();
			
			if (se != null){
				se.StopAllEffects();
			}
			
			GodMode = true;
		}

		StartCoroutine(DeathAnimExtension(a));
	}

	/// <summary>
	/// Plays this object's AudioSource, then the defeat animation after animSoundDelay, then the
	/// spirit effect after a further animSwitchDeathDelay; with the defaults these come 0.4 s and
	/// 4.4 s after death. It runs even when no AnimationManager was found.
	/// </summary>
	IEnumerator DeathAnimExtension(AnimationManager am)
	{
		audio.Play();		
		yield return new WaitForSeconds(animSoundDelay);

		if (am != null){
			am.Defeat();
		}
		
		yield return new WaitForSeconds(animSwitchDeathDelay);
		
		GetComponentInChildren<SpiritEffectsManager>().PostDeathAnimation();
	}
}
