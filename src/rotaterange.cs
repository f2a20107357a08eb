/*
 * Swings the object back and forth about its local x axis within plus or minus AngleRange/2
 * degrees (5 for an AngleRange of 10), at a speed randomized once at start.
 */
using UnityEngine;

public class rotaterange : MonoBehaviour {
	private float MaxRange;
	private float MinRange;
	
	public float AngleRange = 10;
	public float RotateSpeedRandom = 2;
	
	public float RotateSpeed = 3;
	private float sign = 1;
	// Use this for initialization
	void Start () {
		
		RotateSpeed += Random.value * RotateSpeedRandom;
		
		MaxRange = AngleRange/2;
		MinRange = -MaxRange;
	}
	
	void FixedUpdate () {
		transform.Rotate(new Vector3(RotateSpeed*Time.fixedDeltaTime*sign,0,0));
		
		// DeltaAngle maps the 0 to 360 Euler value into -180..180, so the limits can be checked as
		// signed angles.
		float RotDeg = Mathf.DeltaAngle(0, transform.localEulerAngles.x);
		
		if(RotDeg > MaxRange) {
			sign = -1;
		}
		if(RotDeg < MinRange) {
			sign = 1;
		}
	}
}
