/*
 * Draws one column of post-battle statistics for an ability: its icon above four formatted values.
 * SetValues supplies the numbers and lays out the column by offsetnumber, Start turns display on,
 * and HideStats turns it off.
 */
using UnityEngine;

public class PostStatViewerScript : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	GUIStyle displayStyle;
	Texture2D itemTexture;
	
	string lineInfo1;
	string lineInfo2;
	string lineInfo3;
	string lineInfo4;
	
	Rect displayRect;
	Rect textureRect;
	Rect castRect;
	Rect miscastRect;
	Rect accuracyRect;
	Rect timeRect;
	
	bool showStats;
	
	// Use this for initialization
	void Start () {
		showStats = true;
	}
	
	public void SetValues(Texture2D itemtexture,int casttotal,int miscasttotal,float accuracyavg,float casttimeavg, int offsetnumber){
		itemTexture = itemtexture;
		
		// Counts are padded to three digits (7 becomes "007"), accuracy shows as "092.5 %" for
		// 92.46, and cast time shows as "1.23 s" for 1.234.
		lineInfo1 = string.Format("{0:000}",casttotal);
		lineInfo2 = string.Format("{0:000}",miscasttotal);
		lineInfo3 = string.Format("{0:000.0} %",accuracyavg);
		lineInfo4 = string.Format("{0:0.00} s",casttimeavg);
		
		// Columns are 20% of screen width, so offset 1 begins at 0.2W, offset 2 at 0.4W, and so
		// on.
		displayRect = new Rect(Screen.width*0.2f*offsetnumber,Screen.height*0.22f,Screen.width*0.2f,Screen.height*0.5f);
		// The icon is square, with its side 55% of the column width, inset 15% horizontally and 5%
		// of the column height down.
		textureRect = new Rect(displayRect.x+displayRect.width*0.15f,displayRect.y+displayRect.height*0.05f,displayRect.width*0.55f,displayRect.width*0.55f);
		// The rows stack below the icon, each 15% of the column height with a 1% gap; the time row
		// is inset 10% of the width where the others use 1%.
		float tempy = textureRect.y+textureRect.height;
		castRect = new Rect(displayRect.x+displayRect.width*0.01f,tempy+displayRect.height*0.01f,displayRect.width*0.9f,displayRect.height*0.15f);
		tempy += castRect.height;
		miscastRect = new Rect(displayRect.x+displayRect.width*0.01f,tempy+displayRect.height*0.01f,displayRect.width*0.9f,displayRect.height*0.15f);
		tempy += miscastRect.height;
		accuracyRect = new Rect(displayRect.x+displayRect.width*0.01f,tempy+displayRect.height*0.01f,displayRect.width*0.9f,displayRect.height*0.15f);
		tempy += accuracyRect.height;
		timeRect = new Rect(displayRect.x+displayRect.width*0.1f,tempy+displayRect.height*0.01f,displayRect.width*0.9f,displayRect.height*0.15f);
		
		displayStyle = guiSkin.box;
		// The font is 70% of the row height.
		displayStyle.font = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GUIFontManager>().GetFontSize(timeRect.height*0.7f);
	}
	
	void OnGUI(){
		if(showStats){
		GUI.Box(textureRect,itemTexture,displayStyle);
		GUI.Box(castRect,lineInfo1,displayStyle);
		GUI.Box(miscastRect,lineInfo2,displayStyle);
		GUI.Box(accuracyRect,lineInfo3,displayStyle);
		GUI.Box(timeRect,lineInfo4,displayStyle);
		}
	}
	
	public void HideStats(){
		showStats = false;
	}
}
