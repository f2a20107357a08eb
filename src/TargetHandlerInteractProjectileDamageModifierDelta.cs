/*
 * When a cast succeeds, spawns the projectile two units in front of the player, starts it and
 * stores the cast value as its damage-modifier delta. No damage value is set here.
 */
using UnityEngine;


public class TargetHandlerInteractProjectileDamageModifierDelta : TargetHandler
{
	public GameObject projectile;
	public float BaseDamageValue;
	
	public override void evaluatenode()
	{
		//Instantiate projectile
		GameObject proj = (GameObject)Instantiate(this.projectile, this.playerAvatar.transform.position + this.playerAvatar.transform.forward*2, this.playerAvatar.transform.rotation);
		proj.GetComponent<ProjectileInteractiveController>().CalledStart();
		
		//add damage value
		ProjectileInteractiveController PIC = proj.GetComponent<ProjectileInteractiveController>();
		// The pending single-attack modifier is still reset to 1 below, without being applied to
		// this projectile.
		PIC.ProjectileDamageModifierDelta = this.abilityValueResult;

		// reporting reverting back to normal single attack damage modifier
		this.whc.singleOffensiveDamageModifier = 1f;
	}
}
