/*
 * On an avatar hit, deals scaled damage and adds a DisableBuff whose duration shrinks as the
 * target's stunCounter rises.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageDisable : ProjectileInteractiveController {
	
	public bool Stackable = false;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		hit.GetComponent<WizardHealthController>().takeProjectileDamage(DamageValue * DamageValueModifier);
		BuffManager buffman = GameReferee.GetManager<BuffManager>();
		float currentstunduration = SecondaryDuration;
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		// With SecondaryDuration 4 and stunCounter 2, the duration is 4·0.75/2 = 1.5, floored at
		// 0.7; a counter of 0 keeps the full duration.
		if (hisscript.stunCounter > 0)
		{
			currentstunduration = Mathf.Max(SecondaryDuration * 0.75f / hisscript.stunCounter, 0.7f);
		}
		buffman.AddBuff(new DisableBuff(SecondaryValue * SecondaryValueModifier,
			currentstunduration,Stackable,hit.gameObject));
	}
}
