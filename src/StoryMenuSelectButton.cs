using UnityEngine;

// attach to Next/Back Buttons (parent: StoryMenuController)
[AddComponentMenu ("Menu/Story Menu Select Button")]
public class StoryMenuSelectButton : NavButton
{
	private StoryMenuController SMC;

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		SMC = control.GetComponent<StoryMenuController> ();
	}

	protected override void ExecuteBehaviour ()
	{
		// Moves the story selection by one level in the button's direction.
		SMC.shiftSelectedLevel (direction);
	}
}
