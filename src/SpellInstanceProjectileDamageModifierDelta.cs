/*
 * Fires one pooled projectile whose damage is baseDamageValue scaled by offensiveDamageModifier,
 * while abilityResult goes to the projectile's damage-modifier delta instead of its damage.
 */
using UnityEngine;

public class SpellInstanceProjectileDamageModifierDelta : SpellInstance {
	public GameObject projectile;
	public float baseDamageValue;

	public override void ExecuteSpell(){
		GameObject newProj = SpawnProjectileFromTemplate(projectile, transform.position, transform.rotation);
		if(newProj!=null){
			ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
			newProjScript.DamageValue = (baseDamageValue * offensiveDamageModifier);
			newProjScript.ProjectileDamageModifierDelta = abilityResult;
		}
	}
}
