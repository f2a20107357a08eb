/*
 * A menu button that presses itself in on click. It moves 0.5 units along z and back over two 0.1
 * s waits, then shifts the achievement list on control by direction. Update eases the button
 * toward targetPos each frame. canClickMe stays false during the cycle, so clicks in that time
 * start no new cycle.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Menu/Achievements Nav")]
public class AchievementsNavButton : MenuButton {
	
	public int direction = 1;
	public GameObject control;
	AchivementController AC;
	
	public float distThreshold = 0.1f;
	
	Vector3 targetPos;
	Vector3 startPos;
	
	// Use this for initialization
    public override void Start()
    {
        base.Start();
		targetPos = transform.position;
		startPos = transform.position;
		AC = control.GetComponent<AchivementController>();
    }

	public override void OnClick()
	{
		StartCoroutine(clickCycle());

    PlayButtonSound();
	}
	
	IEnumerator clickCycle()
	{
        if (canClickMe)
        {
            canClickMe = false;
            targetPos = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.5f);
            yield return new WaitForSeconds(0.1f);
            targetPos = startPos;
            yield return new WaitForSeconds(0.1f);
            canClickMe = true;
            // Runs only after the press motion ends, about 0.2 s after the click.
            AC.ShiftOffset(direction);
        }
	}
	
    protected override void Update()
    {
		float speed = 5.0f;
		
		if(Vector3.Distance(targetPos, transform.position) > distThreshold){
		Vector3 moveDir = targetPos - transform.position;
		// Moves a fixed share of the remaining gap each frame (5 × deltaTime), so the button slows
		// near the target until it is within distThreshold, then snaps onto it.
		transform.position += moveDir*speed*Time.deltaTime;
		}else{
			transform.position = targetPos;
		}
	}
}
