/*
 * Gathers every particle system on this object and its children at Start, then switches them all
 * off. Switching on activates each direct child object first and then plays the systems. Switching
 * off stops the systems first and then deactivates the children.
 */
using UnityEngine;

//automatically turns on/off child particle systems and activates their objects
public class ParticleHandlerShuriken : MonoBehaviour 
{
    private ParticleSystem[] attachedSystems;
    
	// Use this for initialization
	void Start () 
    {
        // The systems are collected while the children are still active, because
        // GetComponentsInChildren skips inactive objects by default.
        attachedSystems = GetComponentsInChildren<ParticleSystem>();
        SwitchParticles(false);
	}
	
	public void SwitchParticles(bool sw)
    {
        if (sw)
        {
            // The children are activated before Play so that each system sits on an active object
            // when it is told to play.
            foreach (Transform child in transform)
            {
                child.gameObject.active = sw;
            }
            foreach (ParticleSystem PS in attachedSystems)
            {
                PS.Play();
            }
        }
        else
        {
            foreach (ParticleSystem PS in attachedSystems)
            {
                PS.Stop();
            }
            foreach (Transform child in transform)
            {
                child.gameObject.active = sw;
            }
        }
    }
}
