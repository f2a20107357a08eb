/*
 * When triggered, shifts the TrainingController's selected level by this button's direction. The
 * controller is looked up on control at Start.
 */
using UnityEngine;

[AddComponentMenu("Menu/TrainingNav")]
public class TrainingNavButton : NavButton
{
    private TrainingController TC;

	public override void Start () 
    {
        base.Start();
        TC = control.GetComponent<TrainingController>();
	}
	
    protected override void ExecuteBehaviour()
    {
        TC.shiftSelectedLevel(direction);
    }
}
