/*
 * On an avatar hit, deals scaled damage, then drains manaDamage mana, which no modifier scales.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageMana : ProjectileInteractiveController {
	
	public float manaDamage;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
		hisscript.CostMana(manaDamage);
	}
}
