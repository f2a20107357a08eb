/*
 * Shows a spell icon and a "name Acquired" box once CalledStart supplies the content, layout and
 * font; nothing is drawn before then.
 */
using UnityEngine;

public class PostStatUnlockScript : MonoBehaviour {
	
	public GUISkin guiSkin;
	
	public string acquiredString = "Acquired";
	
	protected GUIStyle displayStyle;
	
	protected Texture2D spellIcon;
	protected string spellName;
	
	protected bool isShowing;
	
	protected Rect iconRect;
	protected Rect textRect;
	
	public virtual void CalledStart(Texture2D icon, string name, Rect iconrect, Rect textrect, Font font){
		spellIcon = icon;
		spellName = name;
		iconRect = iconrect;
		textRect = textrect;
		isShowing = true;
		// Copies the skin's box style, so this instance's font doesn't change other users of the
		// skin.
		displayStyle = new GUIStyle(guiSkin.box);
		displayStyle.font = font;
	}
	
	protected virtual void OnGUI(){
		if(isShowing){
			GUI.Box(iconRect,spellIcon,displayStyle);
			GUI.Box(textRect,spellName+" "+acquiredString,displayStyle);
		}
	}
}
