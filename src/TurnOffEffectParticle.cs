/*
 * Effect switch that plays the attached particle system on TurnOn and stops it on TurnOff.
 */
using UnityEngine;

public class TurnOffEffectParticle : TurnOffEffect {

	public override void TurnOn() {
		base.TurnOn();
		GetComponent<ParticleSystem>().Play();
	}
	
	public override void TurnOff() {
		base.TurnOff();
		GetComponent<ParticleSystem>().Stop();
	}
}
