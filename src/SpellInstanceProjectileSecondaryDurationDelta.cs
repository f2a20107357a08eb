/*
 * Fires one pooled projectile whose damage is baseDamageValue times offensiveDamageModifier, and
 * sends abilityResult to the projectile's secondary-duration delta rather than to damage.
 */
using UnityEngine;

public class SpellInstanceProjectileSecondaryDurationDelta : SpellInstance {
	public GameObject projectile;
	public float baseDamageValue;

	public override void ExecuteSpell(){
		GameObject newProj = SpawnProjectileFromTemplate(projectile, transform.position, transform.rotation);
		if(newProj!=null){
			ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
			newProjScript.DamageValue = (baseDamageValue*offensiveDamageModifier);
			newProjScript.ProjectileSecondaryDurationDelta = abilityResult;
		}
	}
}
