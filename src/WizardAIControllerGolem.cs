using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerGolem
/// 
/// Controls golem AI
/// 
/// </summary>


public class WizardAIControllerGolem : WizardAIController {
	
	/// <summary>
	/// Empty on purpose: the base start-up does not run for golems.
	/// </summary>
	protected override void Start(){
		//nothing special
	}
	
	public override void BattleEnd(bool playVictory)
	{
	}
	
	/// <summary>
	/// Update is overridden to stop the base decision loop from running.
	/// </summary>
	protected override void Update(){
		//decision making happens in golem controller, not here
	}
}
