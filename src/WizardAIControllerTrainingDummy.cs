using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerTrainingDummy
/// 
/// Has NO healing because.. well lets see what kind of boss you make without that.. :P
/// </summary>


public class WizardAIControllerTrainingDummy : WizardAIController {


	/// <summary>
	/// Overridden to leave out self healing.
	/// </summary>
	public override void SelfHealthDecision(){
	}
}
