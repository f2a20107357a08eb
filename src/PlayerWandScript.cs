/*
 * Calls CalledTrigger on any NodeController the wand's trigger touches.
 */
using UnityEngine;

public class PlayerWandScript : MonoBehaviour {
	
	void OnTriggerEnter(Collider hit) {
		NodeController nc = hit.gameObject.GetComponent<NodeController>();
		if(nc != null){
			nc.CalledTrigger();
		}
	}
}
