using UnityEngine;

// attachable to buttons objects under main menu (parent: NavScrollController)
// (not an instructional script per se since subclasses MenuButton
[AddComponentMenu ("Menu/Level Select Button")]
public class LevelSelectButton : MenuButton
{

	public GameObject storyController;
	/// <summary>
	/// Logical index into the story controller's level list; LevelSelectController overwrites it
	/// whenever the list scrolls.
	/// </summary>
	public int levelOffset;
	public bool levelLocked;
	public GameObject waypoint;

	private StoryMenuController SMC;

	// Use this for initialization
	public override void Start ()
	{
		// Starts locked with offset 0; the controller sets the real values when it fills the list.
		levelLocked = true;
		levelOffset = 0;

		base.Start ();
		canClickMe = true;

		SMC = storyController.GetComponent<StoryMenuController> ();
	}

	public override void OnClick ()
	{
		// Locked boxes neither select a level nor move the camera.
		if (canClickMe && !levelLocked)
		{
			SMC.SetSelectedLevel (levelOffset);
			SMC.RefreshArrows ();
			mainCam.GetComponent<CameraMenuMover> ().SetCameraWayPoint (waypoint.transform.position);

			PlayButtonSound ();
		}
	}
}
