/*
 * Fills a row of level boxes from the story controller's level list, starting at a scroll offset,
 * and locks the back and forward arrows at the ends of the range. Start derives the scroll limits
 * from the saved completed-level count and then fills the boxes. PopulateList copies each visible
 * level's offset, lock state and thumbnail into its box. SetOffset jumps to an offset and
 * ShiftOffset moves it by a step; both clamp the offset and then refresh the boxes and the arrows.
 */
using UnityEngine;

// requires Level Select Button
// attach to an empty gameobject parent (script is SM independent)
[AddComponentMenu ("Menu/Level Select Controller")]
public class LevelSelectController : MonoBehaviour
{
	public GameObject storyController;
	public GameObject[] levelSelBoxes;
	private int offset;
	public int displayMax;
	private int scrollMin;
	private int completedLevels;
	private int scrollMax;
	private int arrayMax;
	private int offsetUpperBounds;
	private StoryMenuController SMC;

	public GameObject scrollBackButton;
	protected MenuButton scrollBackScript;

	public GameObject scrollForwardButton;
	protected MenuButton scrollForwardScript;

	protected bool changedLock;
	private bool lockAll;
	public int storyDummyEntries;


	// Use this for initialization
	private void Start ()
	{
		SMC = storyController.GetComponent<StoryMenuController> ();

		// Start overwrites any inspector value, so five boxes are used and scrollMin becomes 4.
		displayMax = 5;
		scrollMin = displayMax - 1;
		completedLevels = PlayerPrefs.GetInt ("SNCompleted");
		// Example: 12 levels, storyDummyEntries 2, 4 completed gives arrayMax 6, total 10 (not
		// reached), scrollMax 4 - 5 + 2 = 1, so offsetUpperBounds is 1.
		arrayMax = SMC.levelList.Length - displayMax - 1;
		int total = SMC.levelList.Length - storyDummyEntries;
		if (completedLevels >= total)
		{
			arrayMax++;
			completedLevels++;
		}
		scrollMax = completedLevels - displayMax + 2;
		// The forward arrow's bound until the first shift; 0 (locked) when too few levels to scroll.
		offsetUpperBounds = Mathf.Max (Mathf.Min (arrayMax, scrollMax), 0);
		
		scrollBackScript = scrollBackButton.GetComponent<MenuButton> ();
		scrollForwardScript = scrollForwardButton.GetComponent<MenuButton> ();

		changedLock = false;
		lockAll = false;
		PopulateList ();
		UpdateButtonGraphics ();
	}

	private void PopulateList ()
	{
		// With 1 completed level only 3 boxes are filled; from 3 completed onward all five are
		// filled.
		int iterations = Mathf.Min (displayMax, completedLevels + 2);

		for (int i = 0; i < iterations; i++)
		{
			
			levelSelBoxes [i].GetComponent<LevelSelectButton> ().levelOffset = i + offset;
			levelSelBoxes [i].GetComponent<LevelSelectButton> ().levelLocked =
					SMC.levelList [i + offset].GetComponent<StoryMenuLevel> ().locked;
			
			Renderer[] rens = levelSelBoxes [i].GetComponentsInChildren<Renderer> ();
			foreach (Renderer ren in rens)
			{
				if (ren.gameObject.CompareTag ("LevelSelectPreview"))
				{
					// A locked level leaves its box's preview texture as it was.
					if (SMC.levelList [i + offset].GetComponent<StoryMenuLevel> ().locked)
						continue;
					ren.material.mainTexture = SMC.levelList [i + offset].GetComponent<StoryMenuLevel> ().thumbLevelImage;
				}
			}
		}
	}

	public void SetOffset (int val)
	{
		offset = 0;
		ShiftOffset (val);
	}

	public void ShiftOffset (int dir)
	{
		// Below scrollMin completed levels the offset is pinned at 0, and lockAll, which nothing
		// here clears, keeps both arrows locked.
		if (completedLevels < scrollMin)
		{
			offset = 0;
			lockAll = true;
		} else
		{
			offsetUpperBounds = Mathf.Min (arrayMax, scrollMax);
			// Clamps offset + dir into 0..offsetUpperBounds, for example 1 + 1 with bound 1 stays
			// 1.
			offset = Mathf.Max (Mathf.Min (offset + dir, offsetUpperBounds), 0);
		}
		PopulateList ();
		UpdateButtonGraphics ();
	}

	private void UpdateButtonGraphics ()
	{
		// Arrows are unlocked first only after some lock has been applied, then relocked at
		// whichever ends apply.
		if (changedLock)
		{
			scrollBackScript.SetLock (false);
			scrollForwardScript.SetLock (false);
		}
		if (offset == 0 || lockAll)
		{
			scrollBackScript.SetLock (true);
			changedLock = true;
		}
		if (offset == offsetUpperBounds || lockAll)
		{
			scrollForwardScript.SetLock (true);
			changedLock = true;
		}
	}
}
