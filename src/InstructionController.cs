/*
 * Runs a paged instruction screen where horizontal mouse drags move the camera one page at a time.
 * Each page change switches off the demo modules of the page being left and switches on those of
 * the page being entered. Update records where a press starts and interprets the drag on release,
 * but only while the camera mover is not moving and only if SetOutOfBounds has not set the flag
 * since that press. OnGUI draws a close button in the top-right corner. On a first run the button
 * appears only on lastPage; otherwise it appears on every page. Pressing it fades out picture and
 * music, destroys the submenu's children and loads the menu scene.
 */
using UnityEngine;
using System.Collections;

public class InstructionController : MonoBehaviour
{

	#region VARIABLES

	public GUISkin guiskin;
	public GameObject boomBox;
	public float pixelThreshold;
	public int lastPage;

	// Private
	private int currentPage;
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so both a stored 0 and an absent key count
	/// as the first run.
	/// </summary>
	private string firstEverRunKey = "FirstEverRun";
	private float mouseDownX;
	private float mouseUpX;
	private bool firstEverRun;
	public Texture2D mainMenuTexture;
	private Rect closeButtonRect;
	private bool outOfBounds;
	private CameraMenuMoverInstructions cmmi;

	public int menuSceneIndex;

	public GameObject fauxPlayerController;
	private PlayerControllerInstruction pci;

	public GameObject fauxAbility;
	private TargetHandlerInstruction thi;

	public GameObject projectileContainerObj;
	private ProjectileContainerHandler pch;

	public GameObject spawnerHandler1;
	private SpellSpawnerSimultaneous ssh1;
	public GameObject spawnerHandler2;
	private SpellSpawnerOffset ssh2;

	public GameObject spawnerHandler3;
	private SpellSpawnerOffset ssh3;
	public GameObject spawnerHandler4;
	private SpellSpawnerSimultaneous ssh4;


	public GameObject submenuObject;
	#endregion

	#region CORE LOOP
	// Use this for initialization
	void Start ()
	{
		currentPage = 0;

		cmmi = Camera.main.GetComponent<CameraMenuMoverInstructions> ();

		mouseDownX = 0f;
		mouseUpX = 0f;

		if (PlayerPrefs.GetInt (firstEverRunKey) == 0)
		{
			firstEverRun = true;
		}

		// The button is 30% of the screen wide and 18% high; on 800x480 that gives 240x86.4, and
		// the next line puts it at x = 560, flush with the right edge.
		closeButtonRect = new Rect (0f, 0f, Screen.width * 0.3f, Screen.height * 0.18f);
		closeButtonRect.x = Screen.width - closeButtonRect.width;

		outOfBounds = false;

		pci = fauxPlayerController.GetComponent<PlayerControllerInstruction> ();
		thi = fauxAbility.GetComponent<TargetHandlerInstruction> ();
		pch = projectileContainerObj.GetComponent<ProjectileContainerHandler> ();

		ssh1 = spawnerHandler1.GetComponent<SpellSpawnerSimultaneous> ();
		ssh2 = spawnerHandler2.GetComponent<SpellSpawnerOffset> ();
		ssh3 = spawnerHandler3.GetComponent<SpellSpawnerOffset> ();
		ssh4 = spawnerHandler4.GetComponent<SpellSpawnerSimultaneous> ();

	}

	// Update is called once per frame
	void Update ()
	{
		if (!cmmi.isMoving)
		{
			if (Input.GetMouseButtonDown (0))
			{
				mouseDownX = Input.mousePosition.x;
				// A new press clears the flag, so a drag marked out of bounds during an earlier
				// press does not block this one.
				SetOutOfBounds (false);
			}
			if (Input.GetMouseButtonUp (0) && !outOfBounds)
			{
				mouseUpX = Input.mousePosition.x;

				InterpretGesture ();
			}
		}

	}

	void OnGUI ()
	{
		GUI.skin = guiskin;

		if (!cmmi.isMoving)
		{

			if (firstEverRun)
			{
				if (currentPage == lastPage)
					if (GUI.Button (closeButtonRect, mainMenuTexture))
					{
						FinishInstructions ();
					}
			} else
			{
				if (GUI.Button (closeButtonRect, mainMenuTexture))
				{
					FinishInstructions ();
				}
			}
		}
	}
	#endregion
	#region PUBLIC METHODS

	public void SetOutOfBounds (bool sw)
	{
		outOfBounds = sw;
	}

	#endregion

	#region PRIVATE METHODS

	private void InterpretGesture ()
	{
		// With pixelThreshold 50, a press at x 300 released at 400 gives +100 and goes back a
		// page. Released at 200 it gives -100 and goes forward a page. Anything from -50 to 50 is
		// ignored.
		float mouseDelta = mouseUpX - mouseDownX;

		if (mouseDelta > pixelThreshold)
		{
			// LeavePage must run before the scroll so it acts on the page still shown. At page 0
			// or lastPage the scroll does nothing, so that page's modules are switched off and
			// then on again.
			LeavePage ();
			ScrollLeft ();
			EnterPage ();
		} else if (mouseDelta < -pixelThreshold)
		{
			LeavePage ();
			ScrollRight ();
			EnterPage ();
		}

	}
	// Starts up instructional modules as they show up on the screen
	private void EnterPage ()
	{
		// Only pages 4, 5 and 6 hold live demos; every other page has nothing to start.
		switch (currentPage)
		{
			case 4:
				thi.SetActive (true);
				pci.SetActive (true);
				break;
			case 5:
				ssh1.SetActive (true);
				ssh2.SetActive (true);
				break;
			case 6:
				ssh3.SetActive (true);
				ssh4.SetActive (true);
				break;
			default:
				break;
		}
	}
	// Shuts down instructional modules as they disappear from the screen
	private void LeavePage ()
	{
		// Pages 5 and 6 also clear the projectile container when left, after stopping their
		// spawners.
		switch (currentPage)
		{
			case 4:
				thi.SetActive (false);
				pci.SetActive (false);
				break;
			case 5:
				ssh1.SetActive (false);
				ssh2.SetActive (false);
				pch.ClearProjectiles (false, false);
				break;
			case 6:
				ssh3.SetActive (false);
				ssh4.SetActive (false);
				pch.ClearProjectiles (false, false);
				break;
			default:
				break;
		}
	}

	private void ScrollLeft ()
	{
		// Both scroll guards keep currentPage within 0..lastPage, and the camera slides only when
		// the index changes, so the camera and the page index stay in step.
		if (currentPage > 0)
		{
			cmmi.SlideCamera (-1);
			currentPage--;
		}
	}

	private void ScrollRight ()
	{
		if (currentPage < lastPage)
		{
			cmmi.SlideCamera (1);
			currentPage++;
		}
	}

	private void FinishInstructions ()
	{
		StartCoroutine (WrapUp ());
	}

	private IEnumerator WrapUp ()
	{
		// Both fades start together; the 1.2 s wait outlasts the 1 s passed to FadeOut before the
		// submenu's children are destroyed.
		Camera.main.GetComponent<CameraFade> ().FadeOut (1f);
		boomBox.GetComponent<AudioManagerMenu> ().FadeAudioOut ();

		yield return new WaitForSeconds (1.2f);

		foreach (Transform child in submenuObject.transform)
		{
			Destroy (child.gameObject);
		}

		yield return new WaitForSeconds (0.4f);
		// Loads by build index, after a further 0.4 s pause following the destruction.
		Application.LoadLevel (menuSceneIndex);
		yield break;

	}
	#endregion
}
