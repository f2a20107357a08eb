using UnityEngine;

public class RegisterPlaneToTargetHandlerScript : MonoBehaviour {
	
	private float OpacityBase;
	private Color M;
	private float OpacityMin = 0.2f;
	
	// Use this for initialization
	void Start () {
		// The original alpha is kept as the highlighted opacity. The plane starts dimmed at
		// OpacityMin.
		M = renderer.material.GetColor("_TintColor");
		OpacityBase = M.a;
		renderer.material.SetColor("_TintColor",new Color(M.r,M.g,M.b,OpacityMin));
		transform.root.GetComponent<TargetHandler>().RegisterPlane(this);
	}
	
	public void OpaqueOn()
	{
		renderer.material.SetColor("_TintColor",new Color(M.r,M.g,M.b,OpacityBase));
	}
	
	public void OpaqueOff()
	{
		renderer.material.SetColor("_TintColor",new Color(M.r,M.g,M.b,OpacityMin));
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
