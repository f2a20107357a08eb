using UnityEngine;

/// <summary>
/// Fires a projectile whose damage is the cast strength times both offensive modifiers.
/// </summary>
public class TargetHandlerInteractProjectile : TargetHandler
{
	public GameObject projectile;
	
	public override void evaluatenode()
	{
		//Instantiate projectile
		GameObject proj = (GameObject)Instantiate(this.projectile, this.playerAvatar.transform.position + this.playerAvatar.transform.forward*2, this.playerAvatar.transform.rotation);
		proj.GetComponent<ProjectileInteractiveController>().CalledStart();

		//add damage value
		proj.GetComponent<ProjectileInteractiveController>().DamageValue = this.abilityValueResult * this.whc.offensiveDamageModifier * this.whc.singleOffensiveDamageModifier;

		// reporting reverting back to normal single attack damage modifier
		this.whc.singleOffensiveDamageModifier = 1f;
	}
}
