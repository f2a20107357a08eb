/*
 * Wizard AI variant that heals at once on a self-health decision. A defence or attack buff zeroes
 * the matching WizardAIDecisionMaker weighting for the buff's duration, then restores the value
 * read in Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// WizardAIControllerCrossLowCombo1
/// 
/// </summary>


public class WizardAIControllerCrossLowCombo1 : WizardAIController {

	private float startingDefValue;
	private float startingPHPValue;

	protected override void Start()
	{
		base.Start();
		// Read after base.Start so the reset coroutines can put them back.
		startingDefValue = waidm.DefensiveWeighting;
		startingPHPValue = waidm.PlayerHealthWeighting;
	}
	

	public override void SelfHealthDecision(){
		AddHealth();
	}
	
	public override void DefensiveDecision()
	{
		DefenceUp(DefenceUpDuration);
		StartCoroutine(DefReset());
	}
	
	public override void PlayerHealthDecision()
	{
		AttackUp(AttackUpDuration);
		StartCoroutine(PlayerHPReset());
	}
	
	
	IEnumerator DefReset()
	{
		waidm.DefensiveWeighting = 0f;
		yield return new WaitForSeconds(DefenceUpDuration);
		waidm.DefensiveWeighting = startingDefValue;
	}
	
	IEnumerator PlayerHPReset()
	{
		waidm.PlayerHealthWeighting = 0f;
		yield return new WaitForSeconds(AttackUpDuration);
		waidm.PlayerHealthWeighting = startingPHPValue;
	}
}
