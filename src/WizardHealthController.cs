/*
 * Tracks a wizard's health, mana, shields and stun state during a fight and turns incoming damage
 * into changes to them. Start zeroes the stats and spawns a damage-return spell object. ZeroValues
 * leaves the wizard paused and disabled, so FixedUpdate does nothing until isPaused is cleared.
 * Damage methods pass hits through the defence modifier, then the shield pool, then health, and
 * FixedUpdate calls die once health falls below 1. Stun is counted in tokens, and isDisabled,
 * which CastCheck reads, is set and cleared by stun, reset and death alike.
 */
using UnityEngine;
using System.Collections.Generic;

public class WizardHealthController : MonoBehaviour
{
	#region Dungeon Vars
	
	/// <summary>
	/// While true, damage taken through addHealth with isdamage, projectile hits and negative
	/// HealthRate drain is added to damageReturnValue, which actDamageReturn later fires back.
	/// </summary>
	private bool isDamageReturn;
	private float damageReturnValue;	
	private float damageReturnModifier;
	
	public float MaxHealth = 100.0f;
	public float StartHealth = 50.0f;
	public float health;
	public float HealthRate;
	public float mana;
	public float maxMana = 100.0f;
	public float startMana = 100.0f;
	public float manaStartRate = 10.0f;
	public float manaRate;
	public float manaRateModifier = 1.0f;
	public float overallDefenceModifier = 1.0f;
	public float offensiveDamageModifier = 1.0f;
	public float singleOffensiveDamageModifier = 1.0f;
	public float abilityEffectModifier = 1.0f;
	public float overCastThreshold = 100.0f;
	public float overCastCeiling = 200.0f;
	public float AIThinkDelayModifier = 1.0f;
	
	private float offsetx=0;
	private float offsety=0;
	
	public bool isDisabled = false;
	
	public GameObject damageReturnExecutionPrefab;
	GameObject damageReturnInstanceObject;
	SpellInstance damageReturnInstanceScript;
		
	public bool GodMode = false;//for things like invert and invulnerable
	
	public AudioClip spellCastSoundShield;
	public float ShieldAccumulator;
	public float ShieldAccumulatorMax;
	public float StartingShields;
		
	/// <summary>
	/// Multiplies only the damage that reaches health after shields; what the shield absorbs is not
	/// scaled by it.
	/// </summary>
	public float DamageVector = 1.0f;

	#endregion
	
	#region Variables

	[HideInInspector]
	public float stunCounter = 0;
	private float	stunTime;
	
	
	public bool isDead = false; //this would be whether the wizard is alive/dead
	public bool isPaused = true;

	
	//experimental feature
	private ShieldHit shieldhitscript;
	
	private AnimationManager am;
	protected AbilityPatternShake aps;
		
	public GameObject stunnedBlingPrefab;
	private GameObject stunnedBlingGO;
	public Vector3 stunnedBlingVector;
		
	public List<AudioClip> damageSounds = new List<AudioClip>();
	public AudioClip damageShieldSound;
		
	#endregion
	
	#region Methods
	
	
	public virtual void Start (){
		am = GetComponentInChildren<AnimationManager>();
		//we want to initialise the health, but don't want to be isPaused, because that means it'll initalise early.
		ZeroValues(true);
		
		// The damage-return spell object is spawned only when a prefab is assigned, and it is the
		// instance that actDamageReturn fires.
		if (damageReturnExecutionPrefab != null)
		{
			SpawnDamageReturnExecution();
		}
	}
	
	void SpawnDamageReturnExecution()
	{		
		// Spawned two units in front of the wizard as its own root object, which is why OnDestroy
		// removes it explicitly.
		damageReturnInstanceObject = Instantiate(damageReturnExecutionPrefab, transform.position + (transform.forward * 2.0f), transform.rotation) as GameObject;
		damageReturnInstanceScript = damageReturnInstanceObject.GetComponent<SpellInstance>();
	}
	
	public void SetDamageReturnGameHandler(GameObject gh)
	{
		if (damageReturnExecutionPrefab != null)
		{
			damageReturnInstanceScript.SetGameHandler(gh, this);
		}
	}
	
	public void SetPatternShake(){
		// Needs an object tagged PlayerController. The mana limits are pushed once here, and the
		// player subclass's ZeroValues and FixedUpdate use the stored aps, so this must run before
		// those.
		aps = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<AbilityPatternShake> ();
		aps.SetPlayerManaValues(maxMana, overCastThreshold, overCastCeiling);
	}
	
	public virtual void ZeroValues (bool firsttimerun){
		
		// On the first run the animation manager, buffs and stun marker are left alone, since
		// Start calls this straight after looking up am.
		if (!firsttimerun){
			if (am != null)
			{
				am.StopAllAnimations();
			}
			
			GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs(gameObject);
			
			StopStunText();
		}

		health = StartHealth;
		mana = startMana;
		manaRate = manaStartRate;

		GodMode = false;

		ShieldAccumulator = StartingShields;

		// The wizard starts disabled and paused: CastCheck fails and FixedUpdate skips all stat
		// updates until these flags are cleared.
		isDisabled = true;
		isDead = false;
		isPaused = true;

		damageReturnValue = 0.0f;

		TurnOnCollider();
	}
	
	//this function handles the health and mana stats during a fight
	public virtual void FixedUpdate (){
		if (!isPaused)
		{
			// Health under 1 counts as dead. isDead makes die run only once, and no regeneration
			// applies while health stays under 1.
			if (health < 1.0f)
			{
				if (!isDead){
					die();
				}
			}
			else
			{		
				// Applies HealthRate per fixed step, clamped to 0..MaxHealth; for example,
				// HealthRate -5 with a 0.02 s step removes 0.1 health.
				health = Mathf.Min(MaxHealth,Mathf.Max(0.0f, health + (HealthRate * Time.fixedDeltaTime)));
				
				if (isDamageReturn && HealthRate < 0.0f)
				{
					// Drain from a negative HealthRate also counts towards damage return, as
					// positive points.
					damageReturnValue += Mathf.Abs(HealthRate * Time.fixedDeltaTime);
				}
			}
		}
	}

	public void ResetMana(){
		mana = 0.0f;
	}
	
	/// <summary>
	/// Adds the cost to mana, capped at maxMana. In the player subclass mana drains every fixed
	/// step, so a cast raises the level, which then falls.
	/// </summary>
	public void CostMana(float costvalue){
		mana = Mathf.Min(mana + costvalue, maxMana);
	}
	
	public virtual void AIInitialiseValues(float additionalhealth){
		// gdamp is taken against the old MaxHealth before it grows. MaxHealth 100 with 50 extra
		// gives gdamp 0.5, MaxHealth and StartHealth 150, and both shield values scaled by 1.5.
		// StartHealth only reaches health on the next ZeroValues.
		float gdamp = (additionalhealth / MaxHealth);

		MaxHealth += additionalhealth;
		StartHealth = MaxHealth;
		ShieldAccumulatorMax *= (gdamp + 1.0f);
		StartingShields *= (gdamp + 1.0f);
	}
	
	public virtual void die (){
		isDead = true;
		isDisabled = true;
		TurnOffCollider();
		
		GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs(gameObject);
		
		GameObject gh = GameObject.FindGameObjectWithTag("GameHandler");
		gh.GetComponent<GameHandler>().ReportDeath(gameObject.tag, gameObject);
		
		AnimationManager a = GetComponentInChildren<AnimationManager>();
		if (a != null){
			if (gameObject.CompareTag("Enemy"))
			{
				GetComponent<WizardAIController>().StopAllCoroutines();
				GetComponent<WizardAIController>().AnnounceDecision(null);
				
				a.StopAllAnimations();
			}
				a.Defeat();
			
			SelfEffectsManager se = GetComponent<SelfEffectsManager>();
			
			if (se != null){
				se.StopAllEffects();
			}
			
			GodMode = true;
		}
	}
	
	//health stuffs
	public virtual void addHealth (float healthvalue){
		addHealth(healthvalue, false);
	}
	
	/// <summary>
	/// Healing is capped at MaxHealth, but there is no lower clamp, so a negative value can take
	/// health below zero, and FixedUpdate then calls die. With isdamage set, the hit animation
	/// plays and the absolute amount feeds damage return.
	/// </summary>
	public virtual void addHealth (float healthvalue, bool isdamage){
		health += healthvalue;
		if (health > MaxHealth){
			health = MaxHealth;
		}
		
		if (isdamage){
			PlayHitAnimation();
		
			if (isDamageReturn)
			{
				damageReturnValue += Mathf.Abs(healthvalue);
			}
		}
	}
	
	public void addMana (float manavalue){
		mana += manavalue;
		
		if (mana > maxMana){
			mana = maxMana;
		}
	}
	
	public void PlayHitAnimation(){
		// Hit animations are suppressed while any stun token is held.
		if (stunCounter <= 0)
		{
			am.Hit();
		}
	}

	//damage stuffs
	//for projectiles primarily
	public virtual void takeProjectileDamage (float damagevalue){
		if (!GodMode)
		{
			// overallDefenceModifier scales incoming damage, so values above 1 mean more damage
			// taken.
			damagevalue *= overallDefenceModifier;
			
			// Shields absorb damage first, and an overflowing hit spills the excess into health:
			// shield 10 and damage 15 leaves shield 0 and health reduced by 5 × DamageVector. A
			// fully absorbed hit plays no hit animation. shieldhitscript must have been set by
			// RegisterShieldEffect before any shielded hit.
			if (ShieldAccumulator > 0.0){
				float hitvalue = 0.0f;
				
				ShieldAccumulator -= damagevalue;
				shieldhitscript.TakeHit();
				
				if (ShieldAccumulator < 0.0)
				{
					hitvalue = ShieldAccumulator * -1.0f;
					health -= hitvalue * DamageVector;
					ShieldAccumulator = 0.0f;
				}
			}
			else{
				health -= damagevalue * DamageVector;
			
				PlayHitAnimation();
			}
			if (isDamageReturn)
			{
				// Damage return counts the full hit after defence, including the part the shield
				// absorbed.
				damageReturnValue += Mathf.Abs(damagevalue);
			}
		}
		
		// The damage sound plays even when GodMode blocks the damage.
		PlayRandomDamageSound();
	}
	
	public void takeManaBurnDamage (float damagevalue, float percentage){
		if (!GodMode)
		{
			float burnvalue;
			// Burns at most the mana that exists, and health loses the burned amount times
			// percentage. Mana 30, damage 50 and percentage 0.5 burns 30 mana and removes 15 ×
			// DamageVector health.
			if (mana > damagevalue) {
				mana -= damagevalue;
				burnvalue = damagevalue;
			} 
			else {
				burnvalue = mana;
				mana = 0.0f;
			}
			health -= burnvalue * percentage * DamageVector;
			
			PlayHitAnimation();
		}
		
		PlayRandomDamageSound();
	}
	
	public void enableDamageReturn(float damagereturnmodifier)
	{
		isDamageReturn = true;
		damageReturnValue = 0.0f;
		damageReturnModifier = damagereturnmodifier;
	}
	
	public void actDamageReturn()
	{
		// The stored damage is fired back, scaled by the return modifier and the current offensive
		// modifier, and then the effect ends; the spell object spawned in Start must exist.
		damageReturnInstanceScript.SetValuesProjectile(damageReturnValue,damageReturnModifier * offensiveDamageModifier);
		damageReturnInstanceScript.ExecuteSpell();
		damageReturnValue = 0.0f;
		isDamageReturn = false;
	}
	
	public bool PurgeCheck()
	{
		// True when any harmful modifier is active: slower AI thinking, health drain, reduced
		// damage output or increased damage taken.
		if (AIThinkDelayModifier > 1.0f || HealthRate < 0.0f || offensiveDamageModifier < 1.0f || overallDefenceModifier > 1.0f)
		{
			return true;
		}
		
		return false;
	}
	
	//effects
	public virtual void Interrupt (){
		//called via HandleInterrupt
		if (gameObject.CompareTag("Player"))
		{
		}
		else
		{
			WizardAIController ai = GetComponent<WizardAIController>();
			// Only AI wizards whose controller allows interrupts have their state machine reset;
			// the player branch does nothing here.
			if (ai != null && ai.CanInterrupt)
			{
				ai.ZeroFSMInterrupt();
			}
		}
		
		PlayHitAnimation();
	}
	
	public void AddShieldPoints(float points){
		ShieldAccumulator = Mathf.Min(ShieldAccumulator + points, ShieldAccumulatorMax);
		// A temporary object plays the shield sound and is destroyed once the clip's length has
		// passed.
		GameObject SCS = new GameObject("SpellCastSound");
		SCS.AddComponent<AudioSource>();
		SCS.audio.rolloffMode = AudioRolloffMode.Linear;
		SCS.audio.PlayOneShot(spellCastSoundShield);
		Destroy(SCS.gameObject, spellCastSoundShield.length);
	}
		
	public virtual void AddStunToken ()
	{
		stunCounter++;
		// Only a token that arrives while the wizard is enabled triggers the stun visuals. While
		// already disabled, including right after ZeroValues, the counter still rises but no
		// animation or text plays.
		if (!isDisabled)
		{
			PlayHitAnimation();
			
			isDisabled = true;
			
			am.SetStun(1.0f);
			
			PlayStunText();
		}
	}
	
	public bool CastCheck(){
		return (!isDead && !isDisabled);
	}
	
	public virtual void RemoveStunToken ()
	{
		stunCounter--;
		// Once the last token is gone, the counter is forced back to 0, so extra removals do not
		// leave it negative.
		if (stunCounter < 1.0f)
		{
			isDisabled = false;
			stunCounter = 0;
			
			am.SetStun(0.0f);
			
			StopStunText();
		}
	}
	
	public void RegisterShieldEffect(GameObject shieldobject){
		shieldhitscript = shieldobject.GetComponent<ShieldHit>();
	}
	
	void PlayRandomDamageSound (){
		if (damageSounds != null && damageSounds.Count > 0)
			{
				GameObject STS = new GameObject("DamageSound");
				STS.AddComponent<AudioSource>();
				STS.audio.rolloffMode = AudioRolloffMode.Linear;
				STS.audio.loop = false;
			
				// Random.Range with int arguments excludes the upper bound, so any index of the
				// list can be picked.
				int choice = Random.Range(0, damageSounds.Count);
				STS.audio.PlayOneShot(damageSounds[choice]);
			
				Destroy(STS.gameObject, damageSounds[choice].length);
			}
	}
	
	void PlayShieldDamageSound()
	{
		GameObject STS = new GameObject("DamageSound");
		STS.AddComponent<AudioSource>();
		STS.audio.rolloffMode = AudioRolloffMode.Linear; 
		STS.audio.loop = false; 
	
		STS.audio.PlayOneShot(damageShieldSound);
	
		Destroy(STS.gameObject, damageShieldSound.length);
	}
	
	public virtual void PlayStunText (){
		// At most one stun marker exists at a time. It is placed at stunnedBlingVector in local
		// space and turned to face the main camera.
		if (stunnedBlingGO == null)
		{
			var spanpoint = transform.TransformPoint(stunnedBlingVector);
			stunnedBlingGO = Instantiate(stunnedBlingPrefab, spanpoint, Quaternion.Euler (Vector3.zero)) as GameObject;
			stunnedBlingGO.transform.LookAt(Camera.main.transform.position);
		}
	}

	public virtual void StopStunText (){
		if (stunnedBlingGO != null)
		{
			Destroy(stunnedBlingGO.gameObject);
		}
	}
	
	public void GoToIdle(){
		GetComponentInChildren<AnimationManager>().Idle();
	}
			
		void TurnOnCollider (){
			if (GetComponent<Collider>())
				GetComponent<Collider>().enabled = true;
		}
		
		protected void TurnOffCollider (){
			if (GetComponent<Collider>())
				GetComponent<Collider>().enabled = false;
		}

		/// <summary>
		/// The damage-return object is not a child of this wizard, so it has to be destroyed along
		/// with it.
		/// </summary>
		protected virtual void OnDestroy(){
			if (damageReturnInstanceObject != null)
			{
				Destroy(damageReturnInstanceObject.gameObject);
			}			
		}
		
		public virtual void SetPlayerController(PlayerController pcscript)
		{
			
		}

		public virtual void PlayFizzleEffect()
		{
		}

		public virtual void PlayAwesomeCastEffect()
		{
		}
		
	#endregion
	

}
