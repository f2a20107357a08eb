using UnityEngine;
/* This is the base class of the 2 types of player controller: mouse controller and touch controller. 
   This script is dependent on several predefined variables from PlayerPrefSets. All of the player 
   interaction from touching the screen to dragging the finger to end the interaction is governed 
   by methods from this script. */
public class PlayerController : MonoBehaviour {
	/*
 	* Variables
 	*/
 	
 	// public set up variables
 	public float zoffset = 3.5f;
 	public bool isDisabled = true;

	// private backend stuff
	protected Vector3 mouseposworld;
	protected Vector3 mouseposcam;
	/// <summary>
	/// There is one slot per intention: touchSelectID (0) for spell selection and touchDrawID (1)
	/// for drawing. touchResetID marks a free slot, and a slot counts as free above touchCheckID,
	/// so finger IDs must stay at 80 or below.
	/// </summary>
	protected int[] touchID = new int[2];
	protected int touchResetID = 100;
	protected int touchCheckID = 80;
	protected int touchDrawID = 1;
	protected Rect runeDrawArea;
	protected float spellSelectionRadius;
	protected int touchSelectID;
	protected AbilityUIHandler abilityUIHandler;
	
	/*
 	* Unity built in functions
 	*/
	
	// Called when the game is launched, before all Update functions.
	public virtual void CalledStart(float spellselectradius){
		// set up touch id's
		for (int i = 0; i < touchID.Length;i ++){
			touchID[i] = touchResetID;
		}
		mouseposcam.z = -Camera.main.transform.position.z + zoffset;
		abilityUIHandler = GetComponent<AbilityUIHandler>();
		// Stored squared with a 10% margin so it can be compared with sqrMagnitude. A 100-pixel
		// radius becomes 110, stored as 12100.
		spellSelectionRadius = (spellselectradius*1.1f);
		spellSelectionRadius *= spellSelectionRadius;
		// Screen coordinates start at the bottom-left, so drawing is allowed in the lower 80% of
		// the height and the top fifth is left out.
		runeDrawArea = new Rect(0f,0f,Screen.width,Screen.height*0.8f);
		// Requires an object tagged Player that carries a WizardHealthController.
		GameObject.FindGameObjectWithTag("Player").GetComponent<WizardHealthController>().SetPlayerController(this);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(!isDisabled){
			// if there is additional touch
			if(Input.touchCount > 0){
				// check each touch
				foreach(Touch allTouches in Input.touches){
					// Stationary touches carry no new position and are skipped.
					if(allTouches.phase != TouchPhase.Stationary){
						TouchedWhichArea(allTouches.phase, allTouches.position, allTouches.fingerId);
					}
				}
			}else{
				// deal with mouse interaction, desktop only
				TouchPhase tp;
				if(Input.GetMouseButtonDown(0)){
					tp = TouchPhase.Began;
				}else if(Input.GetMouseButton(0)){
					tp = TouchPhase.Moved;
				}else if(Input.GetMouseButtonUp(0)){
					tp = TouchPhase.Ended;
				}else{
					tp = TouchPhase.Canceled;
				}
				if(tp == TouchPhase.Began || tp == TouchPhase.Ended || tp == TouchPhase.Moved){
					TouchedWhichArea(tp, Input.mousePosition,0);
				}
			}
		}
	}
	
	/*
 	* Touching stuff
 	*/
	
	protected bool SpellSelectionIntentionCheck(Vector3 touchpos){
		// The circle is centred on the screen origin, the bottom-left corner, because touchpos is
		// a raw screen position.
		if(touchpos.sqrMagnitude < spellSelectionRadius){
			return true;
		}
		return false;
	}
	
	/*
	 *  Anything virtual needs to be pretended as being used but has no function,
	 *  Anything not virtual means this method is being used and must be filled.
	 *  Anything overrode in other scripts means that this method is overly specific and
	 *  is simply being ignored in favor of something else.
	 */
	// pretend to be used:
	protected virtual void TouchedWhichArea(TouchPhase tPhase, Vector3 touchpos, int fingerid){
	}
	// pretend to be used:
	public virtual void AddToDrawLine(Vector3 touchpos){
	}
	// pretend to be used:
	public virtual void AddToDrawLine(TouchPhase tPhase, Vector3 touchpos){
	}

	// used
	public virtual void EndLineDraw(){
		if(!isDisabled){
			abilityUIHandler.EndLineDraw();
		}
	}
	
	public virtual void DisableWand(){
		isDisabled = true;
	}
		
	public virtual void EnableWand(){
		isDisabled = false;
	}
}
