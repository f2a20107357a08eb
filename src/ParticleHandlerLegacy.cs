/*
 * Collects the legacy emitters on this object and its children at Start. StartParticles turns them
 * all on, then turns them off again after duration seconds. SwitchParticles is the single on/off
 * point that subclasses extend.
 */
using UnityEngine;
using System.Collections;

//automatically turns on children particles
public class ParticleHandlerLegacy : MonoBehaviour
{
    private ParticleEmitter[] attachedParticles;
    public float duration;

    protected virtual void Start()
    {
        attachedParticles = GetComponentsInChildren<ParticleEmitter>();
    }

    public virtual void StartParticles()
    {
        SwitchParticles(true);
        StartCoroutine(TurnOffDelay());
    }

    protected virtual void SwitchParticles(bool onSW)
    {
        foreach (ParticleEmitter P in attachedParticles)
        {
            P.emit = onSW;
        }
    }

    IEnumerator TurnOffDelay()
    {
        yield return new WaitForSeconds(duration);
        SwitchParticles(false);
    }
}
