/*
 * Wizard AI variant that heals at once on a self-health decision and, when hit, casts the spell
 * instance at TakeHitProjectileIndex.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerEarthEnemy1
/// 
/// </summary>


public class WizardAIControllerEarthEnemy1 : WizardAIController {
	
	public int TakeHitProjectileIndex;
	
	public override void SelfHealthDecision(){
		AddHealth();
	}
	
	public override void TakeHitDecision()
	{
		am.AttackCast(spellInstanceObjects[TakeHitProjectileIndex]);
	}
}
