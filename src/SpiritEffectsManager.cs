/*
 * Drives a spirit's animation layers and particle effects through its defeat. Start places idle,
 * defeat and final on layers 0, 1 and 10, so a higher-layer clip overrides idle while it plays.
 * The public methods stop the back effects' systems, play the death effect, and crossfade to final
 * while playing the post-death book effect.
 */
using UnityEngine;

public class SpiritEffectsManager : MonoBehaviour 
{
    public GameObject backEffects;
    public GameObject deathEffect;
    public GameObject postDeathBookEffect;

	// Use this for initialization
	void Start () 
    {
        animation["idle"].layer = 0;
        animation["defeat"].layer = 1;
        animation["final"].layer = 10;
        animation.Play("idle");
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void DisableBackEffects()
    {
        //Don't actually SetActive(false) to back effects because it might be 
        //running an active script
        ParticleSystem[] PE = backEffects.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem P in PE)
        {
            P.Stop();
        }
    }

    public void TriggerDeathEffects()
    {
        ParticleSystem[] PE = deathEffect.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem P in PE)
        {
            P.Play();
        }
    }

    public void PostDeathAnimation()
    {
        // final sits on layer 10, so it takes precedence over idle and defeat once it fades in.
        animation.CrossFade("final");
        
        PostDeathBookEffects();
    }

    public void PostDeathBookEffects()
    {
        ParticleSystem[] PE = postDeathBookEffect.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem P in PE)
        {
            P.Play();
        }
    }

}
