using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerEarthFire1
/// 
/// Pattern for the E-F earth rizzard
/// </summary>


public class WizardAIControllerEarthFire1 : WizardAIController {

	
}
