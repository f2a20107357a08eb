using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dummy that dies after being hit by four distinct collider tags; repeat tags never count.
/// </summary>
public class CoachedDummyHealth2 : WizardHealthController 
{
	private int hitCounter = 0;
	private int hitCounterMax = 4;
	private List<string> tagHits = new List<string>();

	public override void takeProjectileDamage(float damagevalue){
		this.PlayHitAnimation();
		this.health -= damagevalue;
		
		// Health never drops to death; it wraps back to max.
		if (this.health < 1f){
			this.health = MaxHealth; 
		}
	}

	/// <summary>
	/// Healing arrives as negated damage, so a negative heal lowers health.
	/// </summary>
	public override void addHealth(float healthvalue){ // required to support damaging projectiles, which is basically the same thing as "negative healing"
		this.takeProjectileDamage(-healthvalue);
	}
	
	public override void FixedUpdate(){}
	
	/// <summary>
	/// Each tag counts once, so the same spell type hitting again does nothing.
	/// </summary>
	private void OnTriggerEnter(Collider hit){
		// hit counting now
		if(!tagHits.Contains(hit.tag))
		{
			hitCounter++;
			if(hitCounter >= hitCounterMax)
			{
				this.die();
			}
			tagHits.Add(hit.tag);
		}
	}
	
	public override void die() {
		
		// turn off collider, throw along framework scripts
		this.TurnOffCollider();
		
		GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs (this.gameObject);
		this.isDisabled = true;
		GameObject.FindGameObjectWithTag("GameHandler").GetComponent<GameHandler>().ReportDeath(this.gameObject.tag, this.gameObject);
	}
}
