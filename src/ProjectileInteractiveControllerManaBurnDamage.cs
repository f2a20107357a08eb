/*
 * On an avatar hit, applies mana-burn damage with both the scaled DamageValue and the scaled
 * SecondaryValue.
 */
using UnityEngine;

public class ProjectileInteractiveControllerManaBurnDamage : ProjectileInteractiveController {

	public override void ResolveAvatarHit(Collider hit)
	{
		hit.GetComponent<WizardHealthController>().takeManaBurnDamage(DamageValue * DamageValueModifier, SecondaryValue * SecondaryValueModifier);
	}
}
