/*
 * Forwards a click to the news controller's ExecuteURL.
 */
using UnityEngine;

public class NewsConfirmButton : MenuButton
{
	public GameObject newsController;

	public override void OnClick ()
	{
		newsController.GetComponent<NewsController> ().ExecuteURL ();
	}
}
