using UnityEngine;

/// <summary>
/// 
/// WaveSpawnerHealth
/// 
/// Health of a wave spawner; reports its death to the game handler.
/// 
/// </summary>

public class WaveSpawnerHealth : WizardHealthController {

	/// <summary>
	/// isDead is set before the report, so anything that reads it during ReportDeath sees the
	/// spawner as dead.
	/// </summary>
	public override void die(){
		isDead = true;

		GameObject.FindGameObjectWithTag("GameHandler").GetComponent<GameHandler>().ReportDeath(gameObject.tag,gameObject);
		Destroy (gameObject);
	}

	public override void AIInitialiseValues(float additionalhealth)
	{
	}

	public override void AddStunToken(){}

	public override void RemoveStunToken(){}
}
