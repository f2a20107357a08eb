/*
 * On click, hands webURL to the NewsController on newsController, and SetActive enables or
 * disables this button's collider.
 */
using UnityEngine;

public class WebLinkButton : MenuButton
{
    public string webURL;
    public GameObject newsController;

    public override void OnClick()
    {
        newsController.GetComponent<NewsController>().DeliverURL(webURL);
    }

    public void SetActive(bool sw)
    {
        collider.enabled = sw;
    }
   
}
