/*
 * Strikes at once instead of flying. CalledStart finds the Player-tagged object, caches its health
 * controller and runs ExecuteSpell, which moves onto the target, deals damage, spawns the optional
 * effect and dies. ResetCharacteristics reuses the cached references, so CalledStart must run
 * first.
 */
using UnityEngine;

public class ProjectileInteractiveControllerInstantDamage : ProjectileInteractiveController {
	
	private WizardHealthController whc;
	private GameObject playeravatar;
	public GameObject damageEffect;
	
	public override void CalledStart()
	{
		playeravatar = GameObject.FindGameObjectWithTag("Player");
		whc = playeravatar.GetComponent<WizardHealthController>();
		ExecuteSpell();
	}
	
	public override void ResetCharacteristics()
	{
		ExecuteSpell();
	}
	
	private void ExecuteSpell()
	{
		transform.position = playeravatar.transform.position;
		whc.takeProjectileDamage(DamageValue * DamageValueModifier);
		if (damageEffect != null)
		{
			Instantiate(damageEffect, transform.position,transform.rotation*Quaternion.Euler(0,180.0f,0));
		}
		HitAvatarDeath();
		PlaySoundOnCast();
	}
}
