/*
 * Starts a scene load from a menu. An accepted click plays the click sound, fades the music and
 * runs LoadCycle. LoadCycle sinks and returns the button, hides the level description, shows the
 * LoadScreen object and loads levelIndex after loadDelay. NavScrollController sets the target
 * through SetLevelIndex.
 */
using UnityEngine;
using System.Collections;

// attachable to buttons objects under submenus (parent: MenuInterface)
[AddComponentMenu ("Menu/Scene Load Button")]
public class SceneLoadButton : MenuButton
{
	public int levelIndex;

	private GameObject loadscreen;
	/// <summary>
	/// Stays true after the first accepted click, so later clicks are ignored until the scene
	/// changes.
	/// </summary>
	private bool isloading;

	#region FIELDS
	public float loadDelay = 1.0f;

	public float distThreshold = 0.1f;

	private Vector3 targetPos;
	private Vector3 startPos;

	public GameObject padLock;
	public GameObject buttonText;

	public GameObject levelDescText;

	#endregion


	#region CORE LOOP
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		isloading = false;

		// Found by name once at Start, so an object named LoadScreen must be active then.
		loadscreen = GameObject.Find ("LoadScreen");

		targetPos = transform.position;
		startPos = transform.position;
	}
	#endregion

	#region PUBLIC METHODS
	public override void OnClick ()
	{
		if (canClickMe && !locked && !isloading)
		{

			isloading = true;
			PlayButtonSound ();

			GameObject.FindGameObjectWithTag ("Music").GetComponent<AudioManagerMenu> ().FadeAudioOut ();

			StartCoroutine (LoadCycle ());

		}
	}

	private IEnumerator LoadCycle ()
	{
		canClickMe = false;

		// Sinks one unit along z for 0.15 s, then returns for 0.15 s before the load screen
		// appears.
		targetPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 1);
		yield return new WaitForSeconds (0.15f);

		targetPos = startPos;
		yield return new WaitForSeconds (0.15f);

		canClickMe = true;

	

		if (levelDescText != null)
			levelDescText.GetComponent<GUITextDisplayScript> ().SetActive (false);


		loadscreen.GetComponent<LoadScreen> ().enabled = true;
		loadscreen.GetComponent<GUITexture> ().enabled = true;

		yield return new WaitForSeconds (loadDelay);
		Application.LoadLevel (levelIndex);

		yield break;

	}
	protected override void Update ()
	{
		// Uses a fixed speed of 3; the easing otherwise matches NavButton.Update.
		float moveSpeed = 3f;

		if (Vector3.Distance (targetPos, transform.position) > distThreshold)
		{
			Vector3 simpleDirection = targetPos - transform.position;
			transform.position += simpleDirection * moveSpeed * Time.deltaTime;
		} else
		{
			transform.position = targetPos;
		}
	}

	public void SetLevelIndex (int idx)
	{
		// Index 0 is treated as having no level to load; the button locks and levelIndex keeps its
		// previous value.
		if (idx == 0)
		{
			SetLock (true);
		} else
		{
			SetLock (false);
			levelIndex = idx;
		}
	}

	public override void SetLock (bool sw)
	{
		int matIndex = 1;
		if (sw)
			matIndex = 0;

		if (padLock != null)
			padLock.SetActiveRecursively (sw);

		// Only the text changes material, index 0 when locked and 1 when unlocked, unlike
		// MenuButton.SetLock, which changes the button's own renderer.
		buttonText.renderer.material = buttonMaterials [matIndex];
		


		locked = sw;
	}
	#endregion

	#region PRIVATE METHODS

	#endregion
}
