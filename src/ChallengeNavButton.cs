/*
 * A nav button that, when its behaviour fires, shifts the ChallengeController on control by
 * direction.
 */
using UnityEngine;

[AddComponentMenu("Menu/TrainingNav")]
public class ChallengeNavButton : NavButton {
	
	ChallengeController cc;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		cc = control.GetComponent<ChallengeController>();
	}
	
	protected override void ExecuteBehaviour()
	{
		cc.shiftSelectedLevel(direction);
	}
}
