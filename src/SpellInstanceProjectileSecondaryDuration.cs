/*
 * Fires one pooled projectile with fixed baseDamageValue damage. The modifier scales the secondary
 * value instead (baseSecondaryValue times offensiveDamageModifier), and abilityResult becomes the
 * secondary duration.
 */
using UnityEngine;

public class SpellInstanceProjectileSecondaryDuration : SpellInstance {
	public GameObject projectile;
	public float baseDamageValue;
	public float baseSecondaryValue;

	public override void ExecuteSpell(){
		GameObject newProj = SpawnProjectileFromTemplate(projectile, transform.position, transform.rotation);
		if(newProj!=null){
			ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
			newProjScript.DamageValue = (baseDamageValue);
			newProjScript.SecondaryValue = (baseSecondaryValue * offensiveDamageModifier);
			newProjScript.SecondaryDuration = abilityResult;
		}
	}
}
