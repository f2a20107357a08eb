/*
 * Moves the object by speed every frame and destroys it lifeTime seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class ProjectileEffects : MonoBehaviour 
{
    public Vector3 speed;
    public float lifeTime;
    
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(DieAfterTimeout());
	}

    IEnumerator DieAfterTimeout()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The step is applied per frame and is not scaled by frame time, so the distance covered
        // each second depends on frame rate.
        transform.position = new Vector3(transform.position.x + speed.x, transform.position.y + speed.y, transform.position.z + speed.z);
	}
}
