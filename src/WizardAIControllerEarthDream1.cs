using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerEarthDream1
/// 
/// Dream earth :: use tactic to give Shrink to player
/// </summary>


public class WizardAIControllerEarthDream1 : WizardAIController {

	public int reactionProjectileIndex;
	
	/// <summary>
	/// Casts the projectile set up in the inspector as the reaction.
	/// </summary>
	public override void ReactionDecision()
	{
		am.AttackCast(spellInstanceObjects[reactionProjectileIndex]);
	}

	public override void SelfHealthDecision(){
		AddHealth();
	}
	
	/// <summary>
	/// The defensive decision puts up a projectile ward instead of a buff.
	/// </summary>
	public override void DefensiveDecision()
	{
		//dream level has nethergate as a ProjectileWard
		//this represents the subconscious messing up attacks
		
		ProjectileWard();
	}
}
