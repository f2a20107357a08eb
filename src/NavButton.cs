/*
 * Base for menu buttons that animate a press before acting. A click sinks the button by
 * buttonSinkDistance along z, lifts it back after buttonSinkDelay, then calls the subclass's
 * ExecuteBehaviour. Update eases the button toward targetPos every frame.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu ("Menu/Nav Button")]
public class NavButton : MenuButton
{
	public GameObject control;
	protected Vector3 targetPos;
	protected Vector3 startPos;

	public float buttonSinkSpeed;
	public float buttonSinkDelay;
	public float buttonSinkDistance;

	public int direction = 1;
	public float distThreshold = 0.1f;

	public override void Start ()
	{
		base.Start ();
		
		targetPos = transform.position;
		startPos = transform.position;
	}
	protected override void Update ()
	{
		if (Vector3.Distance (targetPos, transform.position) > distThreshold)
		{
			Vector3 simpleDirection = targetPos - transform.position;
			// Each frame covers a share of the remaining gap, for example speed 10 at 60 fps moves
			// a sixth of it, until within distThreshold, when the button snaps.
			transform.position += simpleDirection * buttonSinkSpeed * Time.deltaTime;
		} else
		{
			transform.position = targetPos;
		}
	}

	public override void OnClick ()
	{
		if (canClickMe && !locked)
		{
			StartCoroutine (ClickCycle ());
		}
	}

	private IEnumerator ClickCycle ()
	{
		// Clicks are refused for both delays, and ExecuteBehaviour runs only after clicking is
		// re-enabled.
		canClickMe = false;
		PlayButtonSound ();

		targetPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z + buttonSinkDistance);
		yield return new WaitForSeconds (buttonSinkDelay);


		targetPos = startPos;
		yield return new WaitForSeconds (buttonSinkDelay);

		canClickMe = true;

		ExecuteBehaviour ();

	}

	// overwrite this!
	protected virtual void ExecuteBehaviour ()
	{

	}

}
