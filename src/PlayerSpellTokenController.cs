using UnityEngine;

/* This script controls the token that appears above a target that is spell castable. It always faces the camera and
   changes its material based on the assigned element. */
public class PlayerSpellTokenController : MonoBehaviour {
	
	public Material[] elementMaterials;
	private Vector3 cameraPosition;
	private Renderer childPlane;
	
	// Use this for initialization
	void Start () {
		// The camera position is cached once, so the token keeps facing that point even if the
		// camera moves later.
		cameraPosition = Camera.main.transform.position;
		childPlane = GetComponentInChildren<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(cameraPosition);
	}
	
	public void SetElement(int element){
		// give element a material according to a dictionary
		childPlane.material = elementMaterials[element-1];
		ShowToken();
	}
	
	public void ShowToken(){
		childPlane.enabled = true;
	}
	
	public void HideToken(){
		childPlane.enabled = false;
	}
	
	public void ResetToken(){
		childPlane.material = null;
		HideToken();
	}
}
