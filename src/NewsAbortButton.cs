/*
 * Forwards a click to the news controller's AbortURL.
 */
using UnityEngine;

public class NewsAbortButton : MenuButton
{
	public GameObject newsController;

	public override void OnClick ()
	{
		newsController.GetComponent<NewsController> ().AbortURL ();
	}
}
