using UnityEngine;
using System.Collections;


//
//This script is attached to a game object in the scene that manages events in a story chapter
//It is temporary though to demonstrate how the system behaves
//
public class TestStoryChapter : MonoBehaviour {
	//class containing chapter specific data and functionality
	private StoryChapter sc;
	//String variables used to hold text components
	private string btnSTring;
	private string speech;
	//prevents play continuing through chapter to save errors
	private bool chapterDone;

	//Speech bubble dimensions manually for convenience
	private Rect speechBubblePos = new Rect(0,100,400,50);
	
	/// <summary>
	/// Loads a fixed chapter file and reports its actor count; the button text shows whether
	/// loading worked.
	/// </summary>
	void Start () {
		sc = new StoryChapter ();
		//Attempting to retrieve data from XML file and load it into the Story Chapter class.
		if (sc.Load ("Chapter01pre") ) {
			Debug.Log ("get actor numbser" + sc.NumberOfActors ());
			btnSTring = "nextStory Dialogue";
		} else {
			btnSTring = "Failed Load Story";
		}
	
	}
	

	void Update () {
	
	}
	//OnGUI control
	void OnGUI () {
		//Check that we're not at the end
		if (!chapterDone)
		{
			// Each press fetches one line; Aki's speech goes at x 0 and everyone else's at x 500.
			if (GUI.Button (new Rect (0, 0, 200, 50), btnSTring)) {
			
			//retrieve next dialogue that has been loaded from XML file
				ArrayList dialogue = sc.GetNextDialogue ();
			//check that data is coming back i.e not empty
				if (dialogue != null && dialogue.Count == 2) {
				//check that the speaker is aki
					if ((string)dialogue [0] == "Aki") {
						speechBubblePos.x = 0;
					} else {
						speechBubblePos.x = 500;
					}
				//assign his speech to a variable to be displayed in a GUI.Label
					speech = dialogue [0] + ":" + dialogue [1];
				} else {
				//there's no data coming in therefore we're at the end
					speech = null;
					// Once the data runs out the button is hidden for good, so no further reads
					// are made past the end.
					chapterDone = true;
				}
			}	
		}
		// Drawn outside the chapterDone check so the last line stays on screen until cleared.
		if (speech != null) {
			GUI.Label(speechBubblePos,speech);
		}
	}
}
