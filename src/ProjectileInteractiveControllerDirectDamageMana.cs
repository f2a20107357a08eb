/*
 * Outside GodMode, subtracts scaled damage from the target's mana and plays its hit animation.
 */
using UnityEngine;

public class ProjectileInteractiveControllerDirectDamageMana : ProjectileInteractiveController {
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		if (!hisscript.GodMode)
		{
			hisscript.addMana(-DamageValue * DamageValueModifier);
			hisscript.PlayHitAnimation();
		}
	}
}
