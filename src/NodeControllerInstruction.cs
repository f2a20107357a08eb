using UnityEngine;
/*
 * This script is for the nodes in the training area. It is structured similarly to the NodeController but not quite
 * the same. It has more customizable scaling parameters.
 */
public class NodeControllerInstruction : MonoBehaviour {
	
	/*
	 * Script stuff
	 */
	
	public bool hasActivated;
	public bool isMajorNode;
	public bool isStartPoint;
	public int NodeNumber;
	
	
	/*
	 * Node event stuff
	 */
	private GameObject ce;
	private ParticleSystem ps;
	private float completionoffset = -0.2f;
	
	/*
	 * Public methods
	 */
	
	// start inherited method
	public void CalledStart(float scalevalue, float nodelscalevalue, GameObject completioneffect, Vector3 camerawp){
		// add event spawning
		Vector3 temppos = transform.position-camerawp;
		// The negative offset places the completion effect 0.2 units from the node toward this
		// page's camera waypoint.
		temppos = transform.position + temppos.normalized * completionoffset;
		ce = Instantiate(completioneffect,temppos,transform.rotation) as GameObject;
		ce.transform.parent = transform;
		ps = ce.GetComponent<ParticleSystem>();
		ps.startSize *= scalevalue;
		// change scale of node
		transform.localScale *= (scalevalue*5*nodelscalevalue);
	}
	
	// called on node turn on (when this node object comes into use)
	public void TurnOn(){
		ce.active = true;
		collider.enabled = true;
		hasActivated = false;
		ps.Play();
	}
	
	// called on node turn off (when this node object is no longer in use)
	public void TurnOff(){
		collider.enabled = false;
		ce.active = false;
	}
	// called by player touch controller when player passes thru
	// send information to target handler about what node player intersected
	public void CalledTrigger(){
        // Lights once per stroke. The parent refuses reports until the start point is crossed, so
        // other nodes passed before it stay unlit.
        if(!hasActivated && transform.parent.GetComponent<TargetHandlerInstruction>().reportnode(isStartPoint, isMajorNode)){
            hasActivated = true;
			ps.Play();
		}
	}
	
}
