/*
 * Steers this object's particles toward the target object go in every LateUpdate. The live
 * particles are copied into a fixed 1000-slot buffer, and each velocity is blended toward a vector
 * pointing from the particle at go. The particles are then written back with the same count.
 * attractWeight acts as the blend factor: 0 keeps the current velocity and 1 replaces it outright.
 */
using UnityEngine;

public class ParticleGoal : MonoBehaviour 
{
    private ParticleSystem PS;
    public GameObject go;
    public float attractSpeed = 1.0f;
    public float attractWeight = 1.0f;
    public float attuneDistance = 1.0f;

    ParticleSystem.Particle[] particleArray = new ParticleSystem.Particle[1000];
	// Use this for initialization
	void Start () 
    {
        PS = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void LateUpdate()
    {
        PS.GetParticles(particleArray);
        for (int i=0; i<PS.particleCount; i++)
        {
            Vector3 posDir = -1.0f*Vector3.Normalize((particleArray[i].position) - go.transform.position);
            Vector3 cVel = particleArray[i].velocity;
            // The target velocity is the unit direction scaled by attractSpeed, attuneDistance and
            // the fixed time step, so its size does not grow with the particle's distance from go.
            Vector3 newVel = Vector3.Lerp(cVel, posDir * attractSpeed * attuneDistance * Time.fixedDeltaTime, attractWeight);
            float distance = Vector3.Distance(transform.position, go.transform.position);
            float speed = attuneDistance*(distance - Vector3.Distance(particleArray[i].position, go.transform.position)/distance);
            particleArray[i].velocity = newVel;
        }
        PS.SetParticles(particleArray, PS.particleCount);
    }
}
