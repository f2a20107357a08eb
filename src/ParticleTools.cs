/*
 * Fades out and removes an effect object. After fadeOffAfter seconds it sets the emission of every
 * child legacy emitter to zero. It then waits fadeTime seconds for the remaining particles and
 * destroys the whole object. The sequence starts at Start when fade is set, or when StartFade is
 * called. FlipDirections separately mirrors the animator forces.
 */
using UnityEngine;
using System.Collections;

//this script is for effects, not gameplay.
public class ParticleTools : MonoBehaviour 
{
    public bool fade;
    private ParticleEmitter[] attachedParticles;
    public float fadeOffAfter = 3f;
    public float fadeTime = 1f;
    // Use this for initialization
    void Start () {
        attachedParticles = GetComponentsInChildren<ParticleEmitter>();
        if (fade)
        {
            StartCoroutine(FadeOff());
        }
	}

    public void StartFade()
    {
        StartCoroutine(FadeOff());
    }

    IEnumerator FadeOff()
    {
        yield return new WaitForSeconds(fadeOffAfter);
        DoFade();
        yield return new WaitForSeconds(fadeTime);
        Destroy(gameObject);
    }

    private void DoFade()
    {
        for (int i=0; i<attachedParticles.Length; i++)
        {
            // Emitters destroyed since Start show up as null here and are skipped.
            if (attachedParticles[i] != null)
            {
                attachedParticles[i].maxEmission = 0f;
                attachedParticles[i].minEmission = 0f;
            }
        }
    }

    public void FlipDirections()
    {
        ParticleAnimator[] myAnimators = GetComponentsInChildren<ParticleAnimator>();
        foreach (ParticleAnimator PA in myAnimators)
        {
            // Negating x and z mirrors the force horizontally, while y, the vertical part, is left
            // unchanged.
            PA.force = new Vector3(-PA.force.x, PA.force.y, -PA.force.z);
            PA.rndForce = new Vector3(-PA.rndForce.x, PA.rndForce.y, -PA.rndForce.z);
        }
    }
	
}
