/*
 * While active, draws a GUI box of text at this object's screen position. SetAttributes has to run
 * first to supply the style, font and box size.
 */
using UnityEngine;

public class GUITextDisplayScript : MonoBehaviour {

	public GUISkin guiSkin;
	GUIStyle guiStyle;
	Rect displayRect;
	string displayText;

	bool isActive;

	void Start(){
		SetActive(true);
	}
	
	
	public void SetAttributes(Rect displayrect, Font font){
		displayRect = displayrect;
		// guiStyle refers to the skin's own box style, so setting the font also changes that skin
		// style.
		guiStyle = guiSkin.box;
		guiStyle.font = font;
	}
	
	void OnGUI(){
		if(isActive){
			Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
			// GUI y runs down from the top while screen y runs up, hence Screen.height minus y.
			displayRect = new Rect(screenPos.x,Screen.height - screenPos.y,displayRect.width,displayRect.height);
			GUI.Box(displayRect,displayText,guiStyle);
		}
	}	
	
	public void SetText(string text){
		displayText = text;
	}
	
	public void SetActive(bool sw){
		isActive = sw;
	}
}
