/*
 * Switches a renderer's tint alpha between its starting value and a faint 0.2, and separately
 * toggles whether the renderer draws at all.
 */
using UnityEngine;

public class RegisterPlaneToTargetHandlerScriptInstruction : MonoBehaviour {
	private float OpacityBase;
	private Color tint;
	private float OpacityMin = 0.2f;
	
	// Use this for initialization
	void Start () {
		tint = renderer.material.GetColor("_TintColor");
		// The starting alpha becomes the full level that OpaqueOn restores; both opacity methods
		// reuse the colour channels captured here.
		OpacityBase = tint.a;
		renderer.material.SetColor("_TintColor", new Color(tint.r, tint.g, tint.b, OpacityMin));
		OpaqueOn();
	}
	
	public void OpaqueOn(){
		renderer.material.SetColor("_TintColor", new Color(tint.r, tint.g, tint.b, OpacityBase));
	}
	
	public void OpaqueOff(){
		renderer.material.SetColor("_TintColor", new Color(tint.r, tint.g, tint.b, OpacityMin));
	}
	
	public void ShowOn(){
		renderer.enabled = true;
	}
	
	public void ShowOff(){
		renderer.enabled = false;
	}

}
