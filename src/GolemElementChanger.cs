/*
 * Swaps the golem's body, crystal and glow materials to the entry at an element index.
 * switchElement uses the nextElement field and spawns that index's morph effect when one is set.
 * SetInitialElement takes the index as a parameter, which hides the field, and spawns no effect.
 */
using UnityEngine;

public class GolemElementChanger : MonoBehaviour {
	//this object holds all of the animation things that changes the peices of the golem
	
	public GameObject body;
	public GameObject crystals;
	public GameObject glow;
	public Material[] bodyMats;
	public Material[] crystalMats;
	public Material[] glowMats;
	public GameObject[] morphEffects;
	
	public int nextElement;
	
	public void switchElement(){
		// All four arrays are indexed by the same element, so each needs at least nextElement + 1
		// entries.
		if(morphEffects[nextElement] != null)
		{
			Instantiate(morphEffects[nextElement], transform.position, transform.rotation);
		}
		
		body.renderer.material = bodyMats[nextElement];
		crystals.renderer.material = crystalMats[nextElement];
		glow.renderer.material = glowMats[nextElement];
	}
	
	public void SetInitialElement(int nextElement){
		body.renderer.material = bodyMats[nextElement];
		crystals.renderer.material = crystalMats[nextElement];
		glow.renderer.material = glowMats[nextElement];
		
	}
}
