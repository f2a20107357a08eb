/*
 * Routes taps on the main menu to buttons. Awake gathers every MenuButton on objects tagged
 * MenuButtons. While gestures are on, a press casts a ray from the camera and clicks the
 * MenuButton it hits. Holding the press repeats the raycast until release. Escape clicks each
 * collected button whose OnScreenCheck reports it on screen. Other scripts switch input with
 * TurnOnGestures and TurnOffGestures, and ActivateInstructionMenu fades out before loading the
 * instruction scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// attachable to main menu object (singleton!)
[AddComponentMenu ("Menu/Menu Interface")]
public class MenuInterface : MonoBehaviour
{
	/// <summary>
	/// Filled once in Awake, so buttons created or tagged later are not part of the Escape
	/// handling.
	/// </summary>
	private List<MenuButton> menuButtonScripts = new List<MenuButton> ();

	#region FIELDS
	public Camera mainCam;

	public float pollPeriod;
	public float initialPollTimeout;
	private float pollCounter;

	public GameObject instructionWayPoint;
	public GameObject instructionGameObj;

	private bool isActive;
	private bool clickIntention;

	public int instructionSceneIndex;

	#endregion
	private bool allowPolling = true;


	void Awake ()
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ("MenuButtons");

		foreach (GameObject but in buttons)
		{
			MenuButton mbs = but.GetComponent<MenuButton> ();
			if (mbs != null)
			{
				menuButtonScripts.Add (mbs);
			}
		}
	}

	// Use this for initialization
	private void Start ()
	{
		ClearIntention ();
		EnableAllButtons ();
	}

	public void EnableAllButtons ()
	{
		TurnOnGestures ();
		foreach (MenuButton mbs in menuButtonScripts)
		{
			mbs.EnableButton (true);
		}
		SetAllowPolling (true);
	}

	#region CORE LOOP
	
	// Update is called once per frame
	private void Update ()
	{

		if (isActive)
		{
			if (Input.GetMouseButtonDown (0))
			{
				CastRay ();
				clickIntention = true;
			}
			if (clickIntention && allowPolling)
			{
				pollCounter -= Time.deltaTime;

				// With initialPollTimeout 0.5 and pollPeriod 0.2, a held press clicks at once,
				// again after about 0.5 s, then about every 0.2 s.
				if (pollCounter < 0)
				{
					CastRay ();
					ResetPolling ();
				}
			}
			if (Input.GetMouseButtonUp (0))
			{
				// Release resets the counter to initialPollTimeout, so the next hold waits the
				// longer first delay again.
				ClearIntention ();
			}

			if (Input.GetKeyDown (KeyCode.Escape))
			{
				MoveBack ();
			}
		}
	}
	#endregion
	#region PUBLIC METHODS

	public void ActivateInstructionMenu (bool firstrun)
	{
		// Runs as a coroutine so the 0.8 s fade can play before the scene is replaced.
		StartCoroutine (MoveToInstructions (firstrun));	
	}

	private IEnumerator MoveToInstructions (bool firstrun)
	{
		Camera.main.GetComponent<CameraFade> ().FadeOut (0.8f);

		
		
		yield return new WaitForSeconds (0.8f);
		Application.LoadLevel (instructionSceneIndex);
	}

	public void TurnOnGestures ()
	{
		// A release while gestures were off went unseen: end that hold now.
		if (!Input.GetMouseButton (0))
			ClearIntention ();
		isActive = true;
		SetAllowPolling (true);
	}

	public void TurnOffGestures ()
	{
		isActive = false;
		SetAllowPolling (false);
	}

	#endregion

	#region PRIVATE METHODS
	private void MoveBack ()
	{
		// Viewport space runs 0..1 on both axes, so these bounds cover the visible screen.
		Rect bounds = new Rect (0, 0, 1, 1);
		foreach (MenuButton mbs in menuButtonScripts)
		{
			if (mbs.OnScreenCheck (bounds))
			{
				mbs.OnClick ();
			}
		}
	}

	private void CastRay ()
	{
		RaycastHit hit;
		Ray ray = mainCam.ScreenPointToRay (Input.mousePosition);
		// Only the first collider hit is considered, and it is ignored unless it carries a
		// MenuButton.
		if (Physics.Raycast (ray, out hit))
		{
			MenuButton mb = hit.collider.gameObject.GetComponent<MenuButton> ();
			if (mb != null)
			{
				mb.OnClick ();
			}
		}
		Debug.DrawRay (ray.origin, ray.direction * 100, Color.green);
	}

	public void ClearIntention ()
	{
		clickIntention = false;
		pollCounter = initialPollTimeout;
	}

	private void ResetPolling ()
	{
		pollCounter = pollPeriod;
	}

	public void SetAllowPolling (bool sw)
	{
		allowPolling = sw;
	}
	#endregion

}
