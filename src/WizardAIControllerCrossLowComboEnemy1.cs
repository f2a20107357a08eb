/*
 * Wizard AI variant that heals at once on a self-health decision. A defence buff zeroes
 * DefensiveGrowth and an attack buff zeroes PlayerHealthWeighting for the buff's duration, and
 * each is then restored to its value from Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// WizardAIControllerCrossLowComboEnemy1
/// 
/// </summary>


public class WizardAIControllerCrossLowComboEnemy1 : WizardAIController {

	private float startingDefValue;
	private float startingPHPValue;

	protected override void Start()
	{
		base.Start();
		// The defensive value saved and zeroed here is DefensiveGrowth, not a weighting.
		startingDefValue = waidm.DefensiveGrowth;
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
		waidm.DefensiveGrowth = 0f;
		yield return new WaitForSeconds(DefenceUpDuration);
		waidm.DefensiveGrowth = startingDefValue;
	}
	
	IEnumerator PlayerHPReset()
	{
		waidm.PlayerHealthWeighting = 0f;
		yield return new WaitForSeconds(AttackUpDuration);
		waidm.PlayerHealthWeighting = startingPHPValue;
	}
}
