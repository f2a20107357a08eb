/*
 * Wizard AI variant whose self-health decision heals over HealDuration instead of at once.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerEarthDreamCounter1
/// 
/// </summary>


public class WizardAIControllerEarthDreamCounter1 : WizardAIController {

	public override void SelfHealthDecision(){
		AddHealthOverTime(HealDuration);
	}
}
