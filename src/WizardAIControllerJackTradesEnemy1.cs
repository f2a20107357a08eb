using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerJackTradesEnemy1
/// 
/// </summary>


public class WizardAIControllerJackTradesEnemy1 : WizardAIController {
	
}
