/*
 * Records the material's _TintColor alpha as full opacity, dims the material to 0.2 and registers
 * with the root's TargetHandler. The Opaque methods switch alpha between those two levels and the
 * Show methods toggle the renderer. The RGB cached at Start is always what gets reapplied.
 */
using UnityEngine;

public class RegisterPlaneToTargetHandlerScript : MonoBehaviour {
	
	private float OpacityBase;
	private Color tint;
	private float OpacityMin = 0.2f;
	
	// Use this for initialization
	void Start () {
		tint = renderer.material.GetColor("_TintColor");
		OpacityBase = tint.a;
		renderer.material.SetColor("_TintColor",new Color(tint.r,tint.g,tint.b,OpacityMin));
		transform.root.GetComponent<TargetHandler>().RegisterPlane(this);
	}
	
	public void OpaqueOn()
	{
		renderer.material.SetColor("_TintColor",new Color(tint.r,tint.g,tint.b,OpacityBase));
	}
	
	public void OpaqueOff()
	{
		renderer.material.SetColor("_TintColor",new Color(tint.r,tint.g,tint.b,OpacityMin));
	}

	public void ShowOn()
	{
		renderer.enabled = true;
	}

	public void ShowOff()
	{
		renderer.enabled = false;
	}
}
