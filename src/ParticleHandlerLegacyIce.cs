/*
 * Extends the legacy handler so that switching particles also drives the child fade scripts and a
 * shatter effect. Switching on starts every FadeMaterial fade and plays the shatter. Switching off
 * only stops the fades.
 */
using UnityEngine;

//automatically turns on/off ice particles and fade material script
public class ParticleHandlerLegacyIce : ParticleHandlerLegacy
{
    private FadeMaterial[] childFadeScripts;
    private IceParticleShatter childShatterScript;

    protected override void Start()
    {
        base.Start();
        childFadeScripts = GetComponentsInChildren<FadeMaterial>();
        childShatterScript = GetComponentInChildren<IceParticleShatter>();
    }

    protected override void SwitchParticles(bool onSW)
    {
        base.SwitchParticles(onSW);
        foreach (FadeMaterial FM in childFadeScripts)
        {
            if (onSW)
            {
                FM.StartFade();
            }
            else
            {
                FM.StopFade();
            }
        }
        if (onSW)
        {
            // This needs an IceParticleShatter somewhere in the children, because the lookup in
            // Start returns null when there is none.
            childShatterScript.PlayShatter();
        }
    }
}
