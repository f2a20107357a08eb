using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerWave
/// 
/// Controls wave AI
/// 
/// </summary>


public class WizardAIControllerWave : WizardAIController {
	
	/// <summary>
	/// At battle end the child spawner only stops acting; runners that are already out are left
	/// alone.
	/// </summary>
	public override void BattleEnd(bool playVictory)
	{
		gameObject.GetComponentInChildren<RunningWaveSpawnerScript>().StopActions();
	}

	/// <summary>
	/// Update is overridden to stop the base decision loop from running.
	/// </summary>
	protected override void Update(){
		//decision making happens in wave controller, not here
	}
}
