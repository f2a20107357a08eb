using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerWaterCounter1
/// 
/// </summary>


public class WizardAIControllerWaterCounter1 : WizardAIController {
	
}
