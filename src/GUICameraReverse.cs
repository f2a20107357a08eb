using UnityEngine;

/// <summary>
/// Moves this GUI anchor opposite to the camera, scaled down, giving a parallax offset.
/// </summary>
public class GUICameraReverse : MonoBehaviour {

	public GameObject useCamera;
	public float xScaleFactor = 10;
	public float yScaleFactor = 10;
	public Vector2 startPos;
	
	string testText = "RAPE\nRAPE";
	
	
	GUIText GT;
	
	// Use this for initialization
	void Start () {
		GT = GetComponentInChildren<GUIText>();
		// The test text only fills a child that has no text of its own.
		if(string.IsNullOrEmpty(GT.text)){
			GT.text = testText;
		}
		
		// Converts the placed position into reduced units once; startPos is the rest point for all
		// later offsets.
		transform.position = new Vector3(transform.position.x /xScaleFactor, transform.position.y/yScaleFactor,0);
		startPos = new Vector2(transform.position.x, transform.position.y);
		
		print("ASDASDASDASDASD");
		print(Screen.width);
		
		if(useCamera == null){
			useCamera = Camera.mainCamera.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		///To make this work all of your GUI Text needs to be parented by one object and attached to that object
		///gets the root position from the parent then moves in distancexOwnPos - distancexParentpos / ScaleFactor
		transform.position = new Vector3( startPos.x - (useCamera.transform.position.x / xScaleFactor), startPos.y - (useCamera.transform.position.y / yScaleFactor) ,0 );
	}
}
