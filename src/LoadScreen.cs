using UnityEngine;

[AddComponentMenu ("Menu/LoadScreen")]
public class LoadScreen : MonoBehaviour {

	private GUIScalingScript goose;
	// Use this for initialization
	void Start () {
		// Scales an 800x480 layout to screen height and centres it horizontally over the screen.
		goose = new GUIScalingScript();
		
		Rect gooseWindow = goose.ScalingAspectRatioHeight(new Rect(0f,0f,1f,1f),new Rect(0f,0f,800f,480f));
		
		gooseWindow.x = (Screen.width - gooseWindow.width)/2;
		GetComponent<GUITexture>().pixelInset = gooseWindow;
		GetComponent<GUITexture>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {


	}
}
