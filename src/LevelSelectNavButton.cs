using UnityEngine;

// attach to Next/Back Buttons (parent: LevelSelectController)
[AddComponentMenu ("Menu/Level Select Nav")]
public class LevelSelectNavButton : NavButton
{
	private LevelSelectController LSC;

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		LSC = control.GetComponent<LevelSelectController> ();
	}

	protected override void ExecuteBehaviour ()
	{
		// direction is +1 or -1 set on the button and moves the window by one level.
		LSC.ShiftOffset (direction);
	}
}
