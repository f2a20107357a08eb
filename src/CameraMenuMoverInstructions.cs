using UnityEngine;

// This script controls the movement of the camera on the training menu, creating a sliding effect in and out of the view.
// A receiving value is used to determine if the camera is moving toward the left or right. The script also applies
// a shaking effect to the camera when it reaches its waypoint.

[AddComponentMenu("Menu/Camera Mover Instructions")]
public class CameraMenuMoverInstructions : MonoBehaviour 
{
	public float maxSpeed;
	public float minSpeed;
	protected float speed;
	public bool isMoving;
	private Vector3 targetPos = new Vector3(0,0,-10);
	public float shakeIntensity = 2f;
	public float distThreshold = 0.01f;
	
	// Use this for initialization
	void Start () {
		isMoving = false;
		transform.position = targetPos;
	}
	
	// Update is called once per frame
	void Update () {
		if(isMoving){
			if(Vector3.Distance(targetPos, transform.position) > distThreshold){
				Vector3 dir = targetPos - transform.position;
				dir.Normalize();
				// Speed grows as the camera closes in. t is distance/40, clamped to 0..1, so at 40
				// units or more it moves at minSpeed and near the target at maxSpeed. At 20 units
				// it runs midway between the two.
				speed = Mathf.Lerp(maxSpeed,minSpeed,Vector3.Distance(targetPos, transform.position)/40);
				// A step never goes past the target, so the camera does not overshoot it.
				transform.position = transform.position + dir * Mathf.Min(speed * Time.deltaTime, Vector3.Distance(targetPos, transform.position));
			}else{
				// Snap exactly onto the waypoint so the residue below distThreshold is removed,
				// then shake once and stop moving.
				transform.position = targetPos;
				if(Vector3.Distance(targetPos, transform.position) <= distThreshold){
					GetComponent<CameraShake>().DoCameraShake(0.25f,shakeIntensity);
					isMoving = false;
				}
			}
		}
	}
	
	public void SetCameraWayPoint(Vector3 wp){
		targetPos = wp;
		if(Vector3.Distance(targetPos, transform.position) > distThreshold){
			isMoving = true;
		}
	}
	
	/// <summary>
	/// dir is the page step: +1 slides one 25-unit page right and -1 one page left. It is measured
	/// from the current position, not from the last target.
	/// </summary>
	public void SlideCamera(int dir){
		Vector3 temppos = transform.position;
		temppos.x += 25 * dir;
		targetPos = temppos;
		isMoving = true;
	}
}
