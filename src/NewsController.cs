/*
 * Asks for confirmation before opening a web link. DeliverURL stores the link and shows this
 * object's children; ExecuteURL hides them and opens the link, while AbortURL, also fired by
 * Escape while shown, only hides them. While the prompt is up, the main back button is locked and
 * both news link buttons are deactivated.
 */
using UnityEngine;

public class NewsController : MonoBehaviour
{
	#region FIELDS
	private string webURL;
	public GameObject newsMain;
	public GameObject newsSideBar;
	public GameObject mainBackButton;

	private bool submenuActive;

	#endregion

	// Use this for initialization
	private void Start ()
	{
		SetChildrenActive (false);
	}

	private void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape) && submenuActive)
		{
			AbortURL ();
		}
	}

	#region PUBLIC
	public void DeliverURL (string url)
	{
		webURL = url;
		PlayClickSound ();
		SetChildrenActive (true);
	}

	public void ExecuteURL ()
	{
		SetChildrenActive (false);
		PlayClickSound ();
		Application.OpenURL (webURL);
	}

	public void AbortURL ()
	{
		PlayClickSound ();
		SetChildrenActive (false);
	}
	#endregion

	#region PRIVATE

	private void SetChildrenActive (bool sw)
	{
		foreach (Transform child in transform)
		{
			child.gameObject.active = sw;
		}
		// A locked back button fails MenuNavButton.OnScreenCheck, so Escape closes only the
		// prompt, not the submenu too.
		mainBackButton.GetComponent<MenuButton> ().locked = sw;
		submenuActive = sw;
		newsMain.GetComponent<WebLinkButton> ().SetActive (!sw);
		newsSideBar.GetComponent<WebLinkButton> ().SetActive (!sw);
	}

	public void PlayClickSound ()
	{
		audio.Play ();
	}
	#endregion
}
