using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerEarthStandard1
/// 
/// Pattern for a basic earth elementalist
/// </summary>


public class WizardAIControllerEarthStandard1 : WizardAIController {

	/// <summary>
	/// Uses an instant heal.
	/// </summary>
	public override void SelfHealthDecision(){
		AddHealth();
	}
}
