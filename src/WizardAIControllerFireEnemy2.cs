/*
 * Wizard AI variant whose player-health and self-health decisions do nothing.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerFireEnemy2
/// 
/// </summary>


public class WizardAIControllerFireEnemy2 : WizardAIController {
	
	public override void PlayerHealthDecision()
	{
		
	}
	
	public override void SelfHealthDecision()
	{
	}
}
