/*
 * On an avatar hit, deals scaled damage, then adds a negative ManaRegenBuff built from the scaled
 * SecondaryValue for SecondaryDuration.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageOverTimeMana : ProjectileInteractiveController {
	
	public bool Stackable = false;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
		BuffManager buffman = GameReferee.GetManager<BuffManager>();
		buffman.AddBuff(new ManaRegenBuff(-SecondaryValue * SecondaryValueModifier,	SecondaryDuration,Stackable,hit.gameObject));
	}
}
