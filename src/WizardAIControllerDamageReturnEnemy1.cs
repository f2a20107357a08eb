using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerDamageReturnEnemy1
/// 
/// </summary>


public class WizardAIControllerDamageReturnEnemy1 : WizardAIController {


	public int reactionProjectileIndex;
	

	/// <summary>
	/// Combos are switched off at battle start; DefensiveDecision switches them on only while
	/// damage return is active.
	/// </summary>
	public override void BattleStart()
	{
		base.BattleStart();
		ProjectileComboChancePercentage = 0f;
	}

	public override void SelfHealthDecision(){
		AddHealthOverTime(HealDuration);
	}
	
	public override void DefensiveDecision()
	{
		//start return period
		DamageReturn(DamageReturnDuration);
		//begin ender dart pattern
		
		ZeroFSM(500); //to stop attacking while the buff is active
		// Forces a directed combo, number 0, as the follow-up pattern.
		ProjectileComboChancePercentage = 1f;
		DirectedCombo = true;
		ComboNumber = 0;
	}

	public override void ReactionDecision()
	{
		am.AttackCast(spellInstanceObjects[reactionProjectileIndex]);
	}
}
