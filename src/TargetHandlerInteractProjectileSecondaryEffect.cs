/*
 * When a cast succeeds, spawns the projectile two units in front of the player with damage from
 * the fixed base times both attack modifiers. The cast value sets its secondary value.
 */
using UnityEngine;


public class TargetHandlerInteractProjectileSecondaryEffect : TargetHandler
{
	public GameObject projectile;
	public float BaseDamageValue;
	
	public override void evaluatenode()
	{
		//Instantiate projectile
		GameObject proj = (GameObject)Instantiate(this.projectile, this.playerAvatar.transform.position + this.playerAvatar.transform.forward*2, this.playerAvatar.transform.rotation);
		proj.GetComponent<ProjectileInteractiveController>().CalledStart();
		
		//add damage value
		proj.GetComponent<ProjectileInteractiveController>().DamageValue = this.BaseDamageValue * this.whc.offensiveDamageModifier * this.whc.singleOffensiveDamageModifier;
		// e.g. a cast value of 4 with abilityEffectModifier 1.5 gives a secondary value of 6.
		proj.GetComponent<ProjectileInteractiveController>().SecondaryValue = this.abilityValueResult * this.whc.abilityEffectModifier; 

		// reporting reverting back to normal single attack damage modifier
		this.whc.singleOffensiveDamageModifier = 1f;
	}
}
