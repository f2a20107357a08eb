using UnityEngine;

public class ParticleScaler : MonoBehaviour 
{
    private ParticleEmitter[] emitter;
    private float ps;
    private Vector2[] placedSizes;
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
        // Each scale is applied to the sizes as placed, not to the last scaled ones.
        placedSizes = new Vector2[emitter.Length];
        for (int i = 0; i < emitter.Length; i++) placedSizes[i] = new Vector2(emitter[i].minSize, emitter[i].maxSize);
        ps = particleLocalScale;
        ChangeParticleScale(ps);
	}
	
	public void ChangeParticleScale(float newScale)
    {
        if (emitter.Length > 0)
        {
            for (int i = 0; i < emitter.Length; i++)
            {
                emitter[i].minSize = placedSizes[i].x * newScale;
                emitter[i].maxSize = placedSizes[i].y * newScale;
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
