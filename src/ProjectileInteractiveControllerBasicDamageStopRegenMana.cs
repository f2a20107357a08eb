/*
 * On an avatar hit, deals scaled damage and adds a StopRegenManaBuff with value 0; only
 * SecondaryDuration and Stackable come from this projectile.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageStopRegenMana : ProjectileInteractiveController {
	
	public bool Stackable = false;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
		BuffManager buffman = GameReferee.GetManager<BuffManager>();
		buffman.AddBuff(new StopRegenManaBuff(0.0f,	SecondaryDuration,Stackable,hit.gameObject));
	}
}
