/*
 * Wizard AI variant that ignores player-health decisions and heals at once on a self-health
 * decision.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerFireTurtleEnemy1
/// 
/// </summary>


public class WizardAIControllerFireTurtleEnemy1 : WizardAIController {
	
	public override void PlayerHealthDecision()
	{
		
	}
	
	public override void SelfHealthDecision()
	{
		AddHealth();
	}
}
