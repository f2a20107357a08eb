/*
 * Fires one pooled projectile with unscaled baseDamageValue damage and spreads abilityResult over
 * three deltas: in full to damage, times secondaryValueMod to the secondary value, and times
 * secondaryDurationMod to duration. With 5 and the defaults, these are 5, 1 and 2.
 */
using UnityEngine;

public class SpellInstanceProjectileOverallModifierDelta : SpellInstance {
	public GameObject projectile;
	public float baseDamageValue;
	public float secondaryValueMod= .2f;
	public float secondaryDurationMod=.4f;

	public override void ExecuteSpell(){
		GameObject newProj = SpawnProjectileFromTemplate(projectile, transform.position, transform.rotation);
		if(newProj!=null){
			ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
			newProjScript.DamageValue = (baseDamageValue);
			newProjScript.ProjectileDamageModifierDelta = abilityResult;
			newProjScript.ProjectileSecondaryValueModifierDelta = (abilityResult*secondaryValueMod);
			newProjScript.ProjectileSecondaryDurationDelta = (abilityResult*secondaryDurationMod);
		}
	}
}
