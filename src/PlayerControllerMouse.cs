using UnityEngine;
/*This script extends PlayerController and provides mouse input interaction. By defaulted, 
  the player will be using the mouse controls instead of touches. The script is an inherited
  script from PlayerController, which means that it uses specific variables from it such as
  mouseposcam and mouseposworld because it cannot do so on its own. */
public class PlayerControllerMouse : PlayerController{
	/*
 	* Variables
	*/	
	
	// control area variables
	private GameObject wand;
	public float wandSize = 0.7f;

	/// <summary>
	/// Order matters: index 0 is SpellFour, so key indices run opposite to the names. The first key
	/// whose axis is above 0.5 wins.
	/// </summary>
	string[] keyNames = new string[]{"SpellFour","SpellThree","SpellTwo","SpellOne"};
	
	// Use this for initialization
	public override void CalledStart (float spellselectradius){
		base.CalledStart(spellselectradius);
		wand = GameObject.Find("Wand");
		// Scales the Wand object found by name by multiplying, so each further CalledStart shrinks
		// it again.
		wand.transform.localScale *= (wandSize);
	}
	
	public override void Update (){
		base.Update();
		
		// the additional key controller
		if(!isDisabled && Input.anyKeyDown){
			int count = 0;
			foreach(string key in keyNames){
				if(Input.GetAxis(key) > 0.5f){
					abilityUIHandler.SelectSpellByKey(count);
					break;
				}
				count++;
			}
		}
	}
	
	protected override void TouchedWhichArea(TouchPhase tPhase, Vector3 touchpos, int fingerid){
		if(tPhase == TouchPhase.Began){
			if(SpellSelectionIntentionCheck(touchpos)){
				// decide to use spell
				abilityUIHandler.SelectSpell(touchpos);
			}else if(runeDrawArea.Contains(touchpos)){
				// decide to draw line
				AddToDrawLine(touchpos);
				wand.active = true;
			}
		}else if(tPhase == TouchPhase.Moved){
				// Moves are drawn wherever the press began, including a press that selected a
				// spell.
				AddToDrawLine(touchpos);
		}else if(tPhase == TouchPhase.Ended){
			EndLineDraw();
		}
	}
	
	// Called every frame that user is touching the screen and is within the drawing boundary area
	public override void AddToDrawLine (Vector3 touchpos){
		// Convert touch/mouse position to world position
		mouseposcam.x = touchpos.x;
		mouseposcam.y = touchpos.y;
		mouseposworld = Camera.main.ScreenToWorldPoint (mouseposcam);

		// The controller object itself follows the pointer in world space.
		transform.position = mouseposworld;
	}
	
	public override void EndLineDraw(){
		base.EndLineDraw();
		wand.active = false;
	}
	
	public override void DisableWand(){
		base.DisableWand();
		wand.active = false;
	}
		
	public override void EnableWand(){
		base.EnableWand();
		wand.active = true;
	}
}
