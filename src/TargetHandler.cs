using UnityEngine;

/// <summary>
/// Base for a traced spell pattern: counts the child nodes the player hits, grades the trace
/// against thresholds, then either casts through evaluatenode or fizzles.
/// </summary>
public class TargetHandler : MonoBehaviour
{
	public int elementNo;

	public GameObject SingleCompletionEffect;

	protected GameObject SpellExecutionInstance;
	private GameObject pattern;
	public GameObject playerAvatar;
	protected WizardHealthController whc;

	public bool SelfCastSpell;
	public float abilityValueMin;
	public float abilityValueMax;
	public float abilityValueBonus;
	public float abilityValueResult;

	// Completion Threshold Detection
	private int completionThreshold;	
	private int MajorNodeThreshold;	

	//Note: This number must be within -3 and 2 
	public int SpellAccuracyAdjustment;// Includes a tolerance from -3 to 2

	public AudioClip spellCastSound;
	public AudioClip spellFizzleSound;

	private int nodenumber;
	private int nodecount;
	private bool hasStartPoint;
	private int majornodes;

	// for time-limited spells
	private float StartTime;
	private float CompleteTime;
	private float CompletionAccuracy;

	// first off: list of nodes
	private NodeController[] NodeScripts;

	// handling challenge levels
	private bool isChallengeLevel;
	private float challengeFizzleDamage;
	
	private bool doOnce;

	//animation manager
	private AnimationManager am;

	private RegisterPlaneToTargetHandlerScript planescript;

	// stat collector
	private PlayerStatReportBattle psrb;

	// token handling
	protected PlayerSpellTokenHandler psth;

	public void Awake()
	{	
		// setting the variables to 0
		this.nodecount = 0;
		this.majornodes = 0;

		// for script-loading, call:
		this.playerAvatar = GameObject.FindGameObjectWithTag ("Player");
		this.whc = playerAvatar.GetComponent<WizardHealthController> ();
		am = playerAvatar.GetComponentInChildren<AnimationManager>();
		psth = playerAvatar.GetComponentInChildren<PlayerSpellTokenHandler>();
		psrb = GameObject.FindGameObjectWithTag ("GameHandler").GetComponent<PlayerStatReportBattle>();
	
		// scaling is now done in the script itself.
		float patternscale = PlayerPrefs.GetFloat ("PatternScaleValue");
		float nodescale = PlayerPrefs.GetFloat ("NodeScaleValues");

		this.transform.localScale *= 0.5f;

		// secondly: number of active nodes

		this.NodeScripts = transform.GetComponentsInChildren<NodeController>();
		this.nodenumber = this.NodeScripts.Length;

		// guessing the threshold
		this.completionThreshold = this.nodenumber - 3 + this.SpellAccuracyAdjustment;
		this.MajorNodeThreshold = 0;

		// Every major node must be hit for a cast, so their total becomes the required major
		// count.
		foreach(NodeController w in this.NodeScripts)
		{
			if(w.isMajorNode)
			{
				this.MajorNodeThreshold++;
			}
			w.CalledStart(patternscale, nodescale, SingleCompletionEffect);
		}

		// initialising sound
		this.audio.clip = this.spellFizzleSound;

		// if not called otherwise, the damage is 30.
		this.challengeFizzleDamage = 30;
	}

	void Update()
	{
		// doOnce makes the spell-ready animation and opaque plane fire once per trace, not every
		// frame.
		if(this.hasStartPoint && this.doOnce == false)
		{
			this.am.SetSpellReady(1f);
			planescript.OpaqueOn();
			this.doOnce = true;
		}
	}

	/// <summary>
	/// Called when the line ends; without a start point nothing is graded and no fizzle plays, but
	/// node flags and counters are still reset.
	/// </summary>
	public void EndDrawLine()
	{
		// if player hasn't started at all, no fizzle effect should be initiated.
		if (this.hasStartPoint) 
		{
			this.CompleteTime = Time.time - this.StartTime;
			// Percentage of nodes hit, e.g. 8 of 10 gives 80.
			this.CompletionAccuracy = ((float)this.nodecount / (float)this.nodenumber)*100;
			this.psrb.SetSpellStats(this.CompletionAccuracy, this.CompleteTime);


			// Checks run in order: stun, then element token, then thresholds; any failure ends in
			// Fizzle.
			if(this.RequireStunCheck())
			{
				if(this.psth.TokenCheck(this.elementNo))
				{
					// making sure the player has to include a) the startpoint and b) at least the threshold
					if (this.majornodes >= this.MajorNodeThreshold && this.nodecount >= this.completionThreshold) 
					{
						// Scales hits between the threshold (0) and all but one node (1). Example:
						// 10 nodes, threshold 7, 8 hits gives (8-7)/(10-1-7) = 0.5; all 10 hits
						// gives 1.5 and the bonus value. Hits at the threshold give 0, also when
						// the threshold is all but one node.
						float correctness = this.nodecount > this.completionThreshold ? ((float)this.nodecount - (float)this.completionThreshold)/((float)this.nodenumber - 1 - (float)this.completionThreshold) : 0f;

						// if the result is super correct, the result will be the max abilityValue
						if(correctness > 1)
						{
							this.abilityValueResult = this.abilityValueBonus;
							this.whc.PlayAwesomeCastEffect();
						}
						else
						{
							// calculation of accuracy
							this.abilityValueResult = Mathf.Lerp(this.abilityValueMin, this.abilityValueMax, correctness);
						}

						// The token is only spent on a successful cast, after the value is fixed.
						psth.SubtractToken(this.elementNo);
						this.CastAbility();
					
					}
					else
					{
						this.Fizzle ();
					}	
				}
				else
				{
					// wrong token
					this.Fizzle ();
				}
			}
			else
			{
				// casting impossible becus stunned
				this.Fizzle ();
			}
		}
		// Nodes are re-armed whatever the outcome, so the next trace starts fresh.
		foreach(NodeController w in NodeScripts)
		{
			w.hasActivated = false;
		}

		// setting everything back to 0 
		this.ZeroValues ();
	}

	/// <summary>
	/// Also hides the opaque plane, so a plane must be registered before this runs.
	/// </summary>
	public void ZeroValues()
	{
		this.nodecount = 0;
		this.majornodes = 0;
		this.hasStartPoint = false;
		this.planescript.OpaqueOff();
		this.doOnce = false;
	}

	/// <summary>
	/// Skips tracing and always casts with a value of 1; the token check is optional but the token
	/// is always subtracted.
	/// </summary>
	public void CheatCast(bool reqtokencheck)
	{
		bool castnext = true;

		if(reqtokencheck)
		{
			castnext = psth.TokenCheck(this.elementNo);
		}
		
		if(castnext)
		{
			this.abilityValueResult = 1;
			this.whc.PlayAwesomeCastEffect();
			psth.SubtractToken(this.elementNo);
			this.CastAbility();
			
		}
		else
		{
			// wrong token
			this.Fizzle ();
		}
	}

	private void CastAbility()
	{
		this.am.SetSpellReady(0);

		// here: evaluate every node before the prefab is destroyed;
		if(this.SelfCastSpell == false)
		{
			this.evaluatenode();

			this.am.AttackCast(this.SpellExecutionInstance);

		}
		else
		{
			this.am.SelfCast();
			this.evaluatenode();
		}
	}

	private bool RequireStunCheck()
	{
		return whc.CastCheck ();
	}

	/// <summary>
	/// Nodes before the start point are ignored; the return value tells the node whether tracing
	/// has begun.
	/// </summary>
	public bool reportnode(bool startpoint, bool majorpoint)
	{
		// setting startpoint
		if (startpoint == true && this.hasStartPoint == false)
		{
			this.hasStartPoint = true;
			this.StartTime = Time.time;
		}
		// carry on report
		if(this.hasStartPoint == true)
		{
			this.nodecount++;
			if(majorpoint == true)
			{
				this.majornodes ++;
			}
		}

		return this.hasStartPoint;
	}

	// MISCAST FUNCTION
	public void Fizzle()
	{
		this.psrb.AddMiscast ();
		this.am.SetSpellReady(0);
		this.am.Miscast();

		whc.PlayFizzleEffect();

		this.audio.Play ();


		// In challenge levels a miscast costs a token if one is held, otherwise health.
		if(this.isChallengeLevel)
		{
			// if has right token, no damage is taken
			if(psth.TokenCheck(this.elementNo))
			{
				psth.SubtractToken(this.elementNo);
			}
			// if no 
			else
			{
				whc.addHealth(-challengeFizzleDamage, false);
			}

		}
	}

	// register Plane
	public void RegisterPlane(RegisterPlaneToTargetHandlerScript registree)
	{
		// registering the connected plane
		this.planescript = registree;
		// A newly registered plane starts hidden along with its nodes.
		this.HideSpell();
	}

	public void ShowSpell()
	{
		foreach(NodeController NC in this.NodeScripts)
		{
			NC.TurnOn();
		}
		this.planescript.ShowOn();
	}
	public void HideSpell()
	{
		foreach(NodeController NC in this.NodeScripts)
		{
			NC.TurnOff();
		}
		this.planescript.ShowOff();
	}

	public void SetChallengeLevel(bool sw)
	{
		this.isChallengeLevel = sw;
	}
	
	
	/// <summary>
	/// Subclasses apply the spell effect here using abilityValueResult.
	/// </summary>
	public virtual void evaluatenode(){}
}
