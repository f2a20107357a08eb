using UnityEngine;

/*
 * This class is for the simple version of the node controller. It deals with changing of scale and
 * interconnecting events between the child nodes. The child nodes
 * communicate with this node and triggers different things based on the calls.
 */
public class TargetHandlerInstruction : MonoBehaviour {
	/*
 	* Variables
 	*/
 	
 	public GameObject SingleCompletionEffect;
 	private GameObject pattern;
 	private bool hasStartPoint;
 	private NodeControllerInstruction[] NodeScripts;
 	
 	private bool doOnce;
 	private bool isActive;	
	public GameObject cameraPageWP;
	private InstructionController ic;
	
	/*
 	* Unity build in functions
 	*/

	// Unity function
	void Awake(){
		float PatternScaleValues = 0.6f;
		float NodeScaleValues = 1.0f;
		NodeScripts = GetComponentsInChildren<NodeControllerInstruction>();
		foreach(NodeControllerInstruction child in NodeScripts){
			child.CalledStart(PatternScaleValues,NodeScaleValues,SingleCompletionEffect,cameraPageWP.transform.position);
		}
	}
	
	/// <summary>
	/// Turning off ends any stroke in progress, so no node stays lit on a page the player has left.
	/// </summary>
	public void SetActive(bool sw){
		isActive = sw;
		if(!sw){
			EndDrawLine();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			// if player gets thru it all, its done once
			if(hasStartPoint && !doOnce){
				doOnce = true;
			}
		}
	}
	
	// function called when player releases tap (end to drawing)
	public void EndDrawLine(){
		// deactive all nodes
		foreach(NodeControllerInstruction child in NodeScripts){
			// Clearing the flags lets every node be triggered again by the next stroke.
			child.hasActivated = false;
		}
		
		ZeroValues();
	}
	
	// self explanatory
	public void ZeroValues(){
		hasStartPoint = false;
		doOnce = false;
	}
	
	// to be called by node scripts
	public bool reportnode(bool startpoint, bool majorpoint){
		// activate the start point if this is indeed the start point and the start point is not active
		if(startpoint && !hasStartPoint){
			hasStartPoint = true;
		}
		return hasStartPoint;
	}
}
