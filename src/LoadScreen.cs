using UnityEngine;

[AddComponentMenu ("Menu/LoadScreen")]
public class LoadScreen : MonoBehaviour {

	private GUIScalingScript guiss;
	// Use this for initialization
	void Start () {
		// Scales an 800x480 layout to screen height and centres it horizontally over the screen.
		guiss = new GUIScalingScript();
		
		Rect loadWindow = guiss.ScalingAspectRatioHeight(new Rect(0f,0f,1f,1f),new Rect(0f,0f,800f,480f));
		
		loadWindow.x = (Screen.width - loadWindow.width)/2;
		GetComponent<GUITexture>().pixelInset = loadWindow;
		GetComponent<GUITexture>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {


	}
}
