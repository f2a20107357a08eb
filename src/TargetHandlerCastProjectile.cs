/*
 * Spawns the spell object two units in front of the player at Start, parents it under this handler
 * and passes it the game handler and the effect offsets. When a cast succeeds, evaluatenode only
 * passes the computed ability value and the offensive damage modifier to it. The base CastAbility
 * then hands SpellExecutionInstance to the animation manager's AttackCast.
 */
using UnityEngine;

public class TargetHandlerCastProjectile : TargetHandler
{
	public GameObject SpellExecutionObject;
	
	private GameObject gamehandlerGO;
	private SpellInstance siScript;

	// CastParticleOffset
	private Vector3 castParticleOffset = new Vector3(0, 0, 0);

	// SmokeOffset
	private Vector3 smokeOffset = new Vector3(-0.34f, -2f, -0.845f);
	
	/// <summary>
	/// evaluatenode depends on siScript, so this must run before the first cast.
	/// </summary>
	private void Start()
	{
		this.gamehandlerGO = GameObject.FindGameObjectWithTag ("GameHandler");
		this.SpellExecutionInstance = (GameObject)Instantiate(this.SpellExecutionObject, this.playerAvatar.transform.position + this.playerAvatar.transform.forward*2, this.playerAvatar.transform.rotation);

		// parenting to manage the list better
		SpellExecutionInstance.transform.parent = this.transform;

		this.siScript = this.SpellExecutionInstance.GetComponent<SpellInstance> ();
		this.siScript.SetGameHandler (gamehandlerGO, whc);
		this.siScript.SetSpellEffects (castParticleOffset, smokeOffset);
	}
	
	public override void evaluatenode()
	{
		// reporting offensive damage value to spell;
		this.siScript.SetValuesProjectile(this.abilityValueResult, this.whc.offensiveDamageModifier);
	}
}
