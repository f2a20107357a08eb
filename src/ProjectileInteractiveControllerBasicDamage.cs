/*
 * On an avatar hit, deals DamageValue scaled by DamageValueModifier through the target's
 * WizardHealthController.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamage : ProjectileInteractiveController {
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
	}
}
