/*
 * Runs a spell projectile from launch to death. CalledStart, or ResetCharacteristics when the
 * projectile is reused, sets its speed, element number, buff particles and cast sound.
 * OnTriggerEnter routes each contact by tag: out-of-bounds contacts end the projectile, runner,
 * golem and AI-reaction objects are told of it, and any untagged contact counts as an avatar hit.
 * An element-tagged contact stores a VSElement multiplier, registers with the
 * ProjectileCollisionManager and sends this projectile's stats to the other one.
 * ResolveProjectileHit then weighs the two masses to decide survival, new mass and modifiers, and
 * every death ends in RaiseDied, which fires Died.
 */
using UnityEngine;
public class ProjectileInteractiveController : MonoBehaviour
{
	/// <summary>
	/// Handlers receive the dying projectile's GameObject and its controller.
	/// </summary>
	public delegate void DeathEvent(GameObject sender, ProjectileInteractiveController controller);
	
	public float Speed = 1.0f;
	public float DamageValueModifier = 1.0f;
	public float SecondaryValueModifier = 1.0f;
	
	public GameObject ProjectileHitEffect;
	
	public float ProjectileMass;
	/// <summary>
	/// Mass captured at start, used as the baseline for scale ratios and restored on reset.
	/// </summary>
	protected float startingMass;
	public float SpeedLevel;
	public float DamageValue;
	public float SecondaryValue;
	public float SecondaryDuration;
	public float ProjectileDamageModifierDelta;
	public float ProjectileSecondaryValueModifierDelta;
	public float ProjectileSecondaryDurationDelta;
	public float ProjectileSpeedModifierAdd;
	public float VSElement1;
	public float VSElement2;
	public float VSElement3;
	public float VSElement4;
	/// <summary>
	/// Set on contact with an element-tagged projectile to the VSElement field matching that
	/// element, then used to weight this projectile's own mass.
	/// </summary>
	public float VSElementModifier;
	/// <summary>
	/// 0 when the tag is none of Element1 to Element4, otherwise 1 to 4.
	/// </summary>
	protected int CurrentElementNo;
	
	protected bool ComparedSpeedSameDirection;
	/// <summary>
	/// Set inside OnTriggerEnter to skip projectile-collision registration, and cleared at the end
	/// of every call.
	/// </summary>
	protected bool bypassprojectile;
	/// <summary>
	/// Filled in by ReceiveHitVariables from the other projectile; ResolveProjectileHit reads them,
	/// so they must arrive first.
	/// </summary>
	float ComparedMass;
	float ComparedSpeed;
	protected int ComparedCEN;
	
	float HitProjectileDamageModifierDelta;
	float HitProjectileSecondaryValueModifierDelta;
	float HitProjectileSecondaryDurationDelta;
	float HitProjectileSpeedModifier;
	
	/// <summary>
	/// In a head-on clash this projectile survives only if its weighted mass beats the other's by
	/// more than 30.
	/// </summary>
	float massThreshold = 30;
	
	public GameObject SpellBuffEffect;
	protected GameObject CollidedProjectile;
	public AudioClip spellCastSound;
	
	public float startingDirection;
	
	bool isRotated;
	public bool isBuffSpell;
	bool isBuffed;
	ParticleHandlerShuriken buffParticleScript;

	/// <summary>
	/// PlayerPrefs key; a positive value selects 7 rather than 8 as the speed numerator.
	/// </summary>
	string smallAspectRatioKey = "SmallAspectRatio";

	Vector3 startingScale;

	public event DeathEvent Died;

	/// <summary>
	/// Called explicitly after Instantiate, as ProjectileSpawner does; it is not Unity's Start.
	/// </summary>
	public virtual void CalledStart()
	{
		startingScale = transform.localScale;
		startingMass = ProjectileMass;
		float aspectcalc = 8.0f;
		if (PlayerPrefs.GetInt(smallAspectRatioKey) > 0)
		{
			aspectcalc -= 1;
		}
		// For example, SpeedLevel 5 with the normal aspect gives 8/(12-4) = 1. The sign comes from
		// startingDirection, and Mathf.Sign treats 0 as positive.
		Speed = aspectcalc / (12.0f-SpeedLevel*0.8f) * Mathf.Sign(startingDirection);
		// Velocity always points along transform.forward at |Speed|, while the sign of Speed
		// records direction for clash comparisons.
		rigidbody.velocity = transform.forward*Mathf.Abs(Speed);
		CurrentElementNo = 0;
		if (gameObject.CompareTag("Element1"))
		{
			CurrentElementNo = 1;
		}
		else if (gameObject.CompareTag("Element2"))
		{
			CurrentElementNo = 2;
		}
		else if (gameObject.CompareTag("Element3"))
		{
			CurrentElementNo = 3;
		}
		else if (gameObject.CompareTag("Element4"))
		{
			CurrentElementNo = 4;
		}
		// The buff particle child is what SetBuffEffect drives, so SetBuffEffect only works after
		// this has run.
		GameObject tempbuffeffect = Instantiate(SpellBuffEffect,transform.position,transform.rotation) as GameObject;
		tempbuffeffect.transform.parent = transform;
		buffParticleScript = tempbuffeffect.GetComponent<ParticleHandlerShuriken>();
		// Re-enabled because RaiseDied disables the collider.
		collider.enabled = true;
		PlaySoundOnCast();
	}
	
	/// <summary>
	/// Undoes any reflection flip and buff, and restores scale, mass, speed (with CalledStart's
	/// aspect-ratio value) and modifiers for reuse.
	/// </summary>
	public virtual void ResetCharacteristics()
	{
		if (isRotated)
		{
			transform.Rotate(Vector3.up *180.0f);
			BroadcastMessage("DoABarrelRoll", SendMessageOptions.DontRequireReceiver);
			SetRotated(false);
		}
		if (isBuffed)
		{
			SetBuffEffect(false);
		}
		transform.localScale = startingScale;
		ProjectileMass = startingMass;
		Speed = (PlayerPrefs.GetInt(smallAspectRatioKey) > 0 ? 7.0f : 8.0f) / (12.0f-SpeedLevel*0.8f) * Mathf.Sign(startingDirection);
		rigidbody.velocity = transform.forward*Mathf.Abs(Speed);
		DamageValueModifier = 1.0f;
		SecondaryValueModifier = 1.0f;
		// Damage and secondary values are zeroed, so whoever reuses the projectile must set them
		// again after this call.
		DamageValue = 0.0f;
		SecondaryValue = 0.0f;
		SecondaryDuration = 0.0f;
		collider.enabled = true;
		PlaySoundOnCast();
	}
	
	protected void PlaySoundOnCast()
	{
		// A throwaway object plays the clip once and is destroyed after the clip's length.
		GameObject tempsoundsource = new GameObject("SpellCastSound");
		tempsoundsource.AddComponent<AudioSource>();
		tempsoundsource.audio.rolloffMode = AudioRolloffMode.Linear;
		tempsoundsource.audio.PlayOneShot(spellCastSound);
		Destroy(tempsoundsource.gameObject,spellCastSound.length);
	}
	
	public void AssignStartMass(float startmass, float resultmass)
	{
		startingMass = startmass;
		ProjectileMass = resultmass;
		// Scale is the mass ratio clamped to 0.7 to 1.3; for example, 20/10 = 2 gives 1.3.
		transform.localScale = Vector3.one * Mathf.Min(Mathf.Max(resultmass / startmass, 0.7f), 1.30f);
	}
	
	public void RefreshCharacteristics()
	{
		// Reapplies |Speed| so that speed changes from a clash take effect.
		rigidbody.velocity = transform.forward*Mathf.Abs(Speed);
		// The ratio is floored at 0.7, and growth above 1 is compressed to 35% with no upper cap:
		// a ratio of 2 gives 1.35.
		float scalefloat = Mathf.Max(ProjectileMass / startingMass, 0.7f);
		if (scalefloat > 1)
		{
			scalefloat = (scalefloat - 1) * 0.35f + 1;
		}
		transform.localScale = Vector3.one * scalefloat;
	}

	void OnTriggerEnter(Collider hit)
	{
		if (hit.CompareTag("OOB"))
		{
			AntiMagicDeath();
			bypassprojectile = true;
		}
		else if (hit.CompareTag("Runner"))
		{
			// If the object has no RunnerControllerScript, a GolemControllerScript is expected
			// instead.
			RunnerControllerScript tempscript = hit.GetComponent<RunnerControllerScript>();
			if (tempscript != null)
			{
				tempscript.CalledTrigger(gameObject,CurrentElementNo);
			}
			else {
				hit.GetComponent<GolemControllerScript>().CalledTrigger(gameObject,CurrentElementNo);
			}
			bypassprojectile = true;
		}
		else if (hit.CompareTag("Element1"))
		{
			VSElementModifier = VSElement1;
		}
		else if (hit.CompareTag("Element2"))
		{
			VSElementModifier = VSElement2;
		}
		else if (hit.CompareTag("Element3"))
		{
			VSElementModifier = VSElement3;
		}
		else if (hit.CompareTag("Element4"))
		{
			VSElementModifier = VSElement4;
		}
		else if (hit.CompareTag("AIReaction"))
		{
			hit.GetComponent<WizardAIReactionTrigger>().CustomTrigger(CurrentElementNo,ProjectileMass,Speed);
			bypassprojectile = true;
		}
		else
		{
			// Any tag not matched above is treated as an avatar: the subclass applies its effect,
			// then the projectile dies.
			ResolveAvatarHit(hit);
			bypassprojectile = true;
			HitAvatarDeath();
		}
		
		if (!bypassprojectile)
		{
			ProjectileCollisionManager colman = GameReferee.GetManager<ProjectileCollisionManager>();
			colman.AddProjectile(gameObject,VSElementModifier);
			// Pushes this projectile's mass, speed, element and deltas to the other projectile, so
			// each side holds the other's data before resolving.
			hit.GetComponent<ProjectileInteractiveController>().ReceiveHitVariables(ProjectileMass,Speed,CurrentElementNo,ProjectileDamageModifierDelta,ProjectileSecondaryValueModifierDelta,ProjectileSecondaryDurationDelta,ProjectileSpeedModifierAdd);
			CollidedProjectile = hit.gameObject;
		}
		bypassprojectile = false;
	}
	
	/// <summary>
	/// Takes the other projectile's element multiplier and resolves the clash with it.
	/// </summary>
	public void ReceiveVSE(float comparedvsem)
	{
		ResolveProjectileHit(comparedvsem);
	}
	
	public void ReceiveHitVariables(float comparedmass, float comparedspeed, int comparedcen, float projectiledamagemodifierdelta, float projectilesecondaryvaluemodifierdelta, float projectilesecondarydurationdelta, float projectilespeedmodifieradd)
	{
		ComparedMass = comparedmass;
		ComparedSpeed = comparedspeed;
		ComparedCEN = comparedcen;
		HitProjectileDamageModifierDelta = projectiledamagemodifierdelta;
		HitProjectileSecondaryValueModifierDelta = projectilesecondaryvaluemodifierdelta;
		HitProjectileSecondaryDurationDelta = projectilesecondarydurationdelta;
		HitProjectileSpeedModifier = projectilespeedmodifieradd;
	}

	public void ResolveProjectileHit(float ComparedVSEM)
	{
		// Example: own mass 50 with modifier 1 against 10 with modifier 1 gives a total of 40.
		// Head-on, 40 > 30, so it survives with mass 40. Going the same way, any total above 0
		// survives.
		float ownresult = Mathf.Abs(ProjectileMass * VSElementModifier);
		float comparedresult = Mathf.Abs(ComparedMass * ComparedVSEM);
		float totalresult = ownresult - comparedresult;
		bool skipallcomplexity = false;
		ComparedSpeedSameDirection = false;
		// Mathf.Sign returns 1 for zero, so a zero speed counts as positive.
		if (Mathf.Sign(Speed) == Mathf.Sign(ComparedSpeed))
		{
			ComparedSpeedSameDirection = true;
		}
		//calculate whether projectile is eliminated
		if (ComparedSpeedSameDirection) //if projectiles going same direction
		{
			if (totalresult <= 0)
			{
				AntiMagicDeath();
				skipallcomplexity = true;
			}
			// The speed bonus is added in the direction of travel even when this projectile has
			// just died.
			Speed += Mathf.Sign(Speed) * HitProjectileSpeedModifier;
		}
		else if (totalresult <= massThreshold) //opposite direction, same rules as always
		{
			AntiMagicDeath();
			skipallcomplexity = true;
		}
		
		//calculating the mass
		if (!skipallcomplexity)
		{
			// The element 2 and 3 pairing always keeps the mass difference, whatever the
			// directions.
			if (CurrentElementNo == 2 && ComparedCEN == 3 ||
				CurrentElementNo == 3 && ComparedCEN == 2)
			{
				ProjectileMass = totalresult / VSElementModifier;
			}
			else if (ComparedSpeedSameDirection)
			{
				// The summed mass is kept only for element 1; every other element drops back to
				// startingMass.
				ProjectileMass = (ownresult + comparedresult) / VSElementModifier;
				if (CurrentElementNo != 1)
				{
					ProjectileMass = startingMass;
				}
			}
			else {
				ProjectileMass = totalresult / VSElementModifier;
			}
			// Both modifiers are clamped so that they never go below zero.
			DamageValueModifier = Mathf.Max(0.0f,DamageValueModifier + HitProjectileDamageModifierDelta);
			SecondaryValueModifier = Mathf.Max(0.0f,SecondaryValueModifier + HitProjectileSecondaryValueModifierDelta);
			// Duration is scaled rather than added to: 2 s with a delta of 0.5 becomes 3 s.
			SecondaryDuration = Mathf.Max(0.0f,SecondaryDuration*(1 + HitProjectileSecondaryDurationDelta));
			// The subclass hook runs before RefreshCharacteristics, so velocity and scale reflect
			// what the hook changed.
			PostEvaluation();
			RefreshCharacteristics();
		}
		
	}
	
	/// <summary>
	/// Hook for subclasses, run after a surviving clash; it does nothing here.
	/// </summary>
	public virtual void PostEvaluation()
	{
		
	}
	
	/// <summary>
	/// Hook for subclasses to apply avatar damage; it does nothing here.
	/// </summary>
	public virtual void ResolveAvatarHit(Collider hit)
	{
		
	}
	
	public void SetRotated(bool sw)
	{
		isRotated = sw;
	}
	
	public void SetBuffEffect(bool sw)
	{
		isBuffed = sw;
		buffParticleScript.SwitchParticles(sw);
	}
	
	/// <summary>
	/// Spawns the hit effect turned 180°, clears the buff and disables the collider before
	/// notifying listeners. The object itself is not destroyed here.
	/// </summary>
	public void RaiseDied()
	{
		if (ProjectileHitEffect != null)
		{
			Instantiate(ProjectileHitEffect,transform.position,transform.rotation*Quaternion.Euler(0,180.0f,0));
		}
		if (isBuffed)
		{
			SetBuffEffect(false);
		}
		if (collider != null)
		{
			collider.enabled = false;
		}
		if (Died != null) 
		{
			Died(gameObject, this);
		}
	}
	
	public void HitAvatarDeath()
	{
		RaiseDied();
	}
	
	public virtual void AntiMagicDeath()
	{
		AntiMagicDeath(false);
	}
	
	public virtual void AntiMagicDeath(bool calledclear)
	{
		// Unless calledclear is true, a buff spell that dies against a projectile passes its buff
		// to that projectile and forgets it.
		if (isBuffSpell && !calledclear && CollidedProjectile != null)
		{
			CollidedProjectile.GetComponent<ProjectileInteractiveController>().SetBuffEffect(true);
			CollidedProjectile = null;
		}
		RaiseDied();
	}
}
