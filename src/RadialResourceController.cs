/*
 * Drives a radial token indicator through animation states named in stateStrings. SetVariables
 * sizes the token from the on-screen height of a reference point, rotates it into its slot and
 * sets the element material. Start and SetToFull show the full state, and BlendAnimation
 * crossfades from empty to full over the refill time.
 */
using UnityEngine;

public class RadialResourceController : MonoBehaviour {
	
	public GameObject referencePoint;
	private Animation anim;

	//0,1,2,3,4
	private string[] stateStrings = new string[]{"empty","full","half","third","quarter"};
	/// <summary>
	/// Indexes stateStrings directly, so totaltokens must lie between 0 and 4.
	/// </summary>
	private int fullState;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		anim.Play (stateStrings[fullState]);
	}
	
	public void BlendAnimation(float refilltime)
	{
		anim.Play(stateStrings[0]);
		anim.CrossFade(stateStrings[fullState],refilltime);
	}
	
	public void SetToFull()
	{
		anim.Play(stateStrings[fullState]);
	}

	public void SetVariables(int totaltokens, int ordernumber, float desiredpixellength, Material elementmaterial)
	{
		fullState = totaltokens;
		Vector3 referenceOnScreen = Camera.main.WorldToScreenPoint(referencePoint.transform.position);
		// A reference point at screen y 200 with a desired length of 50 gives a scale of 0.25.
		float scalefloat = desiredpixellength / referenceOnScreen.y;
		transform.localScale = Vector3.one * scalefloat;
		// With 3 tokens, token 2 is rotated 2·30 = 60° clockwise.
		float rotateAngle = 90.0f / totaltokens;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,-rotateAngle*ordernumber));
		GetComponentInChildren<Renderer>().material = elementmaterial;
	}
}
