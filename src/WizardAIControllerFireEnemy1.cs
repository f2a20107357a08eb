/*
 * Wizard AI variant that ignores player-health decisions and answers a self-health decision with
 * an attack buff, setting SelfHealthWeighting to 0 until the buff's duration has passed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// WizardAIControllerFireEnemy1
/// 
/// </summary>


public class WizardAIControllerFireEnemy1 : WizardAIController {
	
	float startingSelfHPValue;
	
	protected override void Start()
	{
		base.Start();
		
		startingSelfHPValue = waidm.SelfHealthWeighting;
	}
	
	public override void PlayerHealthDecision()
	{
		
	}
	
	public override void SelfHealthDecision()
	{
		AttackUp(AttackUpDuration);
		waidm.SelfHealthWeighting = 0f;
		
		StartCoroutine(ResetThreshold());
	}
	
	IEnumerator ResetThreshold()
	{
		// Waits AttackUpDuration, then restores the weighting read in Start.
		yield return new WaitForSeconds(AttackUpDuration);
		waidm.SelfHealthWeighting = startingSelfHPValue;
	}
}
