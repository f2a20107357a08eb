/*
 * A turret form of the wizard AI that runs a timed state machine in Update and fires projectiles
 * turned back toward the player. State 0 asks the WizardAIDecisionMaker for a decision: 0 to 3 run
 * an ability through Transition (state 1), and higher values either start a combo (state 2) or
 * fire the projectile picked in the on-screen panel (state 3). Every state waits for Time.time to
 * pass FSMActionTime, and ZeroFSM goes back to state 0 after TurretThinkRate seconds. OnGUI shows
 * the announced text and buttons for projectile number and think rate. The turret starts in god
 * mode.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerAutoTurret
/// 
/// </summary>


public class WizardAIControllerAutoTurret : MonoBehaviour {

	public GameObject[] EnemySingleProjectiles;
	
	/// <summary>
	/// Consecutive weights that SingleOffensive adds up; the adjustment of the chosen entry shifts
	/// the next roll.
	/// </summary>
	public float[] ProjectileSingleCastPercentages;
	public float[] ProjectileSingleCastAdjustments;
	public float[] ProjectileSingleCastDelay;
	
	public int ProjectileComboExclusiveNumber;
	//This sets which counts as a combo - anything after this number is the associated projectile of the percentage list
	
	
	public float[] ProjectileComboCastPercentages;
	
	/// <summary>
	/// Projectile indices of all combos placed one after another; combo n begins after the lengths
	/// of combos 0 to n-1 in ProjectileComboLengths.
	/// </summary>
	public int[] ProjectileComboStrings;	
	public float[] ProjectileComboStringDelays;
	public int[] ProjectileComboLengths;
	public float[] ProjectileComboCastDelays;
	
	
	/// <summary>
	/// Random.value never falls below -1, so combos stay off unless this is raised.
	/// </summary>
	public float ProjectileComboChancePercentage = -1f;
	
	/// <summary>
	/// Indexed by decision 0 to 3, as are AbilityCastDelayPre and AbilityCastDelayPost.
	/// </summary>
	public string[] DecisionText = new string[4] {string.Empty, string.Empty, string.Empty, string.Empty};
	public string[] OffensiveComboText;	
	public string[] OffensiveSingleText;
	
	private float ProjectileAdjustmentAccumulation;
	
	public float AIDifficultyLevel;
	public float AIDifficultyDamageModifier;
	public float AIDifficultyHealthModifier;
	public float AIDifficultyThinkDelayModifier;
	
	private float AIDamageAdjustment;
	
	public float[] AbilityCastDelayPre = new float[4];
	public float[] AbilityCastDelayPost = new float[4];
	
	public float ThinkDelayMin = 2.0f;
	public float ThinkDelayMax = 5.0f;
	
	
	//Defensive Abilities
	
	private WizardHealthController whc;
	private BuffManager bm;
	
	private WizardAIDecisionMaker waidm;
	
	//Self-HP
	public float HealValue;
	public float HealDuration;
	
	//Self-DM
	public float AttackUpValue;
	public float AttackUpDuration;
	
	//Self-DF
	public float DefenceUpValue;
	public float DefenceUpDuration;
	
	public float GodModeDuration;
	
	//Self-DP
	public bool CanPurge;
	
	//Self-DR
	public float ProjectileWardValue;
	public float ProjectileWardDuration;
	
	//Self-DV
	public float DamageReturnModifier;
	public float DamageReturnDuration;
	
	private int Decision;
	
	/// <summary>
	/// 0 deciding, 1 ability transition, 2 casting a combo, 3 casting one projectile.
	/// </summary>
	private int FSMState;
	private float FSMActionTime;
	private float FSMTalkTime;
	private string FSMTalkText;
	
	/// <summary>
	/// Steps of Transition; ZeroFSM clears them.
	/// </summary>
	private bool TransitionIn;
	private bool AbilityExecute;
	private bool TransitionOut;
	
	private int ComboNumber;
	private int ComboLength;
	private int ComboStartPoint;

	private int ComboCounter;
	private int ComboEndPoint;
	
	private int SingleProjectileNumber;
	
	public bool CanInterrupt;
	
	/// <summary>
	/// Seconds from a return to state 0 until the next decision; changed from OnGUI.
	/// </summary>
	private float TurretThinkRate = 1;
	
	void Start(){
		whc = gameObject.GetComponent<WizardHealthController>();
		bm = GameReferee.GetManager<BuffManager>();
		
		waidm = gameObject.GetComponent<WizardAIDecisionMaker>();
		
		AIDamageAdjustment = 1.0f;
		
		if (ProjectileComboExclusiveNumber <= 0)
		{
			// Zero or less lets every single projectile up to the last index be chosen.
			ProjectileComboExclusiveNumber = EnemySingleProjectiles.Length - 1;
		}
		
		FSMActionTime = Time.time;
		FSMTalkTime = 0.0f;
		
		TransitionIn = false;
		TransitionOut = false;
		AbilityExecute = false;
		
		FSMState = 0;
		
		CanInterrupt = true;
		
		whc.GodMode = true;
	}
	
	public void ApplyAIDifficulty(float aidifficultyvalue)
	{
		AIDamageAdjustment = aidifficultyvalue * AIDifficultyDamageModifier;

		gameObject.GetComponent<WizardHealthController>().AIInitialiseValues(aidifficultyvalue * AIDifficultyHealthModifier);
		// The maximum think delay falls as difficulty rises; e.g. 5 − 2 × 0.5 = 4.
		ThinkDelayMax -= aidifficultyvalue * AIDifficultyThinkDelayModifier;
	}
	
	public void ZeroFSM()
	{
		FSMState = 0;
		FSMActionTime = Time.time + TurretThinkRate;
		FSMTalkTime = 0.0f;
		
		TransitionIn = false;
		TransitionOut = false;
		AbilityExecute = false;
	}
	
	void Update(){
		
		bool isDisabled = whc.isDisabled;
		
			// While disabled nothing advances, and FSMActionTime grows by each frame's time so the
			// remaining wait is kept.
			if (!isDisabled)
			{
			
				if (Time.time > FSMActionTime)
				{
					switch (FSMState)
					{
						case 0:
							
							Decision = waidm.ConditionChecks();
							
							// Decisions 0 to 3 are abilities; anything higher means attacking.
							if (Decision < 4)
							{
								AnnounceDecision(DecisionText[Decision],AbilityCastDelayPre[Decision]);
								
								FSMState = 1;
							} else
							{
								//resolve combostring
								if (UnityEngine.Random.value < ProjectileComboChancePercentage)
								{
									InitialiseCombo();
									
									FSMState = 2;
									
								} else
								{
									//do regular projectile
									FSMState = 3;
									
									// The single cast uses the projectile number set in the GUI
									// panel.
									AnnounceDecision(EnemySingleProjectiles[SingleProjectileNumber].name, ProjectileSingleCastDelay[SingleProjectileNumber]);
									
									FSMActionTime = Time.time + ProjectileSingleCastDelay[SingleProjectileNumber];
								}
							}
							
							break;
							
						case 1:
							Transition();
							
							break;
							
						case 2:
							// ComboCounter walks from ComboStartPoint to ComboEndPoint, casting
							// one projectile per step with that step's delay.
							if (ComboCounter < ComboEndPoint)
							{
								CastProjectile(EnemySingleProjectiles[ProjectileComboStrings[ComboCounter]]);
								
								FSMActionTime = Time.time + ProjectileComboStringDelays[ComboCounter];
								
								ComboCounter++;
								
							} else
							{
								ZeroFSM();
							}
							
							break;
							
						case 3:
							CastProjectile(EnemySingleProjectiles[SingleProjectileNumber]);
							
							ZeroFSM();
							
							break;
					}
					
				} 
			} else
			{
				FSMActionTime += Time.deltaTime;
			}
		
	}
	
	void InitialiseCombo()
	{
		ComboNumber = 0;
		
		if (ProjectileComboCastPercentages.Length > 1)
		{
		
			//if length == 1 no need to look through percentages
			float decision = UnityEngine.Random.value;
			float currentWeight = ProjectileComboCastPercentages[0];
			
			// Adds weights until they reach the roll; e.g. weights 0.3, 0.7 and roll 0.5: 0.3 <
			// 0.5, so ComboNumber becomes 1 and the sum 1.0 ends the loop.
			while (currentWeight < decision)
			{
				ComboNumber++;
				currentWeight += ProjectileComboCastPercentages[ComboNumber];
			}
		}
		
		AnnounceDecision(OffensiveComboText[ComboNumber], ProjectileComboCastDelays[ComboNumber]);
		
		ComboLength = ProjectileComboLengths[ComboNumber];
		
		ComboStartPoint = 0;
		// E.g. lengths 3, 2, 4 and ComboNumber 2 give start 5 and end 9.
		for (int i = 0; i < ComboNumber; i++)
		{
			ComboStartPoint += ProjectileComboLengths[i];
		}
		
		ComboEndPoint = ComboStartPoint + ComboLength;
		
		ComboCounter = ComboStartPoint;
		
		FSMActionTime = Time.time + ProjectileComboCastDelays[ComboNumber];
	}
	
	void Transition(){
		
		// Runs over three timed calls: set the pre-delay, then run the ability and set the
		// post-delay, then reset.
		if (!TransitionIn)
		{
			FSMActionTime = Time.time + AbilityCastDelayPre[Decision];
			TransitionIn = true;
		} else
		if (!AbilityExecute)
		{
			switch (Decision)
			{
				case 0:
					ReactionDecision();
					break;
					
				case 1:
					PlayerHealthDecision();
					break;
					
				case 2:
					SelfHealthDecision();
					break;
					
				case 3:
					DefensiveDecision();
					break;
				
				default:
					break;
			}

			FSMActionTime = Time.time + AbilityCastDelayPost[Decision];
			AbilityExecute = true;
		} else
		if (!TransitionOut)
		{
			ZeroFSM();
		}
	}
	
	void AnnounceDecision(string text, float talktime){
		
		FSMTalkText = text;
		FSMTalkTime = Time.time + talktime;
	}
	
	public virtual void OnGUI() {
		
		if (Time.time < FSMTalkTime)
		{
			GUI.Box(new Rect( 400,200,200,30 ), FSMTalkText);
		}
		
		GUI.Box( new Rect( 10, Screen.height*0.8333f-90, 60, 60),"Gun NO.");
	
	if(GUI.Button(new Rect( 70, Screen.height*0.8333f-90, 60, 60 ), "-"))
	{
		// Clamped to 0 through EnemySingleProjectiles.Length−1 so state 3 indexes an existing
		// projectile.
		SingleProjectileNumber = Mathf.Max(SingleProjectileNumber-1, 0);
	}
	
	GUI.Box( new Rect( 130, Screen.height*0.8333f-90, 60, 60), ""+SingleProjectileNumber);
	
	if(GUI.Button(new Rect( 190, Screen.height*0.8333f-90, 60, 60 ), "+"))
	{
		SingleProjectileNumber = Mathf.Min(SingleProjectileNumber+1, EnemySingleProjectiles.Length-1);
	}


		
		GUI.Box( new Rect( 10, Screen.height*0.8333f-150, 60, 60),"Think Rate");
	
	if(GUI.Button(new Rect( 70, Screen.height*0.8333f-150, 60, 60 ), "-"))
	{
		// Floored at 0; then the next decision comes on the frame after ZeroFSM.
		TurretThinkRate = Mathf.Max(TurretThinkRate-0.1f,0);
	}
	
	GUI.Box( new Rect( 130, Screen.height*0.8333f-150, 60, 60), ""+TurretThinkRate);
	
	if(GUI.Button(new Rect( 190, Screen.height*0.8333f-150, 60, 60 ), "+"))
	{
		TurretThinkRate += 0.1f;
	}
	}
	
	public int SingleOffensive()
	{
		// The previous pick's adjustment shifts this roll; a result below 0 or above 1 returns the
		// first or last allowed index without changing the adjustment.
		float selector = UnityEngine.Random.value + ProjectileAdjustmentAccumulation;
		int maxExclusive = ProjectileComboExclusiveNumber;
		float Percentages = 0.0f;
		
		if(selector < 0.0f)
		{
			return 0;
		} else if (selector > 1.0f)
		{
			return maxExclusive;
		}
		
		// Cumulative weights over indices 0 to maxExclusive; e.g. weights 0.5, 0.3, 0.2 and
		// selector 0.7 return 1, and 500 comes back if the weights never reach the selector.
		for (int i=0;i<=maxExclusive;i++)
		{
			Percentages += ProjectileSingleCastPercentages[i];
			
			if (selector <= Percentages)
			{
				ProjectileAdjustmentAccumulation = ProjectileSingleCastAdjustments[i];
				return i;
			}
		}
		
		return 500;
	}
	
	public void CastProjectile(GameObject projectile)
	{
		
		//flip it around to face the player
		GameObject castSpell = Instantiate(projectile, transform.position+transform.forward*2, transform.rotation * Quaternion.Euler(0f, 180f, 0f)) as GameObject;
		castSpell.GetComponent<ProjectileInteractiveController>().CalledStart();
		
		//set linear velocity backwards
		
		castSpell.GetComponent<ProjectileInteractiveController>().DamageValue *= AIDamageAdjustment * whc.offensiveDamageModifier;
		castSpell.GetComponent<ProjectileInteractiveController>().Speed *= -1.0f;
	}


	#region Defensive_Buff_Instructions

	private void DefensiveDecision()
	{
		// Only one option runs: purging when CanPurge is set, else the first buff with a positive
		// value or duration, in this order.
		if (CanPurge)
		{
			if (bm.CheckPurge(gameObject))
			{
				Purge();
			}
		} else if (AttackUpValue > 0.0f)
		{
			AttackUp(AttackUpDuration);
		} else if (DefenceUpValue > 0.0f)
		{
			DefenceUp(DefenceUpDuration);
		} else if (GodModeDuration > 0.0f)
		{
			GodModeOn(GodModeDuration);
		} else if (ProjectileWardDuration > 0.0f)
		{
			ProjectileWard(ProjectileWardDuration);
		} else if (DamageReturnDuration > 0.0f)
		{
			DamageReturn(DamageReturnDuration);
		}
	}
	

	public void AddHealth()
	{
		whc.addHealth(HealValue);
	}
	
	public void AddHealthOverTime(float abilityduration)
	{
		bm.AddBuff(new HealthRegenBuff(HealValue, abilityduration, false, gameObject, "Replenish"));	
	}

	public void AttackUp(float abilityduration)
	{
		bm.AddBuff(new OverallAttackModifierBuff(AttackUpValue,abilityduration,false,gameObject, "Energise"));
	}
	
	public void DefenceUp(float abilityduration)
	{
		// The defence value is passed negated.
		bm.AddBuff(new OverallDefenceModifierBuff(-DefenceUpValue,abilityduration,false,gameObject, "FortifySelf"));
	}
	
	public void GodModeOn(float abilityduration)
	{
		bm.AddBuff(new GodModeOnBuff(0f,abilityduration,false,gameObject));
	}

	public void ProjectileWard(float abilityduration)
	{
	}
	
	public void Purge()
	{
		bm.RemoveAvatarBuffs(gameObject);
	}
	
	public void DamageReturn(float abilityduration)
	{
		bm.AddBuff(new DamageReturnBuff(DamageReturnModifier, abilityduration,false,gameObject, "MindShock"));
	}


	#endregion
	
	#region Abilities_that_are_defined_for_the_decision_units
	
	public virtual void ReactionDecision(){
	}
	
	public virtual void PlayerHealthDecision()
	{
	}
	
	public virtual void SelfHealthDecision(){
	}
	

	#endregion
}
