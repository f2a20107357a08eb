/*
 * Outside GodMode, removes health directly through addHealth, scaled by the target's defence
 * modifier, instead of going through takeProjectileDamage.
 */
using UnityEngine;

public class ProjectileInteractiveControllerDirectDamageHealth : ProjectileInteractiveController {
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		if (!hisscript.GodMode)
		{
			hisscript.addHealth(-DamageValue * DamageValueModifier * hisscript.overallDefenceModifier,true);
		}
	}
}
