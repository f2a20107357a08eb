/*
 * Wizard AI variant that casts the spell instance at defensiveProjectileIndex as its defensive
 * decision and raises a projectile ward when hit.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerJackTradesEnemy2
/// 
/// </summary>


public class WizardAIControllerJackTradesEnemy2 : WizardAIController {
	
	public int defensiveProjectileIndex;
	
	public override void DefensiveDecision()
	{
		am.AttackCast(spellInstanceObjects[defensiveProjectileIndex]);
	}
	
	public override void TakeHitDecision()
	{
		ProjectileWard();
	}
}
