/*
 * Moves the menu camera between waypoints. SetCameraWayPoint or SlideCamera sets targetPos and
 * isMoving. Update then steps toward the target each frame at a speed eased by distance, snaps on
 * arrival, starts a short CameraShake and stops. targetPos is static, so every instance shares it
 * and it persists across scene loads; Start snaps the camera to it.
 */
using UnityEngine;

[AddComponentMenu("Menu/Camera Mover")]
public class CameraMenuMover : MonoBehaviour
{
    public GameObject menuInterfaceObj;
    private MenuInterface mi;

    public float shakeIntensity = 2f;
    public float distThreshold = 0.01f;
	
	public float maxSpeed;
	public float minSpeed;
	protected float speed;
	
    //position of camera for different parts of the menu
    static Vector3 targetPos = new Vector3(0, 0, -10);
    public bool isMoving;
	
    // Start is called before the first frame update
    void Start()
    {
        isMoving = false;
        transform.position = targetPos;

        if (menuInterfaceObj != null)
        {
            mi = menuInterfaceObj.GetComponent<MenuInterface>();
        }
    }

    void Update()
    {
        if (isMoving)
        {
            if (Vector3.Distance(targetPos, transform.position) > distThreshold)
            {
                Vector3 moveDir = targetPos - transform.position;
                moveDir.Normalize();
				// Distance/40 is the lerp factor, clamped to 0..1. At 40 units or more the speed
				// is minSpeed, and at 0 it is maxSpeed; 10 units away gives maxSpeed +
				// 0.25·(minSpeed − maxSpeed).
				speed = Mathf.Lerp(maxSpeed,minSpeed,Vector3.Distance(targetPos, transform.position)/40);
                // A step never goes past the target, so the camera does not overshoot it.
                transform.position += moveDir * Mathf.Min(speed * Time.deltaTime, Vector3.Distance(targetPos, transform.position));
            }
            else
            {
                transform.position = targetPos;
                if (Vector3.Distance(targetPos, transform.position) <= distThreshold)
                {
                    // Needs a CameraShake component on the same object.
                    GetComponent<CameraShake>().DoCameraShake(0.25f, shakeIntensity);
                    isMoving = false;
                }
            }
        }
    }

    public void SetCameraWayPoint(Vector3 wp)
    {
        targetPos = wp;
        // A waypoint already within distThreshold starts no movement, so no shake follows.
        if (Vector3.Distance(targetPos, transform.position) > distThreshold)
        {
            isMoving = true;
        }

        if (mi != null)
        {
            mi.ClearIntention();
        }
    }
	
	public void SlideCamera(int dir)
	{
		Vector3 pos = transform.position;
		// Targets 25 units along world x in the sign of dir. It skips the distance check, so even
		// dir 0 ends in a snap and a shake.
		pos.x += 25 * dir;
        targetPos = pos;
        isMoving = true;
	}
}
