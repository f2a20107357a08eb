/*
 * On an avatar hit, deals scaled damage, then adds an AIThinkDelayModifierBuff built from the
 * scaled SecondaryValue, SecondaryDuration and Stackable to the target through the BuffManager.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageAIThinkDelay : ProjectileInteractiveController {
	
	public bool Stackable = false;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
		BuffManager buffman = GameReferee.GetManager<BuffManager>();
		buffman.AddBuff(new AIThinkDelayModifierBuff(SecondaryValue * SecondaryValueModifier,
			SecondaryDuration,Stackable,hit.gameObject));
	}
}
