/*
 * Grows and shrinks the object's scale uniformly, back and forth between minScale and maxScale, on
 * each physics step.
 */
using UnityEngine;

//this script modifies all scales uniformly
public class ScalePulsator : MonoBehaviour 
{
    public float minScale = 0f;
    public float maxScale = 1f;
    public float scaleRate = 0.001f;
    private int scaleSign = 1;

	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void FixedUpdate()
    {
        // Each step adds scaleRate per second, in the current direction, to all three axes. Only x
        // is tested below, so the axes keep whatever differences they started with.
        transform.localScale = new Vector3(transform.localScale.x + scaleSign * scaleRate*Time.fixedDeltaTime,
                                                    transform.localScale.y + scaleSign * scaleRate*Time.fixedDeltaTime,
                                                         transform.localScale.z + scaleSign * scaleRate*Time.fixedDeltaTime);
        // The sign flips only after x has passed a bound, so the scale can overshoot minScale or
        // maxScale by one step.
        if (transform.localScale.x > maxScale)
        {
            scaleSign = -1;
        }
        if (transform.localScale.x < minScale)
        {
            scaleSign = 1;
        }
        
	}
}
