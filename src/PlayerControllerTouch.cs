using UnityEngine;
/*This script is the alternative controller. Unlike the original touch controller, PlayerController,
  this script governs the interaction between the device's touch screen and the game. The intended
  device is to be a mobile device that uses a multi-touch system. In such a device, the player is able
  to draw symbols and cast spells and change ammo types at the same time. Since this script extends
  PlayerController, their is more than one type of controller to be used. The way this script deals
  with multi-touch throughout the entire game is complex compared to PlayerControllerMouse. */
public class PlayerControllerTouch : PlayerController{
	/*
 	 * Variables
 	 */
	
	Vector3 prevpos;
	float mousedisplacement;
	private bool edgeDown;
	int layerMask = 1<<8;
	
	// the two methods here are overloaded variants
	protected override void TouchedWhichArea(TouchPhase tPhase, Vector3 touchpos, int fingerid){
		// Began only assigns the finger to an intention and draws nothing; the first Moved seeds
		// the stroke.
		if(tPhase == TouchPhase.Began){
			if(SpellSelectionIntentionCheck(touchpos)){
				// decide to use spell
				AssignTouchIntention(touchpos,fingerid,touchSelectID);
				abilityUIHandler.SelectSpell(touchpos);
			}else if(runeDrawArea.Contains(touchpos)){
				// decide to draw line
				AssignTouchIntention(touchpos,fingerid,touchDrawID);
			}
		}else if(tPhase == TouchPhase.Moved){
			// for every id other than end, do the following
			// id 0 = spell select, id 1 = draw line
			for(int i = 0; i < touchID.Length; i ++){
				if(touchID[i] == fingerid){
					// this finger id is trying to intercept
					ManageTouchInteraction(touchpos,i);
				}
			}
		}else{
			// end
			for(int i = 0; i < touchID.Length; i ++){
				if(touchID[i] == fingerid){
					// this id is trying to redeem himself
					// free the fingerid for more membership
					FreeTouchIntention(touchpos,i);
				}
			}
		}
	}
	
	/* 
 	 * Multitouch function stuff
 	 */
	
	void AssignTouchIntention(Vector3 touchpos, int fingerid, int intention){
		// A slot is claimed only while free, so a second finger cannot take over a selection or
		// stroke already in progress.
		if(touchID[intention] > touchCheckID){
			touchID[intention] = fingerid;
		}
	}
	
	void ManageTouchInteraction(Vector3 touchpos, int intention){
		// Cases match slot indices: 0 is spell selection and 1 is drawing.
		switch(intention){
			case 0:
				// check touch movement distance and then do stuff
				if(SpellSelectionIntentionCheck(touchpos)){
					abilityUIHandler.SelectSpell(touchpos);
				}
				break;
			case 1:
				AddToDrawLine(touchpos);
				break;
		}
	}
	
	void FreeTouchIntention(Vector3 touchpos, int intention){
		// clean up current interaction
		if(intention == touchDrawID){
			// end the line draw method
			EndLineDraw();
		}
		// release rights
		touchID[intention] = touchResetID;
	}
	
	/*
	 * Wand control stuff
	 */
	
	
	// Called every frame that user is touching the screen and is within the drawing boundary area
	public override void AddToDrawLine (Vector3 touchpos){
		// Convert touch/mouse position to world position
		mouseposcam.x = touchpos.x;
		mouseposcam.y = touchpos.y;
		mouseposworld = Camera.main.ScreenToWorldPoint (mouseposcam);
		
		// The first point of a stroke has no previous point, so it only seeds prevpos.
		if (!edgeDown) {
			edgeDown = true;
		}else{
			// Ray trace from previous position to current position
			RaycastHit[] hit;
			Vector3 lookdirection = mouseposworld - prevpos;
			hit = Physics.RaycastAll(prevpos, lookdirection.normalized, lookdirection.magnitude, layerMask);
			if (hit.Length > 0){
				foreach (RaycastHit thisHit in hit){
					thisHit.transform.GetComponent<NodeController>().CalledTrigger();
				}
			}
			// Ray trace from current position to previous position
			lookdirection = prevpos - mouseposworld;
			hit = Physics.RaycastAll(mouseposworld, lookdirection.normalized, lookdirection.magnitude, layerMask);
			if (hit.Length > 0){
				foreach (RaycastHit thisHit in hit){
					thisHit.transform.GetComponent<NodeController>().CalledTrigger();
				}
			}
		}
		
		prevpos = mouseposworld;
	}
	
	public override void EndLineDraw(){
		base.EndLineDraw();
		// Reset so the next stroke does not trace from the last point of this one.
		edgeDown = false;
	}

}
