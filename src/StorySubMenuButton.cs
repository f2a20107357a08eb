using UnityEngine;

// requires a story menu controller and a level select controller
[AddComponentMenu ("Menu/StorySubMenuButton")]
public class StorySubMenuButton : MenuNavButton
{
	public GameObject storyMenuController;
	public GameObject levelSelectController;

	protected override void ExecuteBehaviour ()
	{
		base.ExecuteBehaviour ();

		// Opens the level grid with its window starting at the level selected in the story menu.
		levelSelectController.GetComponent<LevelSelectController> ().SetOffset (storyMenuController.GetComponent<StoryMenuController> ().ReportIndex ());

	}
}
