using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerEarthDefensive1
/// 
/// Pattern for the defensive earth rizzard
/// </summary>


public class WizardAIControllerEarthDefensive1 : WizardAIController {

	
}
