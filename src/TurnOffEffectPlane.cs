/*
 * Effect switch that shows or hides the object's renderer.
 */
using UnityEngine;

public class TurnOffEffectPlane : TurnOffEffect {

	public override void TurnOn() {
		base.TurnOn();
		renderer.enabled = true;
	}
	
	public override void TurnOff() {
		base.TurnOff();
		renderer.enabled = false;
	}
}
