using UnityEngine;

public class ProjectileInteractiveControllerManaBurnDamage : ProjectileInteractiveController {

	public override void ResolveAvatarHit(Collider hit)
	{
		// The damage is passed negated, together with the secondary value times its modifier.
		hit.GetComponent<WizardHealthController>().takeManaBurnDamage(-DamageValue * DamageValueModifier, SecondaryValue * SecondaryValueModifier);
	}
}
