/*
 * Sends the menu camera to its waypoint once the click cycle ends, and, if marked as the back
 * button, tells Escape handling whether it is unlocked and inside the given viewport bounds.
 */
using UnityEngine;

// attachable to buttons objects under main menu (parent: MenuInterface)
[AddComponentMenu ("Menu/Menu Nav Button")]
public class MenuNavButton : NavButton
{
	public GameObject waypoint;
	public bool isBackButton;


	protected override void ExecuteBehaviour ()
	{
		mainCam.GetComponent<CameraMenuMover> ().SetCameraWayPoint (waypoint.transform.position);
	}

	public override bool OnScreenCheck (Rect bounds)
	{
		if (isBackButton)
		{
			Vector3 viewportPos = Camera.main.WorldToViewportPoint (transform.position);
			// Contains uses only the point's x and y, so its depth does not matter.
			if (bounds.Contains (viewportPos) && !locked)
			{
				return true;
			}
		}
		return false;
	}
}
