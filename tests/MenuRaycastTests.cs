/*
 * Builds a scene from a camera, a MenuInterface and three toggle buttons, then clicks and holds at
 * screen points to see whose label flips.
 */
using UnityEngine;
using Xunit;
using static Build;
using static RuleScene;

public class MenuRaycastTests
{
	/// <summary>
	/// A unit box collider with a ToggleDiffButton and a child label starting at "Easy"; a hit
	/// flips the label to "Hard".
	/// </summary>
	static TextMesh Button(string name, Vector3 at)
	{
		GameObject go = Obj(name, null, at, "MenuButtons");
		Box(go, Vector3.one);
		Add<ToggleDiffButton>(go);
		TextMesh label = Add<TextMesh>(Obj("Label", go));
		label.text = "Easy";
		return label;
	}

	[Fact]
	public void AClickAtAButtonsPointCallsTheNearestButtonsOnClickAndAHoldEndsAtItsRelease()
	{
		TextMesh front = null, behind = null, aside = null;
		MenuInterface menu = null;
		Load(() =>
		{
			GameObject cam = MainCamera(new Vector3(0, 0, -10));
			menu = Add<MenuInterface>(Obj("MenuInterface"));
			menu.mainCam = cam.GetComponent<Camera>();
			menu.pollPeriod = 0.2f;
			menu.initialPollTimeout = 0.5f;
			front = Button("Front", new Vector3(2, 1, 0));
			// Lies behind Front along the camera's view, 12 units away instead of 10, so only the
			// nearer button may react.
			behind = Button("Behind", new Vector3(2.4f, 1.2f, 2));
			aside = Button("Aside", new Vector3(-2, -1, 0));
		});
		Click(Host.Point("Front"));
		Assert.Equal("Hard", front.text);
		Assert.Equal("Easy", behind.text);
		Assert.Equal("Easy", aside.text);
		// A click that hits no button changes no label.
		Click(new Vector3(10, 10, 0));
		Assert.Equal("Hard", front.text);
		Assert.Equal("Easy", aside.text);
		// A press, released while gestures are off: no repeat once they are back on.
		Input.SetMouse(Host.Point("Front"), true);
		Run(Frame);
		menu.TurnOffGestures();
		Input.SetMouse(Host.Point("Front"), false);
		Run(Frame);
		menu.TurnOnGestures();
		// 0.6 s outlasts the 0.5 s initial timeout, so a hold still counted as down would have
		// flipped the label back to "Hard".
		Run(0.6f);
		Assert.Equal("Easy", front.text);
	}
}
