/*
 * Fires one pooled projectile per cast from the caster's pose; its damage is abilityResult times
 * offensiveDamageModifier, so 10 and 1.5 give 15.
 */
using UnityEngine;

public class SpellInstanceProjectileBasicDamage : SpellInstance {

	public GameObject projectile;

	public override void ExecuteSpell(){
		base.ExecuteSpell();
		GameObject newProj = SpawnProjectileFromTemplate(projectile, transform.position, transform.rotation);
		if(newProj!=null){
			ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
			newProjScript.DamageValue = (abilityResult * offensiveDamageModifier);
		}
	}
}
