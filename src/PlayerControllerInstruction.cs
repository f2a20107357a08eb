using UnityEngine;
/*
 * This script is very similar to the playercontroller script. The biggest difference is the
 * improved response time when the script determines if the player has touched a node. It does
 * so by ray tracing from the last location to the current one, and seeing if the ray trace 
 * passes over a node.
 */
public class PlayerControllerInstruction : MonoBehaviour {
	/*
 	* Variables
 	*/

	Vector3 mouseposworld;
	Vector3 mouseposcam;
	Vector3 prevpos;
	float mousedisplacement;
	
	public float zOffset;
	
	private bool isActive;
	private bool edgeDown;
	
	public GameObject mockAbility;
	private TargetHandlerInstruction thi;
	private InstructionController ic;

	/// <summary>
	/// Only colliders on layer 8 are traced, and every hit there must carry a
	/// NodeControllerInstruction.
	/// </summary>
	int layerMask = 1<<8;
	
	/*
	 * Unity built in functions
	 */
	
	// Called when the game is launched
	void Awake () {
		isActive = false;
		edgeDown = false;
		thi = mockAbility.GetComponent<TargetHandlerInstruction>();
		ic = transform.root.GetComponent<InstructionController>();
		// ScreenToWorldPoint needs the depth from the camera. With the camera at z -10 and zOffset
		// 0, points land on z 0.
		mouseposcam.z = -Camera.main.transform.position.z + zOffset;
	}
	
	public void SetActive(bool sw){
		isActive = sw;
	}
	
	// Update is called once per frame
	void Update () {
		if (isActive) {
			// When the user is dragging on the screen
			if (Input.GetMouseButton (0)) {
				AddToDrawLine (Input.mousePosition);
			}
		
			// When the user lets go
			if (Input.GetMouseButtonUp (0)) {
				EndLineDraw ();
			}
		}
	}
	
	/*
	 * Regular methods
	 */
	
	// Called when the user is touching the screen and is within the drawing boundary area
	void AddToDrawLine (Vector3 touchpos){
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
					thisHit.transform.GetComponent<NodeControllerInstruction>().CalledTrigger();
					ic.SetOutOfBounds(true);
				}
			}
			// Ray trace from current position to previous position
			lookdirection = prevpos - mouseposworld;
			hit = Physics.RaycastAll(mouseposworld, lookdirection.normalized, lookdirection.magnitude, layerMask);
			if (hit.Length > 0){
				foreach (RaycastHit thisHit in hit){
					thisHit.transform.GetComponent<NodeControllerInstruction>().CalledTrigger();
					ic.SetOutOfBounds(true);
				}
			}
		}
		
		prevpos = mouseposworld;
	}
	
	void EndLineDraw(){
		thi.EndDrawLine();
		// Reset so the next stroke does not trace from the last point of this one.
		edgeDown = false;
	}
	
}
