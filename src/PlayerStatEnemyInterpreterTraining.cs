/*
 * Shows the player's latest cast accuracy and cast time, and optionally the level objective and an
 * update message, as boxes inside a backdrop rectangle. base.Start pauses it, so nothing is drawn
 * until isPaused is cleared, which PlayerStatReportBattle.CalledStart does. AssignDisplayRect must
 * run before drawing to compute the box positions and font.
 */
using UnityEngine;

public class PlayerStatEnemyInterpreterTraining : PlayerStatEnemyInterpreter {
	
	public GUISkin guiSkin;
	
	Rect backdropRect;
	
	Rect castAccuracyRect;
	Rect castTimeRect;
	Rect updateTextRect;
	
	GUIStyle displayStyle;
	
	public string levelObjective;
	string updateText;
	
	Rect levelObjectiveRect;
	
	bool hasObjectiveText;
	bool hasUpdateText;
	
	public override void Start () {
		base.Start();
		displayStyle = guiSkin.box;
		
		// The objective box is enabled only if the string is non-null when Start runs.
		if(levelObjective != null){
			hasObjectiveText = true;
		}
	}
	
	void OnGUI(){
		if(!isPaused){
			// "{0:00}" rounds and pads, so an accuracy of 7.6 shows as "08 %".
			GUI.Box(castAccuracyRect, "Casting Accuracy: "+string.Format("{0:00} %",spellAccuracy), displayStyle);
			GUI.Box(castTimeRect, "Cast Time: "+string.Format("{0:0.00} seconds",spellCastTime), displayStyle);
			
			if(hasObjectiveText){
				GUI.Box(levelObjectiveRect, levelObjective, displayStyle);
			}
			if(hasUpdateText){
				GUI.Box(updateTextRect, updateText, displayStyle);
			}
		}
	}
	
	public void AssignDisplayRect (Rect backdroprect){
		backdropRect = backdroprect;
		
		// Each box is inset by 5% of the backdrop width and is 90% wide, with y measured up from
		// the screen bottom. For example, on a 600-high screen with a backdrop 300 high and y 0,
		// the boxes sit at 349.8, 390, 430.2 and 530.7.
		castAccuracyRect = new Rect(
			backdropRect.width*0.05f+backdropRect.x,
			Screen.height-backdropRect.height*0.834f+backdropRect.y,
			backdropRect.width*0.9f,
			backdropRect.height*0.1675f);
			
		castTimeRect = new Rect(
			backdropRect.width*0.05f+backdropRect.x,
			Screen.height-backdropRect.height*0.7f+backdropRect.y,
			backdropRect.width*0.9f,
			backdropRect.height*0.1675f);
		
		levelObjectiveRect = new Rect(
			backdropRect.width*0.05f+backdropRect.x,
			Screen.height-backdropRect.height*0.566f+backdropRect.y,
			backdropRect.width*0.9f,
			backdropRect.height*0.335f);
			
		updateTextRect = new Rect(
			backdropRect.width*0.05f+backdropRect.x,
			Screen.height-backdropRect.height*0.231f+backdropRect.y,
			backdropRect.width*0.9f,
			backdropRect.height*0.1675f);
			
			// The font is sized to 60% of the accuracy box height.
			displayStyle.font = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GUIFontManager>().GetFontSize(castAccuracyRect.height*0.6f);
	}
	
	public void UpdateText (string text){
		// Once set, the update box stays shown.
		hasUpdateText = true;
		updateText = text;
	}
}
