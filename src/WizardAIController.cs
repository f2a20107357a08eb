/*
 * Drives an enemy wizard through a timed state machine. Each Update waits until FSMActionTime has
 * passed, then takes one step. State 0 reads the current Decision, which comes from the
 * WizardAIDecisionMaker on the same object. From there it taunts, starts a non-offensive ability
 * (state 1, run by Transition), starts a combo (state 2) or picks a single projectile (state 3).
 * Every path ends in state 4, which gets the next Decision through ZeroFSM. Spell prefabs are
 * spawned once in Start into two parallel lists that share their indices with the per-spell
 * arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WizardAIController : MonoBehaviour
{
	
	/// <summary>
	/// Start spawns one instance of each prefab, so a spell's index here is also its index in
	/// spellInstanceObjects, spellInstanceScripts and every per-spell array below.
	/// </summary>
	public GameObject[] spellInstancePrefabs;
	protected List<GameObject> spellInstanceObjects = new List<GameObject>();
	protected List<SpellInstance> spellInstanceScripts = new List<SpellInstance>();
	/// <summary>
	/// Spell chosen by the last single or combo step; CastProjectile fires the spell at this index.
	/// </summary>
	private int spellInstanceIndex;
	
	public int[] EnemySingleCastIconIndex;
	/// <summary>
	/// Weights that SingleOffensive reads in order up to ProjectileComboExclusiveNumber; a roll
	/// below the running total picks that spell.
	/// </summary>
	public float[] ProjectileSingleCastPercentages;
	/// <summary>
	/// After spell i is picked, entry i becomes the offset added to the next SingleOffensive roll.
	/// </summary>
	public float[] ProjectileSingleCastAdjustments;
	public float[] ProjectileSingleCastDelay;
	public float[] ProjectileSinglePostDelay;
	/// <summary>
	/// Highest spell index SingleOffensive can return; BattleStart replaces zero or less with the
	/// last prefab index.
	/// </summary>
	public int ProjectileComboExclusiveNumber;
	public float ProjectileComboChanceMaxmimum;
	public float ProjectileComboChanceGrowth;
	/// <summary>
	/// Chance that an offensive turn becomes a combo. It grows by ProjectileComboChanceGrowth on
	/// each decision step, up to the maximum. With growth 0.25 it reaches 0 after four steps, so
	/// the first combo can come on the sixth step.
	/// </summary>
	public float ProjectileComboChancePercentage = -1.0f;
	
	public float[] ProjectileComboCastPercentages;
	/// <summary>
	/// Spell indices of every combo laid end to end; combo n takes ProjectileComboLengths[n]
	/// entries after those of the combos before it.
	/// </summary>
	public int[] ProjectileComboStrings;
	/// <summary>
	/// Delay after each entry of ProjectileComboStrings, indexed by the same flat position.
	/// </summary>
	public float[] ProjectileComboStringDelays;
	public int[] ProjectileComboLengths;
	public int[] ProjectileComboCastIconIndex;
	public float[] ProjectileComboCastDelays;
	public float[] ProjectileComboPostDelays;
	public int[] DecisionCastIconIndex;
	
	private float ProjectileAdjustmentAccumulation;
	
	public float AIDifficultyHealthModifier;
	private float AIDamageAdjustment;
	public float castDelayModifierAdditive;
	
	private GUITexture spellCastIcon;
	public Texture2D[] castIcons;
	
	private WizardHealthController whc;
	private BuffManager bm;
	protected WizardAIDecisionMaker waidm;
	protected AnimationManager am;
	
	protected GameObject projectile;
	
	public float HealValue;
	public float HealDuration;
	public float healTimeout;
	
	public bool CanPurge;
	public float purgeTimeout;
	
	public float AttackUpValue;
	public float AttackUpDuration;
	
	public float DefenceUpValue;
	public float DefenceUpDuration;
	
	public float GodModeDuration;
	
	public float ProjectileWardValue;
	
	public float DamageReturnModifier;
	public float DamageReturnDuration;
	
	/// <summary>
	/// 0 to 5 pick an ability run by Transition, 500 a taunt, and any other value an offensive
	/// turn.
	/// </summary>
	public int Decision;
	public int FSMState;
	
	public Vector3 spellCastOffset = new Vector3(0.0f,0.0f,2.0f);
	public Vector3 spellSmokeEffectOffset = new Vector3(-0.34f,-2.0f,-0.845f);
	
	/// <summary>
	/// Time.time after which Update runs the next FSM step; it is set only through
	/// ActionTimeUpdate.
	/// </summary>
	private float FSMActionTime;
	/// <summary>
	/// Phase flags for Transition; every FSM reset clears all three.
	/// </summary>
	private bool TransitionIn;
	private bool AbilityExecute;
	private bool TransitionOut;
	
	public int ComboNumber;
	private int ComboLength;
	private int ComboStartPoint;
	/// <summary>
	/// Cursor into ProjectileComboStrings that runs from ComboStartPoint up to, but not including,
	/// ComboEndPoint.
	/// </summary>
	private int ComboCounter;
	private int ComboEndPoint;
	
	
	/// <summary>
	/// Indexed by Decision 0 to 5: the wait after the transition animation starts and the wait
	/// after the ability runs.
	/// </summary>
	public float[] AbilityCastDelayPre = new float[6];
	public float[] AbilityCastDelayPost = new float[6];
	
	/// <summary>
	/// Per Decision: 0 holds the channel animation through the pre-delay, 1 holds a taunt, and
	/// other values play nothing.
	/// </summary>
	public int[] TransitionAnimationNumber = new int[6];
	
	public float interruptDelay = 0.5f;
	/// <summary>
	/// Cleared while a combo fires and set again by every FSM reset.
	/// </summary>
	public bool CanInterrupt;
	/// <summary>
	/// When set, InitialiseCombo keeps the ComboNumber already stored instead of rolling one; the
	/// end of the combo clears it.
	/// </summary>
	public bool DirectedCombo;
	
	public float TauntTimeMinimum = 4.0f;
	public float TauntTimeMaximum = 6.0f;
	
	public float ThinkDelayMin = 2.0f;
	public float ThinkDelayMax = 5.0f;
	public int StartingDecision = 6;
	
	public string HealEffectKeyWord = "Poultice";
	public string PurgeEffectKeyWord = "Purge";
	private string smallAspectRatioKey = "SmallAspectRatio";
	
	
	/// <summary>
	/// When the stored small-aspect-ratio flag is positive, moves the wizard one unit along its
	/// local z axis.
	/// </summary>
	private void Awake()
	{		
		if(PlayerPrefs.GetInt(smallAspectRatioKey) > 0)
		{
			transform.Translate(new Vector3(0.0f, 0.0f, 1.0f));
		}
	}
	
	/// <summary>
	/// Spawns each spell at spellCastOffset, converted from local to world space, and parents it to
	/// the wizard. Adding in prefab order keeps the object and script lists aligned with
	/// spellInstancePrefabs.
	/// </summary>
	protected virtual void Start()
	{
		whc = (WizardHealthController)gameObject.GetComponent(typeof(WizardHealthController));
		bm = GameReferee.GetManager<BuffManager>();
		waidm = (WizardAIDecisionMaker)gameObject.GetComponent(typeof(WizardAIDecisionMaker));
		am = GetComponentInChildren<AnimationManager>();
		
		Vector3 pPos = transform.TransformPoint(spellCastOffset);
		GameObject prefabInstance;
		foreach(GameObject sip in spellInstancePrefabs)
		{
			prefabInstance = Instantiate(sip, pPos, transform.rotation) as GameObject;
			spellInstanceObjects.Add(prefabInstance);
			spellInstanceScripts.Add ((SpellInstance)prefabInstance.GetComponent(typeof(SpellInstance)));
			prefabInstance.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Gives every spawned spell the game handler and this wizard's health controller; before Start
	/// fills the list, there is nothing to update.
	/// </summary>
	public void SetSpellCastIcon(GUITexture spellcastgt, GameObject gamehandlergo)
	{
		spellCastIcon = spellcastgt;
		
		foreach(SpellInstance i in spellInstanceScripts)
		{
			i.SetGameHandler(gamehandlergo, whc);
			i.SetSpellEffects(Vector3.zero, spellSmokeEffectOffset);
		}
	}
	
	public void ClearAllSpellInstanceCache()
	{
		foreach(SpellInstance i in spellInstanceScripts)
		{
			i.ClearCache();
		}
	}
	
	/// <summary>
	/// Arms the FSM to act on StartingDecision once the action time passes. Example: with four
	/// prefabs, a setting of 0 becomes 3.
	/// </summary>
	public virtual void BattleStart()
	{
		if(ProjectileComboExclusiveNumber <= 0)
		{
			ProjectileComboExclusiveNumber = spellInstancePrefabs.Length - 1;
		}
		
		Decision = StartingDecision;
		TransitionIn = false;
		TransitionOut = false;
		AbilityExecute = false;
		FSMState = 0;
		CanInterrupt = true;
	}
	
	/// <summary>
	/// Setting isDisabled also halts Update's FSM, and StopAllCoroutines cancels any pending
	/// channel animation.
	/// </summary>
	public virtual void BattleEnd(bool playVictory)
	{
		BuffManager bm = GameReferee.GetManager<BuffManager>();
		bm.RemoveAvatarBuffs(gameObject);
		whc.isDisabled = true;
		AnnounceDecision(null);
		StopAllCoroutines();
		am.StopAllAnimations();
		if(playVictory)
		{
			am.Victory();
		}
	}
	
	/// <summary>
	/// Scales health by the difficulty and shifts both think delays by castDelayModifierAdditive
	/// times the difficulty, with floors of 0.3 and 0.6 seconds. Example: a modifier of -0.5 with
	/// difficulty 2 turns delays of 2 and 5 into 1 and 4. The shift goes into the stored fields, so
	/// each call adds to the last. The first action then waits activetime.
	/// </summary>
	public void ApplyAIDifficulty(float aidifficultyvalue, float activetime)
	{
		WizardHealthController whc = (WizardHealthController)GetComponent(typeof(WizardHealthController));
		whc.AIInitialiseValues(aidifficultyvalue * AIDifficultyHealthModifier);
		
		float castdelayadjustment = castDelayModifierAdditive * aidifficultyvalue;
		ThinkDelayMin = Mathf.Max(0.3f, ThinkDelayMin + castdelayadjustment);
		ThinkDelayMax = Mathf.Max(0.6f, ThinkDelayMax + castdelayadjustment);
		
		ActionTimeUpdate(activetime);
	}
	
	public void ZeroFSM()
	{
		ZeroFSM(waidm.ConditionChecks());
	}
	
	/// <summary>
	/// Restarts after an interruption: it waits only interruptDelay and asks for a decision that
	/// does not repeat the previous one.
	/// </summary>
	public void ZeroFSMInterrupt()
	{
		FSMState = 0;
		Decision = waidm.ConditionChecks(true);
		ActionTimeUpdate(interruptDelay);
		TransitionIn = false;
		TransitionOut = false;
		AbilityExecute = false;
		CanInterrupt = true;
		
		AnnounceDecision(null);
	}
	
	/// <summary>
	/// Returns to state 0 with decisionbias as the next Decision, after a random think delay
	/// between ThinkDelayMin and ThinkDelayMax.
	/// </summary>
	public void ZeroFSM(int decisionbias)
	{
		FSMState = 0;
		ActionTimeUpdate(Random.value * (ThinkDelayMax - ThinkDelayMin) + ThinkDelayMin);
		TransitionIn = false;
		TransitionOut = false;
		AbilityExecute = false;
		CanInterrupt = true;
		
		Decision = decisionbias;
		AnnounceDecision(null);
	}
	
	protected virtual void Update()
	{
		bool isDisabled = whc.isDisabled;
		
		// Each step moves the action time, so a case runs once and then waits out its delay.
		if(!isDisabled && (Time.time > FSMActionTime))
		{
			switch(FSMState)
			{
			case 0:
				
				if(Decision == 500)
				{
					// Taunt length is random between the two limits; state 4 then resets the FSM
					// and ends the taunt.
					float tauntduration = Random.value * (TauntTimeMaximum - TauntTimeMinimum) + TauntTimeMinimum;
					ActionTimeUpdate(tauntduration);
					
					AnnounceDecision(null);
					
					am.Taunt(1.0f);
					FSMState = 4;
				}
				else if(Decision < 6)
				{
					// Decisions 0 to 5 get their icon through DecisionCastIconIndex, and
					// Transition does the rest.
					AnnounceDecision(castIcons[DecisionCastIconIndex[Decision]]);
					FSMState = 1;
				}
				else if(Random.value < ProjectileComboChancePercentage)
				{
					InitialiseCombo();
					
					ProjectileComboChancePercentage = 0.0f;
					FSMState = 2;
				}
				else
				{
					FSMState = 3;
					
					spellInstanceIndex = SingleOffensive();
					if(spellInstanceIndex == 500)
					{
						// The idle result: the next step taunts.
						Decision = 500;
						FSMState = 0;
						// Breaking here skips the combo-chance growth, and because the action time
						// is unchanged, the taunt starts on the next Update.
						break;
					}
					AnnounceDecision(castIcons[EnemySingleCastIconIndex[spellInstanceIndex]]);
					
					float announcetime = ProjectileSingleCastDelay[spellInstanceIndex];
					ActionTimeUpdate(announcetime);
					
					// Channelling starts 0.8 s before the cast, but no sooner than 0.6 s: a 2.0 s
					// delay channels at 1.2 s and a 1.0 s delay at 0.6 s.
					StartCoroutine(StartChannelAnimation(Mathf.Max(announcetime - 0.8f, 0.6f)));
				}
				
				// Runs after every state-0 branch except the idle break above; after a combo the
				// chance restarts from a single growth step.
				ProjectileComboChancePercentage = Mathf.Min((ProjectileComboChancePercentage + ProjectileComboChanceGrowth), 
				                                            ProjectileComboChanceMaxmimum);
				
				break;
			case 1:
				Transition();
				break;
			case 2:
				// combo
				CanInterrupt = false;
				AnnounceDecision(null);
				
				if(ComboCounter < ComboEndPoint)
				{
					spellInstanceIndex = ProjectileComboStrings[ComboCounter];
					spellInstanceScripts[spellInstanceIndex].SetValuesProjectile(whc.offensiveDamageModifier);
					am.AttackCast(spellInstanceObjects[spellInstanceIndex]);
					am.SetChannel(0.0f);
					
					// The per-entry delay uses the flat position, while the closing post delay
					// below is looked up per combo.
					ActionTimeUpdate(ProjectileComboStringDelays[ComboCounter]);
					ComboCounter++;
				}
				else
				{
					ActionTimeUpdate(ProjectileComboPostDelays[ComboNumber]);
					
					DirectedCombo = false;
					FSMState = 4;
					AnnounceDecision(null);
				}
				break;
			case 3:
				// single attack
				spellInstanceScripts[spellInstanceIndex].SetValuesProjectile(whc.offensiveDamageModifier);
				am.AttackCast(spellInstanceObjects[spellInstanceIndex]);
				am.SetChannel(0.0f);
				
				ActionTimeUpdate(ProjectileSinglePostDelay[spellInstanceIndex]);
				FSMState = 4;
				
				AnnounceDecision(null);
				break;
			case 4:
				// Gets the next Decision from the decision maker and ends any taunt that state 0
				// started.
				ZeroFSM();
				
				am.Taunt(0.0f);
				break;
			default:
				break;
			}
		}
	}
	
	private IEnumerator StartChannelAnimation(float timedelay)
	{
		yield return new WaitForSeconds(timedelay);
		am.SetChannel(1.0f);
	}
	
	/// <summary>
	/// Picks a combo by cumulative weight unless DirectedCombo is set, then finds its slice of
	/// ProjectileComboStrings. Example: lengths 3, 2 and 4 with combo 2 give a start of 5 and an
	/// end of 9, so entries 5 to 8 fire. The weights must add up to at least the roll, because the
	/// while loop stops only once the running total reaches it.
	/// </summary>
	public void InitialiseCombo()
	{
		if(!DirectedCombo)
		{
			ComboNumber = 0;
			if(ProjectileComboCastPercentages.Length > 1)
			{
				float decision = Random.value;
				float currentWeight = ProjectileComboCastPercentages[0];
				
				while(currentWeight < decision)
				{
					ComboNumber++;
					currentWeight += ProjectileComboCastPercentages[ComboNumber];
				}
			}
		}
		
		AnnounceDecision(castIcons[ProjectileComboCastIconIndex[ComboNumber]]);
		
		ComboLength = ProjectileComboLengths[ComboNumber];
		
		ComboStartPoint = 0;
		
		for(int i = 0; i < ComboNumber; i++)
		{
			ComboStartPoint += ProjectileComboLengths[i];
		}
		
		ComboEndPoint = ComboStartPoint + ComboLength;
		
		ComboCounter = ComboStartPoint;
		
		float announcetime = ProjectileComboCastDelays[ComboNumber];
		ActionTimeUpdate(announcetime);
		
		StartCoroutine(StartChannelAnimation(Mathf.Max(announcetime - 0.8f, 0.6f)));
	}
	
	/// <summary>
	/// Runs an ability Decision over three FSM steps. The first starts the animation and waits the
	/// pre-delay. The second stops the animation, starts the post-delay and runs the handler if
	/// whc.CastCheck passes. The third resets through ZeroFSM.
	/// </summary>
	private void Transition()
	{
		if(!TransitionIn)
		{
			switch(TransitionAnimationNumber[Decision])
			{
			case 0:
				am.SetChannel(1.0f);
				break;
			case 1:
				am.Taunt(1.0f);
				break;
			default:
				break;
			}
			
			ActionTimeUpdate(AbilityCastDelayPre[Decision]);
			TransitionIn = true;
		}
		else if(!AbilityExecute)
		{
			ActionTimeUpdate(AbilityCastDelayPost[Decision]);
			
			switch(TransitionAnimationNumber[Decision])
			{
			case 0:
				am.SetChannel(0.0f);
				break;
			case 1:
				am.Taunt(0.0f);
				break;
			default:
				break;
			}
			
			if(whc.CastCheck())
			{
				switch(Decision)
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
				case 4:
					TakeHitDecision();
					break;
				case 5:
					Purge();
					break;
				default:
					break;
				}
			}
			AbilityExecute = true;
		}
		else if(!TransitionOut)
		{
			ZeroFSM();
			AnnounceDecision(null);
		}
	}
	
	/// <summary>
	/// Shows icontexture on the cast icon, and null clears it; nothing happens until
	/// SetSpellCastIcon has supplied the icon.
	/// </summary>
	public virtual void AnnounceDecision(Texture2D icontexture)
	{
		if(spellCastIcon != null)
		{
			spellCastIcon.texture = icontexture;
		}
	}
	
	public void ActionTimeUpdate(float actiontime)
	{
		FSMActionTime = Time.time + actiontime;
	}
	
	/// <summary>
	/// Rolls a spell index, shifting the roll by the adjustment left from the previous pick. A roll
	/// below 0 gives spell 0 and a roll of 1 or more gives the exclusive maximum; neither changes
	/// the offset. Example: weights 0.5, 0.3, 0.2 with offset 0 and roll 0.6 pass 0.5, stop at 0.8
	/// and pick spell 1.
	/// </summary>
	public int SingleOffensive()
	{
		float decideRoll = Random.value + ProjectileAdjustmentAccumulation;
		int exclusiveMaximum = ProjectileComboExclusiveNumber;
		float cumulativePercentage = 0.0f;
		
		if(decideRoll < 0.0f)
		{
			return 0;
		}
		else if(decideRoll >= 1.0f)
		{
			return exclusiveMaximum;
		}
		
		for(int i = 0; i <= exclusiveMaximum; i++)
		{
			cumulativePercentage += ProjectileSingleCastPercentages[i];
			
			if(decideRoll < cumulativePercentage)
			{
				ProjectileAdjustmentAccumulation = ProjectileSingleCastAdjustments[i];
				return i;
			}
		}
		
		// Reached only when percentages up to exclusiveMaximum add to less than the roll; the
		// caller then taunts.
		return 500;
	}
	//----------------------Casting-------------------------------//
	public bool CheckCast()
	{
		if(!whc.isDead)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Fires whichever spell spellInstanceIndex names, which is the one from the most recent single
	/// or combo step.
	/// </summary>
	public void CastProjectile()
	{
		spellInstanceScripts[spellInstanceIndex].ExecuteSpell();
	}
	
	/// <summary>
	/// Purges only when purging is enabled and the buff manager reports something to purge, then
	/// turns off the purge weight for purgeTimeout seconds.
	/// </summary>
	public void PurgeDecision()
	{
		if(CanPurge)
		{
			if(bm.CheckPurge(gameObject))
			{
				Purge();
				waidm.PurgeTimeout(purgeTimeout);
			}
		}
	}
	
	/// <summary>
	/// Uses the first ability with a positive setting, in the order attack, defence, god mode,
	/// ward, damage return; if none is set, nothing is cast.
	/// </summary>
	public virtual void DefensiveDecision()
	{
		if(AttackUpValue > 0.0f)
		{
			AttackUp(AttackUpDuration);
		}
		else if(DefenceUpValue > 0.0f)
		{
			DefenceUp(DefenceUpDuration);
		}
		else if(GodModeDuration > 0.0f)
		{
			GodModeOn(GodModeDuration);
		}
		else if(ProjectileWardValue > 0.0f)
		{
			ProjectileWard();
		}
		else if(DamageReturnDuration > 0.0f)
		{
			DamageReturn(DamageReturnDuration);
		}
	}
	
	/// <summary>
	/// Heals at once, then turns off the self-health decision for healTimeout through the decision
	/// maker.
	/// </summary>
	public void AddHealth()
	{
		am.SelfCast();
		whc.addHealth(HealValue);
		
		GetComponentInChildren<SelfEffectsManager>().PlayEffect(HealEffectKeyWord);
		waidm.HealTimeout(healTimeout);
	}
	
	/// <summary>
	/// Heals through a regen buff lasting abilityduration, with the same timeout as AddHealth.
	/// </summary>
	public void AddHealthOverTime(float abilityduration)
	{
		am.SelfCast();
		bm.AddBuff(new HealthRegenBuff(HealValue, abilityduration, false, gameObject, "Replenish"));
		waidm.HealTimeout(healTimeout);
	}
	
	public void AttackUp(float abilityduration)
	{
		am.SelfCast();
		bm.AddBuff (new OverallAttackModifierBuff(AttackUpValue, abilityduration, false, gameObject, "Energise"));
	}

	
	public void DefenceUp(float abilityduration)
	{
		am.SelfCast();
		// The buff receives DefenceUpValue negated.
		bm.AddBuff (new OverallDefenceModifierBuff(-DefenceUpValue, abilityduration, false, gameObject, "FortifySelf"));
	}
	
	public void GodModeOn(float abilityduration)
	{
		am.SelfCast();
		bm.AddBuff (new GodModeOnBuff(0.0f, abilityduration, false, gameObject));
	}
	
	public void ProjectileWard()
	{
		am.SelfCast();
		gameObject.GetComponent<WizardHealthController>().AddShieldPoints(ProjectileWardValue);
	}
	
	/// <summary>
	/// Clears this wizard's buffs through the buff manager and plays the effect named by
	/// PurgeEffectKeyWord.
	/// </summary>
	public void Purge()
	{
		am.SelfCast();
		bm.RemoveAvatarBuffs(gameObject);
		GetComponentInChildren<SelfEffectsManager>().PlayEffect(PurgeEffectKeyWord);
	}
	
	public void DamageReturn(float abilityduration)
	{
		am.SelfCast();
		bm.AddBuff(new DamageReturnBuff(DamageReturnModifier, abilityduration, false, gameObject, "MindShock"));
	}
	
	
	/// <summary>
	/// Empty hooks for decisions 0, 1, 2 and 4, which subclasses fill as needed.
	/// </summary>
	public virtual void ReactionDecision()
	{
	}
	
	public virtual void PlayerHealthDecision()
	{
	}
	
	public virtual void SelfHealthDecision()
	{
	}
	
	public virtual void TakeHitDecision()
	{
	}
}
