/*
 * Pins the object's world y to groundHeight every frame, leaving x and z unchanged.
 */
using UnityEngine;

public class StickToGround : MonoBehaviour 
{
    public float groundHeight;
    
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () 
    {
        transform.position = new Vector3(transform.position.x, groundHeight, transform.position.z);	
	}
}
