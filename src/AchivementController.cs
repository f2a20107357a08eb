/*
 * Shows a window of listLength names from achievementName, starting at offset, in the text meshes
 * of achievementBoxes. ShiftOffset moves the window and redraws it.
 */
using UnityEngine;

[AddComponentMenu("Menu/Achievements Control")]
public class AchivementController : MonoBehaviour {
	
	public string[] achievementName;
	public GameObject[] achievementBoxes;
	public int offset;
	public int listLength = 5;
	
	// Use this for initialization
	void Start () {
		offset = 0;
		populateList();
	}
	
	void populateList() {
		for(int i = 0; i < listLength; i++){
		achievementBoxes[i].GetComponentInChildren<TextMesh>().text = achievementName[i + offset];
		}
	}
	
	public void ShiftOffset(int dir)
	{
		offset += dir;
		if(offset < 0){
			offset = 0;
		}
		// Caps offset so the window's last box shows the final name; e.g. 8 names and listLength 5
		// cap offset at 3.
		if(offset > achievementName.Length - listLength){
			offset = achievementName.Length - listLength;
		}
		populateList();
	}
	
}
