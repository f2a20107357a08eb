/*
 * Moves the object each frame to the world point under the touch numbered fingerIndex, and leaves
 * it still when there are fewer touches.
 */
using UnityEngine;

public class TouchInputTest : MonoBehaviour {
	
	public int fingerIndex;
	private Vector3 mousePos;
	
	private Vector3 camPos;
	
	// Use this for initialization
	void Start () {
		// Using the camera's negated z as depth puts the point on the z = 0 plane for a camera at
		// negative z looking along the z axis.
		mousePos.z = -Camera.main.transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touches.Length > fingerIndex) {
            mousePos.x = Input.touches[ fingerIndex ].position.x;
            mousePos.y = Input.touches[ fingerIndex ].position.y;
            camPos =Camera.main.ScreenToWorldPoint(mousePos);
			transform.position = camPos;
        } 
	}
}
