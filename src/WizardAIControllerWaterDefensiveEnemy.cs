/*
 * Water enemy whose self-health decision heals over HealDuration through a regen buff.
 */
using UnityEngine;

public class WizardAIControllerWaterDefensiveEnemy : WizardAIController
{	
	public override void SelfHealthDecision()
	{
		AddHealthOverTime(HealDuration);
	}
}
