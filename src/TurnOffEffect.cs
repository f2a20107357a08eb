/*
 * Base effect with empty on and off hooks for subclasses to override.
 */
using UnityEngine;

public class TurnOffEffect : MonoBehaviour {
	public virtual void TurnOn() {
		
	}
	
	public virtual void TurnOff() {
		
	}
}
