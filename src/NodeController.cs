using UnityEngine;
/*This script is for the nodes of the spell patterns. When the player passes through a node collider, the node is activated and emits
  a burst of particles to indicate the activation. Each node also had a completion effect that is instantiated to the scene
  once a spell has been incantated. This effect is what visually allows the player to see the complete spell pattern. */
public class NodeController : MonoBehaviour {
	
	/*
	 * Script variables
	 */
	
	public bool hasActivated;
	public bool isMajorNode;
	public bool isStartPoint;
	public int NodeNumber;
	
	
	/*
	 * Node event variables
	 */
	private GameObject ce;
	private ParticleSystem ps;
	private float completionoffset = -0.2f;
	
	/*
	 * Methods
	 */
	
	
	// This method starts the node to the state where it is visible to the player. The nodes are not shown in the level scene until
	// this method is called. 
	public void CalledStart(float scalevalue, float nodelscalevalue, GameObject completioneffect){
		
		Vector3 temppos = transform.position-Camera.main.transform.position;
		// The negative offset places the completion effect 0.2 units from the node toward the main
		// camera.
		temppos = transform.position + temppos.normalized * completionoffset;
		ce = Instantiate(completioneffect,temppos,transform.rotation) as GameObject;
		ce.transform.parent = transform;
		ps = ce.GetComponent<ParticleSystem>();
		ps.startSize *= scalevalue;
		transform.localScale *= (scalevalue*5*nodelscalevalue);
	}

	// This method is called whenever a pooled node is required by TargetHandler. The particles and collider are enabled as the node activation is reset.
	public void TurnOn(){
		ce.active = true;
		collider.enabled = true;
		hasActivated = false;
		ps.Play();
	}
	
	// This method is called whenever a pooled node is ready to be reused. The collider is disabled and the completion effect (model node) is also disabled.
	public void TurnOff(){
		collider.enabled = false;
		ce.active = false;
	}
	
	// This method called by PlayerController when it detects its collider against this node collider. It informs the parent, TargetHandler, that
	// this node has been activated. To avoid repeated reporting, the node also sets itself to be activated.
	public void CalledTrigger(){
        // The parent must carry a TargetHandler. A node lights only once the parent accepts its
        // report, and TurnOn clears hasActivated again.
        if(!hasActivated && transform.parent.GetComponent<TargetHandler>().reportnode(isStartPoint, isMajorNode)){
            hasActivated = true;
			ps.Play();
		}
	}
	
}
