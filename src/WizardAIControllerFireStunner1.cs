/*
 * Wizard AI variant whose player-health and self-health decisions do nothing.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerFireStunner1
/// 
/// </summary>


public class WizardAIControllerFireStunner1 : WizardAIController {
	
	public override void PlayerHealthDecision()
	{
		
	}
	
	public override void SelfHealthDecision()
	{
	}
}
