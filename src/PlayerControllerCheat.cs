using UnityEngine;
using System.Collections;
/*This script is one of the scripts that extends PlayerController. It is one of the scripts in charge of
  the cheat mode of the game, where the player does not need to draw spells. The script is enabled via a 
  boolean var named turnoncheat. Access to this variable is provided by the inspector. */
public class PlayerControllerCheat : PlayerController{
	private GameObject currentability;
	private bool ischeating;
	public float castTime = 3f;
	public float updateTime = 5f;
	public bool turnoncheat = true;
	public bool switchspell = true;
	public bool checkfortoken = true;
	
	// the delayed start coroutine
	IEnumerator OtherStart(){
		// The three-second wait gives the ability handler time to pick its current ability before
		// the first cast.
		yield return new WaitForSeconds(3f);
		ischeating = true;
		currentability = abilityUIHandler.currentAbility;
	}
		
	// Only extend or overwrite to get the basics right
	public override void CalledStart (float spellselectradius){
		base.CalledStart(spellselectradius);
		StartCoroutine(OtherStart());
	}
	
	// extend or overwrite
	public override void Update (){
		// This replaces the base Update entirely, so no mouse or touch input is read by this
		// controller.
		if(turnoncheat && ischeating){
			updateTime -= Time.deltaTime;
			if(updateTime < 0f){
				// Adding castTime keeps a steady cadence. The first cast comes updateTime (5 s)
				// after cheating starts, then one every castTime (3 s).
				updateTime += castTime;
				if(switchspell){
					abilityUIHandler.SelectSpellByKey(Mathf.FloorToInt(Random.value*4));
					currentability = abilityUIHandler.currentAbility;
				}
				if(currentability != null){
					currentability.GetComponent<TargetHandler>().CheatCast(checkfortoken);
				}
			}
		}
	}
}
