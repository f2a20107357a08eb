/*
 * When a cast succeeds, spawns the projectile two units in front of the player and starts it. Cast
 * quality sets only its mass, while damage comes from a fixed base.
 */
using UnityEngine;


public class TargetHandlerInteractProjectileModifyMass : TargetHandler
{
	public GameObject projectile;
	public float BaseDamageValue;
	
	public override void evaluatenode()
	{
		//Instantiate projectile
		GameObject proj = (GameObject)Instantiate(this.projectile, this.playerAvatar.transform.position + this.playerAvatar.transform.forward*2, this.playerAvatar.transform.rotation);
		proj.GetComponent<ProjectileInteractiveController>().CalledStart();
											  
		print (proj);
		//add damage value
		ProjectileInteractiveController PIC = proj.GetComponent<ProjectileInteractiveController>();
		// e.g. a base of 10 with modifiers 1.2 and 1.5 gives 18; the single-attack modifier is
		// reset to 1 afterwards.
		PIC.DamageValue = this.BaseDamageValue * this.whc.offensiveDamageModifier * this.whc.singleOffensiveDamageModifier;
		PIC.ProjectileMass = this.abilityValueResult; 

		// reporting reverting back to normal single attack damage modifier
		this.whc.singleOffensiveDamageModifier = 1f;
	}
}
