/*
 * Fires one pooled projectile with damage baseDamageValue times offensiveDamageModifier, and
 * passes medianMassValue and abilityResult to the projectile's AssignStartMass.
 */
using UnityEngine;

public class SpellInstanceProjectileModifyMass : SpellInstance {

	public GameObject projectile;
	public float baseDamageValue;
	public float medianMassValue;


	public override void ExecuteSpell(){
		GameObject newProj = SpawnProjectileFromTemplate(projectile, transform.position, transform.rotation);
		if(newProj!=null){
			ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
			newProjScript.DamageValue = (baseDamageValue * offensiveDamageModifier);
			newProjScript.AssignStartMass(medianMassValue,abilityResult);
		}
	}
}
