using UnityEngine;
using static Build;

// Scenes 31 and up: one object each, for the scripts that no other scene holds.
public static partial class Scenes
{
	static bool small = Register(31, 31, LegacyMenu) && Register(32, 32, ChapterTest) && Register(33, 33, TouchTest) && Register(34, 34, ReverseTest);

	// The OnGUI main menu: its three buttons load 1, 2 and 3, the fourth quits.
	static void LegacyMenu(int n)
	{
		MainCamera(new Vector3(0, 0, -10));
		GameObject menu = Obj("MainMenu");
		Add<AudioSource>(menu).clip = Clip("menuMusic");
		Add<MainMenuScript>(menu).guiskin = new GUISkin();
	}

	// Reads Chapter01pre a line a press of its button.
	static void ChapterTest(int n)
	{
		MainCamera(new Vector3(0, 0, -10));
		Add<TestStoryChapter>(Obj("StoryChapterTest"));
	}

	// An object that follows the first touch on the plane z = 0.
	static void TouchTest(int n)
	{
		MainCamera(new Vector3(0, 0, -10));
		GameObject follower = Obj("TouchFollower");
		Look(follower, "touchFollower");
		Add<TouchInputTest>(follower);
	}

	// A GUIText under an anchor that GUICameraReverse moves against the camera, a tenth as far
	// (from (5, 5), the screen's centre once divided by its scale factors).
	static void ReverseTest(int n)
	{
		MainCamera(new Vector3(0, 0, -10));
		GameObject anchor = Obj("GUIAnchor", null, new Vector3(5, 5, 0));
		Add<GUICameraReverse>(anchor);
		Add<GUIText>(Obj("Text", anchor, Vector3.zero)).text = "text";
	}
}
