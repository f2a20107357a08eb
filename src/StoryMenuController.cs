using UnityEngine;

// attachable to any gameobject (parent: nav bar objects)
// holds all story level data on initialization
// levelList lays out which nth level we're dealing with 
[AddComponentMenu ("Menu/StoryMenuController")]
public class StoryMenuController : NavScrollController
{
	#region FIELDS
	public GameObject levelText;
	public GameObject levelTextBoundary;
	private GUITextDisplayScript guitds;

	private bool isDemoMode;
	public int maxDemoLevel;
	private SceneLoadButton slb;
	public string demoText;

	#endregion

	protected override void Start ()
	{
		// set up story text
		guitds = levelText.GetComponent<GUITextDisplayScript> ();
		
		Vector3 textPos = Camera.main.WorldToScreenPoint (levelText.transform.position);
		Vector3 boundPos = Camera.main.WorldToScreenPoint (levelTextBoundary.transform.position);

		// Text box spans from the text anchor to the boundary object horizontally and 44% of
		// screen height vertically.
		Rect textWindow = new Rect (0f, 0f, boundPos.x - textPos.x, Screen.height * 0.2201f * 2f);
		guitds.SetAttributes (textWindow, Camera.main.GetComponent<GUIFontManager> ().GetFontSize (textWindow.height / 10.2f * 0.8f));

		// check if this is first ever run 
		if (PlayerPrefs.GetInt ("FirstEverRun") < 1)
		{
			
			selectIndex = 0;
		} else
		{
			// restore the last story level index, clamped to the level list
			if (PlayerPrefs.HasKey ("StoryLevelIndex"))
			{
				// Saved index is clamped to the list, e.g. 20 with 12 levels becomes 11.
				selectIndex = Mathf.Min (Mathf.Max (PlayerPrefs.GetInt ("StoryLevelIndex"), 0), levelList.Length - 1);
			}
		}

		if (isDemoMode)
		{ 
			
			// isDemoMode is only set by ActivateDemoMode, so this works only if that runs before
			// Start.
			lastIndex = maxDemoLevel + 1;
			slb = startButton.GetComponent<SceneLoadButton> ();

		} else
		{
			// now do the same for your level selection
			if (PlayerPrefs.HasKey ("SNCompleted"))
			{
				// highest level attempted is also the max level to display
				lastIndex = Mathf.Min (PlayerPrefs.GetInt ("SNCompleted") + 1, levelList.Length - 1);

			} else
			{
				// if they don't have anything saved for some reason, then they should only be able to access the first level
				lastIndex = 1;
			}
		}

		// clamp index to the displayed levels
		if (selectIndex > lastIndex)
		{
			selectIndex = lastIndex;
		}
		
		// Must run last; the base Start reads selectIndex and lastIndex to set up the menu and
		// arrows.
		base.Start ();
	}

	protected override void UpdateSelectedLevel ()
	{
		base.UpdateSelectedLevel ();

		guitds.SetText (currentSelectedLevel.GetComponent<StoryMenuLevel> ().levelText);
	}

	public int ReportIndex ()
	{
		return selectIndex;
	}

	public void RefreshArrows ()
	{
		UpdateButtonGraphics ();
	}

	protected override void UpdateButtonGraphics ()
	{
		base.UpdateButtonGraphics ();

		if (isDemoMode)
		{
			if (changedLock)
			{
				// Demo mode locks the start button on the last index, which lies past the playable
				// demo levels, and shows demoText there.
				slb.SetLock (false);
			}
			if (selectIndex == lastIndex)
			{
				slb.SetLock (true);
				levelText.GetComponent<GUITextDisplayScript> ().SetText (demoText);
			}
		}	
	}

	public void ActivateDemoMode ()
	{

		isDemoMode = true;

	}

}
