/*
 * Water wizard whose self-health decision casts a healing-over-time buff lasting HealDuration.
 */
using UnityEngine;

public class WizardAIControllerWaterDefensive1 : WizardAIController
{
	public override void SelfHealthDecision()
	{
		AddHealthOverTime(HealDuration);
	}
}
