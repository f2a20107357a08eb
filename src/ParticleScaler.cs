using UnityEngine;

public class ParticleScaler : MonoBehaviour 
{
    private ParticleEmitter[] emitter;
    private float ps;
    /// <summary>
    /// Update re-reads this every frame, so it can be changed at runtime.
    /// </summary>
    public float particleLocalScale = 1.0f;

	// Use this for initialization
	void Start () 
    {
        emitter = GetComponentsInChildren<ParticleEmitter>();
        // With no emitters this only logs, and ChangeParticleScale does nothing.
        if (emitter.Length == 0) print("requires emitter");
        ps = particleLocalScale;
        ChangeParticleScale(ps);
	}
	
	public void ChangeParticleScale(float newScale)
    {
        if (emitter.Length > 0)
        {
            foreach (ParticleEmitter PE in emitter)
            {
                PE.minSize *= ps;
                PE.maxSize *= ps;
            }
        }
    }

	// Update is called once per frame
    void Update()
    {
        ps = particleLocalScale;
        ChangeParticleScale(ps);
    }
}
