/*
 * Adds player-only behaviour to wizard health. Mana drains every fixed step and is reported to the
 * pattern-shake controller, and stuns also disable the wand and play a stun overlay. Delayed
 * fizzle and awesome-cast particle effects play on request. Start spawns the overlay and effect
 * objects before running the base start-up.
 */
using UnityEngine;
using System.Collections;

public class WizardHealthControllerPlayer : WizardHealthController {
	
	private PlayerController pc;
	
	public GameObject stunnedOverlayPrefab;
	private GameObject stunnedOverlayContainer;
	public Vector3 stunnedOverlayVector;
	private StunnedBlingController stunScript;

	public GameObject fizzleEffectPrefab;
	private GameObject fizzleEffectObject;
	private ParticleHandlerShuriken fizzleEffectHandlerScript;

	public GameObject awesomeEffectPrefab;
	private GameObject awesomeEffectObject;
	private ParticleHandlerShuriken awesomeEffectHandlerScript;
	
	public override void Start ()
	{
		stunnedOverlayContainer = Instantiate(stunnedOverlayPrefab, stunnedOverlayVector, Quaternion.Euler (Vector3.zero)) as GameObject;
		stunScript = stunnedOverlayContainer.GetComponent<StunnedBlingController>();

		awesomeEffectObject = Instantiate(awesomeEffectPrefab, transform.position, Quaternion.Euler (0.0f, 90.0f, 0.0f)) as GameObject;
		awesomeEffectHandlerScript = awesomeEffectObject.GetComponent<ParticleHandlerShuriken>();

		fizzleEffectObject = Instantiate(fizzleEffectPrefab,transform.position + (transform.forward * 2.0f), Quaternion.Euler (0.0f, 90.0f, 0.0f)) as GameObject;
		fizzleEffectHandlerScript = fizzleEffectObject.GetComponent<ParticleHandlerShuriken>();
		
		base.Start();
	}
	
	public override void ZeroValues (bool firsttimerun){
		if (!firsttimerun){
			// aps is only set by SetPatternShake, so any reset after the first needs that call to
			// have happened.
			aps.StopShaking();
		}
			
		base.ZeroValues(firsttimerun);
	}

	//this function handles the health and mana stats during a fight
	public override void FixedUpdate (){
		base.FixedUpdate();

		if (!isPaused)
		{		
			// Mana falls by manaRate × manaRateModifier per second, clamped to 0..maxMana;
			// manaRate 10 with a 0.02 s step drains 0.2 each step.
			mana = Mathf.Min(maxMana,Mathf.Max(0.0f, mana - (manaRate * manaRateModifier * Time.fixedDeltaTime)));
			
			aps.UpdateMana (mana);
		}
	}

	public override void AddStunToken (){
		// This runs before the base sets isDisabled, so the overlay animation starts only for a
		// stun that begins while enabled, and the base call's own PlayStunText then skips it. pc
		// must already be set through SetPlayerController.
		PlayStunText();
		
		pc.DisableWand();
		
		base.AddStunToken();
	}
	
	public override void RemoveStunToken (){

		base.RemoveStunToken();

		// The base resets the counter to 0 once the last token goes, which is what this check
		// detects.
		if (stunCounter < 1.0f)
		{
			pc.EnableWand();

			StopStunText();
		}
	}

	public override void PlayStunText (){
		if (!isDisabled)
		{
			stunScript.PlayStunAnim();
		}
		
		base.PlayStunText();
	}

	public override void StopStunText (){
		if (stunnedOverlayContainer != null)
		{
			stunScript.StopStunAnim();
		}
		
		base.StopStunText();
	}

	public override void SetPlayerController(PlayerController pcscript)
	{
		base.SetPlayerController(pcscript);
		pc = pcscript;
	}

	public override void PlayFizzleEffect()
	{
		StartCoroutine(ToggleFizzleEffect ());
	}
	
	IEnumerator ToggleFizzleEffect()
	{
		// The fizzle particles start 0.4 s after the request; the awesome-cast effect below waits
		// 0.5 s.
		yield return new WaitForSeconds(0.4f);
		
		fizzleEffectHandlerScript.SwitchParticles(true);
	}

	public override void PlayAwesomeCastEffect()
	{
		StartCoroutine(ToggleAwesomeEffect ());
	}
	
	IEnumerator ToggleAwesomeEffect()
	{
		yield return new WaitForSeconds(0.5f);
		
		awesomeEffectHandlerScript.SwitchParticles(true);
	}

	/// <summary>
	/// Also destroys the stun overlay and the two effect objects this subclass spawned outside its
	/// hierarchy.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (stunnedOverlayContainer != null)
		{
			Destroy(stunnedOverlayContainer);
		}

		if (awesomeEffectObject != null)
		{
			Destroy(awesomeEffectObject.gameObject);
		}

		if (fizzleEffectObject != null)
		{
			Destroy(fizzleEffectObject.gameObject);
		}
	}
}
