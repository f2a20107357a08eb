using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerTute1Enemy
/// 
/// Designed for the tutorial, limited set of decisions
/// 
/// </summary>


public class WizardAIControllerTute1Enemy : WizardAIController {

	/// <summary>
	/// Both values are zeroed, so this decision can come up only once.
	/// </summary>
	public override void DefensiveDecision()
	{
		waidm.Defensiveness = 0f;
		waidm.DefensiveWeighting = 0f;
		
		AddHealth();
	}
}
