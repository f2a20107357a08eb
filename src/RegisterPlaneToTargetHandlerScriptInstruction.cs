using UnityEngine;

public class RegisterPlaneToTargetHandlerScriptInstruction : MonoBehaviour {
	private float OpacityBase;
	private Color M;
	private float OpacityMin = 0.2f;
	
	// Use this for initialization
	void Start () {
		// The tint is captured once, and its alpha is the level OpaqueOn restores. The material
		// must have a _TintColor property.
		M = renderer.material.GetColor("_TintColor");
		OpacityBase = M.a;
		renderer.material.SetColor("_TintColor", new Color(M.r, M.g, M.b, OpacityMin));
		OpaqueOn();
	}
	
	public void OpaqueOn(){
		renderer.material.SetColor("_TintColor", new Color(M.r, M.g, M.b, OpacityBase));
	}
	
	public void OpaqueOff(){
		renderer.material.SetColor("_TintColor", new Color(M.r, M.g, M.b, OpacityMin));
	}
	
	public void ShowOn(){
		renderer.enabled = true;
	}
	
	public void ShowOff(){
		renderer.enabled = false;
	}

}
