/*
 * Rotates the object by rotateAmount Euler degrees per second about its local axes.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
    public Vector3 rotateAmount;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	void Update () 
    {
        transform.Rotate(rotateAmount * Time.deltaTime);
	}
}
