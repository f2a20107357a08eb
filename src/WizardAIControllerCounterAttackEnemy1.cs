using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerCounterAttackEnemy1
/// 
/// </summary>


public class WizardAIControllerCounterAttackEnemy1 : WizardAIController {
	
}
