/*
 * Draws only the name text, without an icon or suffix.
 */
using UnityEngine;

public class PostStatUnlockChallengeScript : PostStatUnlockScript {
	
	protected override void OnGUI(){
		if(isShowing){
			GUI.Box(textRect,spellName,displayStyle);
		}
	}
	
}
