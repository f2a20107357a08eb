/*
 * Training dummy that counts down combos instead of reacting to health: each trigger contact from
 * a projectile whose damage modifier is above 1 removes one counter, and at zero die disables the
 * dummy, clears its buffs and reports the death to the GameHandler. Damage only lowers health
 * here, with no death check. Start shows the first count through the sibling text interpreter, and
 * every contact refreshes it.
 */
using UnityEngine;

public class CoachedDummyHealth3 : WizardHealthController
{
	public int hitCounters = 3;
	public float damagemodifier = 30f;
	public string comboText = "Combos left:";

	private PlayerStatEnemyInterpreterTraining pseit;

	public override void Start()
	{
		base.Start ();
		this.pseit = this.GetComponent<PlayerStatEnemyInterpreterTraining>();
		this.pseit.UpdateText( 
		    string.Format("{0} {1:0}",this.comboText, this.hitCounters));
	}

	public override void takeProjectileDamage(float damagevalue){
		this.health -= damagevalue;
	}
	
	public override void addHealth(float healthvalue){ // required to support damaging projectiles, which is basically the same thing as "negative healing"
		this.takeProjectileDamage(-healthvalue);
	}

	public override void FixedUpdate(){}

	/// <summary>
	/// Runs on every trigger contact, so the other collider must carry a
	/// ProjectileInteractiveController; a modifier of exactly 1 plays the hit animation without
	/// counting.
	/// </summary>
	private void OnTriggerEnter(Collider hit){
		this.PlayHitAnimation();
		// getting damage-value modifier
		if(hit.gameObject.GetComponent<ProjectileInteractiveController>().DamageValueModifier > 1f)
		{
			this.hitCounters -= 1;
		}

		// Uses <= 0, so once the counter reaches zero every later contact calls die again.
		if (this.hitCounters <= 0){
			this.die();
		}

		// Refreshes after each contact, including ones that did not count; {0:0} prints the
		// integer unchanged.
		this.pseit.UpdateText(
		    string.Format("Combos left: {0:0}",this.hitCounters));
	}
	
	public override void die() {
		
		// turn off collider, throw along framework scripts
		this.TurnOffCollider();
		
		GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs (this.gameObject);
		this.isDisabled = true;
		GameObject.FindGameObjectWithTag("GameHandler").GetComponent<GameHandler>().ReportDeath(this.gameObject.tag, this.gameObject);
	}
}
