using UnityEngine;

// attach to any object (not associated with menu) the needs to nav levels via the arrows at the top
// requires a Level Preview component to function properly
[AddComponentMenu ("Menu/NavScrollController")]
public class NavScrollController : MonoBehaviour
{
	public GameObject currentSelectedLevel;

	public GameObject[] levelList;

	public GameObject levelPreview;
	protected StoryMenuLevel SML;
	protected int selectIndex;
	protected int lastIndex = -1;

	public GameObject startButton;

	public GameObject scrollBackButton;
	protected MenuButton scrollBackScript;

	public GameObject scrollForwardButton;
	protected MenuButton scrollForwardScript;

	protected bool changedLock;

	#region CORE LOOP
	// Use this for initialization
	protected virtual void Start ()
	{
		scrollBackScript = scrollBackButton.GetComponent<MenuButton> ();
		scrollForwardScript = scrollForwardButton.GetComponent<MenuButton> ();

		changedLock = false;
		// Subclasses set their own last index before this runs; a plain list ends at its last level.
		if (lastIndex < 0)
			lastIndex = levelList.Length - 1;

		UpdateMenu ();
	
		UpdateButtonGraphics ();
	}
	#endregion
	#region PUBLIC METHODS

	protected virtual void UpdateSelectedLevel ()
	{
		currentSelectedLevel = levelList [selectIndex];
		SML = currentSelectedLevel.GetComponent<StoryMenuLevel> ();
	}

	protected virtual void UpdateMenu ()
	{
		UpdateSelectedLevel ();

		// A locked level leaves the previous preview image on screen.
		if (SML.locked)
		{
		} else
		{
			levelPreview.renderer.material.mainTexture = SML.levelImage;
		}

		// update the next level to load upon start
		SceneLoadButton slb = startButton.GetComponent<SceneLoadButton> ();
		if (slb != null)
		{
			slb.SetLevelIndex (SML.levelIndex);
		}
	}

	public void shiftSelectedLevel (int dir)
	{
		// Example: lastIndex 3, index 3, dir +1 stays at 3.
		selectIndex = Mathf.Max (Mathf.Min (selectIndex + dir, lastIndex), 0);

		UpdateMenu ();
		UpdateButtonGraphics ();
	}

	protected virtual void UpdateButtonGraphics ()
	{
		if (changedLock)
		{
			scrollBackScript.SetLock (false);
			scrollForwardScript.SetLock (false);
		}
		if (selectIndex == 0)
		{
			scrollBackScript.SetLock (true);
			changedLock = true;
		} 
		if (selectIndex == lastIndex)
		{
			scrollForwardScript.SetLock (true);
			changedLock = true;
		}
	}

	public void SetSelectedLevel (int index)
	{
		// Not clamped and arrows are not refreshed; callers call RefreshArrows themselves.
		selectIndex = index;
		UpdateMenu ();
	}
	#endregion

	#region PRIVATE METHODS

	#endregion
}
