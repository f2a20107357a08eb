using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerTute2Enemy
/// 
/// Designed for the tutorial, limited set of decisions
/// 
/// </summary>


public class WizardAIControllerTute2Enemy : WizardAIController {

	
}
