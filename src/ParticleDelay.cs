/*
 * Waits emissionDelay seconds after Start, then turns on emission of the legacy ParticleEmitter on
 * this same object.
 */
using UnityEngine;
using System.Collections;

public class ParticleDelay : MonoBehaviour 
{
    public float emissionDelay = 1.0f;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(EmitDelay());
	}

    IEnumerator EmitDelay()
    {
        yield return new WaitForSeconds(emissionDelay);
        GetComponent<ParticleEmitter>().emit = true;
    }
}
