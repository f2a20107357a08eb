/*
 * Chooses the next Decision code for the AI controller from weighted conditions. Each
 * ConditionChecks call first rolls an idle chance that grows per call and resets on a hit.
 * Otherwise it fills six weights: reaction, low player health, low own health, defensiveness,
 * recent hit and purge. RollDecision then walks these weights cumulatively, and any leftover
 * probability means offence (6). Update and the timeout coroutines change the weights between
 * calls.
 */
using UnityEngine;
using System.Collections;

public class WizardAIDecisionMaker : MonoBehaviour
{
	private WizardHealthController PlayerWHC;
	private WizardHealthController SelfWHC;
	private WizardAIReactionTrigger ReactionScript;
	
	public float Defensiveness;
	public float DefensiveGrowth;
	
	public float DefensiveWeighting;
	public float ReactionWeighting;
	public float PlayerHealthWeighting;
	public float SelfHealthWeighting;
	public float TakeHitWeighting;
	public float TakeHitDecay;
	public float TakeHitCurrentWeight;
	
	public float PurgeWeight;
	
	public float IdleChanceMax;
	public float IdleChanceGrowth;
	public float idleChanceOffset;
	
	private float IdleChanceAccumulator;
	
	public float PlayerThresholdHealthPercentage = 0.5f;
	public float SelfThresholdHealthPercentage = 0.5f;
	
	private float PlayerMaxHealth;
	private float SelfMaxHealth;
	
	private float[] TotalDecision = new float[6];
	
	private int prevDecision;
	
	private float TriggerReaction;
	private float TriggerPlayerHealth;
	private float TriggerSelfHealth;
	
	// Use this for initialization
	protected virtual void Start ()
	{
		PlayerWHC = (WizardHealthController)GameObject.FindWithTag("Player").GetComponent(typeof(WizardHealthController));
		SelfWHC = (WizardHealthController)gameObject.GetComponent(typeof(WizardHealthController));
		ReactionScript = (WizardAIReactionTrigger)gameObject.GetComponentInChildren(typeof(WizardAIReactionTrigger));
		
		if(ReactionScript == null)
		{
			ReactionWeighting = 0.0f;
		}
		
		PlayerMaxHealth = PlayerWHC.MaxHealth;
		
		SelfMaxHealth = SelfWHC.MaxHealth;
		
		// set up idle chance
		idleChanceOffset *= -IdleChanceGrowth;
		ResetIdleChance();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The recent-hit weight falls by TakeHitDecay per second, down to zero.
		TakeHitCurrentWeight = Mathf.Max(TakeHitCurrentWeight - TakeHitDecay * Time.deltaTime, 0.0f);
	}
	
	public int ConditionChecks()
	{
		return ConditionChecks(false);
	}
	
	public int ConditionChecks(bool interrupted)
	{		
		// 500 is the idle result, which the controller turns into a taunt.
		if(Random.value < IdleChanceAccumulator)
		{
			ResetIdleChance();
			return 500;
		}
		else
		{
			IdleChanceAccumulator = Mathf.Min(IdleChanceAccumulator + IdleChanceGrowth, IdleChanceMax);
		}
		
		float playerCurrentHealth = PlayerWHC.health;
		float currentHealth = SelfWHC.health;
		
		// react
		if(ReactionWeighting > 0.0f)
		{
			TriggerReaction = ReactionScript.TotalReactionWeight;
			TotalDecision[0] = TriggerReaction * ReactionWeighting;
		}
		
		
		// health player
		float healthPlayer = Mathf.Min(1.0f, playerCurrentHealth / PlayerMaxHealth / PlayerThresholdHealthPercentage);
		
		// The trigger rises from 0 as the player's health fraction drops below the threshold.
		// Example: 30 of 100 with a threshold of 0.5 gives 0.6, so the trigger is 0.4.
		TriggerPlayerHealth = 1.0f - healthPlayer;
		TotalDecision[1] = TriggerPlayerHealth * PlayerHealthWeighting;
		
		// health self
		float healthSelf = Mathf.Min(1.0f, currentHealth / SelfMaxHealth / SelfThresholdHealthPercentage);
		
		TriggerSelfHealth = 1.0f - healthSelf;
		TotalDecision[2] = TriggerSelfHealth * SelfHealthWeighting;
		
		// take hit
		Defensiveness = Mathf.Min(1.0f, Defensiveness += DefensiveGrowth);
		
		// Defensiveness has just grown by DefensiveGrowth, capped at 1, and it drops to 0 when
		// this roll picks the defensive decision.
		TotalDecision[3] = Defensiveness * DefensiveWeighting;
		TotalDecision[4] = TakeHitCurrentWeight;
		
		// purge
		float purgecheck = 0.0f;
		// Purge is weighted only while this wizard's health rate is negative.
		if(SelfWHC.HealthRate < 0.0f)
		{
			purgecheck = 1.0f;
		}
		
		TotalDecision[5] = purgecheck * PurgeWeight;
		
		
		prevDecision = RollDecision(interrupted);
		
		if(prevDecision == 3)
		{
			Defensiveness = 0.0f;
		}
		
		return prevDecision;
	}
	
	/// <summary>
	/// Weights are not normalised: a roll below the running total picks that index, and a roll
	/// above all six gives 6, offence. Example: weights 0, 0.2, 0, 0.1, 0, 0 with a roll of 0.25
	/// give 3, and a roll of 0.5 gives 6.
	/// </summary>
	private int RollDecision(bool interrupted)
	{
		float decision = Random.value;
		
		float currentWeight = TotalDecision[0];
		int choice = 0;
		
		while(currentWeight < decision)
		{
			choice++;
			if(choice > 5)
			{
				break;
			}
			currentWeight += TotalDecision[choice];
		}
		
		// Rerolls repeats after an interrupt, leaving the repeated decision out, so a single weight
		// covering everything cannot recurse without end.
		if(interrupted && choice == prevDecision && choice < 6)
		{
			TotalDecision[choice] = 0.0f;
			choice = RollDecision(true);
		}
		
		return choice;
	}
	//-----------------------------------------------------------------//
	protected virtual void OnTriggerEnter()
	{		
		TakeHitCurrentWeight = TakeHitWeighting;
		ResetIdleChance();
	}
	
	private void ResetIdleChance()
	{
		IdleChanceAccumulator = idleChanceOffset;
	}
	
	public void HealTimeout(float duration)
	{
		StartCoroutine(HealDoTTimeout(duration));
	}

	/// <summary>
	/// Turns the self-health weight off for duration seconds, then restores the value saved at the
	/// start.
	/// </summary>
	private IEnumerator HealDoTTimeout(float duration)
	{
		float tempval =  SelfHealthWeighting;
		SelfHealthWeighting = 0.0f;
		yield return new WaitForSeconds(duration);
		SelfHealthWeighting = tempval;
	}
	
	public void PurgeTimeout(float duration)
	{
		StartCoroutine(PurgeDecisionTimeout(duration));
	}
	
	/// <summary>
	/// Same pattern for the purge weight.
	/// </summary>
	private IEnumerator PurgeDecisionTimeout(float duration)
	{
		float tempval =  PurgeWeight;
		PurgeWeight = 0.0f;
		yield return new WaitForSeconds(duration);
		PurgeWeight = tempval;
	}
}
