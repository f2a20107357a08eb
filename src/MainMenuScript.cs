using UnityEngine;
/*This script manages the main menu of the game. It has four buttons that has gui skins to
  determine the placement and adjustment with regard to the device's resolution. 
  This is one of the few scripts that does not use PlayerPrefSets to set values. 
  Since the values used by this script are very basic and commonly used by the other scripts via PlayerPrefSets, 
  keeping this script independent is better. */
public class MainMenuScript : MonoBehaviour {
	/*
 	* Variables
	*/	
	
	private Rect Level1Button;
	private Rect Level2Button;
	private Rect TrainingButton;
	private Rect QuitButton;
	
	public GUISkin guiskin;

	// Use this for initialization
	void Start () {
		// Rects are fractions of the screen fixed at Start and are not recomputed if the
		// resolution changes. All buttons sit at 67% of the width, 26.4% wide and 15.2% tall. On
		// 1024x768 the first is at (686, 98), 270x117.
		Level1Button = new Rect(Screen.width*0.67f,Screen.height*0.128f,Screen.width*0.264f,Screen.height*0.152f);
		Level2Button = new Rect(Screen.width*0.67f,Screen.height*0.3133f,Screen.width*0.264f,Screen.height*0.152f);
		TrainingButton = new Rect(Screen.width*0.67f,Screen.height*0.505f,Screen.width*0.264f,Screen.height*0.152f);
		QuitButton = new Rect(Screen.width*0.67f,Screen.height*0.707f,Screen.width*0.264f,Screen.height*0.152f);
		audio.Play();
	}
	
	/*
 	* GUI
	*/
	
	void OnGUI(){
		GUI.skin = guiskin;
		// Labels are empty because the skin draws the buttons. The numbers are scene indices in
		// build order.
		if(GUI.Button(Level1Button, string.Empty)){
			Application.LoadLevel(1);
		}
		if(GUI.Button(Level2Button, string.Empty)){
			Application.LoadLevel(2);
		}
		if(GUI.Button(TrainingButton, string.Empty)){
			Application.LoadLevel(3);
		}
		if(GUI.Button(QuitButton, string.Empty)){
			Application.Quit();
		}
	}
}
