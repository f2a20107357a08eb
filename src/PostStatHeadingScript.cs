/*
 * Draws a column of four label boxes to the left of the per-ability stat columns until
 * HideHeadings is called.
 */
using UnityEngine;

public class PostStatHeadingScript : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	GUIStyle displayStyle;
	Rect displayRect;
	Rect castRect;
	Rect miscastRect;
	Rect accuracyRect;
	Rect timeRect;
	
	public string lineInfo1 = "Total Casts:";
	public string lineInfo2 = "Total Miscasts:";
	public string lineInfo3 = "Avg. Accuracy:";
	public string lineInfo4 = "Avg. Cast Time:";
	
	bool showHeadings;
	
	// Use this for initialization
	void Start () {
		showHeadings = true;
		
		// The rows start at 0.25 × screen height + 0.11 × screen width, close to where viewer rows
		// begin (0.245H + 0.11W), and step down by 15% of displayRect height with a 1% gap. On
		// 800×600 this puts them at 241, 286, 331 and 376, each 45 tall.
		displayRect = new Rect(Screen.width*0.01f,Screen.height*0.22f,Screen.width*0.25f,Screen.height*0.5f);
		float tempy = Screen.height*0.25f+Screen.width*0.11f;
		castRect = new Rect(displayRect.x,tempy+displayRect.height*0.01f,displayRect.width,displayRect.height*0.15f);
		tempy += displayRect.height*0.15f;
		miscastRect = new Rect(displayRect.x,tempy+displayRect.height*0.01f,displayRect.width,displayRect.height*0.15f);
		tempy += displayRect.height*0.15f;
		accuracyRect = new Rect(displayRect.x,tempy+displayRect.height*0.01f,displayRect.width,displayRect.height*0.15f);
		tempy += displayRect.height*0.15f;
		timeRect = new Rect(displayRect.x,tempy+displayRect.height*0.01f,displayRect.width,displayRect.height*0.15f);
		
		displayStyle = guiSkin.box;
		// The font is 55% of the row height.
		displayStyle.font = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GUIFontManager>().GetFontSize(timeRect.height*0.55f);
	}
	
	void OnGUI(){
		if(showHeadings){
		GUI.Box(castRect,lineInfo1,displayStyle);
		GUI.Box(miscastRect,lineInfo2,displayStyle);
		GUI.Box(accuracyRect,lineInfo3,displayStyle);
		GUI.Box(timeRect,lineInfo4,displayStyle);
		}
	}
	
	public void HideHeadings(){
		// Hides the headings but doesn't destroy them.
		showHeadings = false;
	}
}
