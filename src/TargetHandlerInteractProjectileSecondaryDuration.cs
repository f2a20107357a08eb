/*
 * When a cast succeeds, spawns the projectile two units in front of the player and starts it.
 * Damage and secondary value come from fixed bases, and the cast value sets only the secondary
 * duration.
 */
using UnityEngine;

public class TargetHandlerInteractProjectileSecondaryDuration : TargetHandler
{
	public GameObject projectile;
	public float BaseDamageValue;
	public float BaseSecondaryValue;
	
	public override void evaluatenode()
	{
		//Instantiate projectile
		GameObject proj = (GameObject)Instantiate(this.projectile, this.playerAvatar.transform.position + this.playerAvatar.transform.forward*2, this.playerAvatar.transform.rotation);
		proj.GetComponent<ProjectileInteractiveController>().CalledStart();
		
		//add damage value
		ProjectileInteractiveController PIC = proj.GetComponent<ProjectileInteractiveController>();
		PIC.DamageValue = this.BaseDamageValue * this.whc.offensiveDamageModifier * this.whc.singleOffensiveDamageModifier;
		PIC.SecondaryValue = this.BaseSecondaryValue;
		// Scaled by abilityEffectModifier, e.g. a cast value of 4 with modifier 1.5 gives 6.
		PIC.SecondaryDuration = this.abilityValueResult * this.whc.abilityEffectModifier;

		// reporting reverting back to normal single attack damage modifier
		this.whc.singleOffensiveDamageModifier = 1f;
	}
}
