/*
 * Shows an ability icon that follows the mouse while a spell is being dragged. The icon's texture
 * object is created once in Awake. GiveIcon sets the texture and starts following the cursor, and
 * RemoveIcon clears it.
 */
using UnityEngine;

public class SpellIconDragScript : MonoBehaviour {
	
	private GameObject spellIconGT;
	private bool showIcon;
	
	private float iconOffsetX = 50;
	private float iconOffsetY = 50;
	private float iconSizeX = 100;
	private float iconSizeY = 100;
	
	void Awake () {
		GUIInsertGUITexture Tempgigt = new GUIInsertGUITexture();
		GUIScalingScript tempgsc = new GUIScalingScript();
		Rect tempScaledRect = tempgsc.ScalingAspectRatioHeight(new Rect(0,0,0.15f,0.15f),new Rect(0,0,iconSizeX,iconSizeY));
		spellIconGT = Tempgigt.InsertGUITexture("SpellMouseIconGUI", this.transform, tempScaledRect, null,2f);
		iconSizeX = tempScaledRect.width;
		iconSizeY = tempScaledRect.height;
		// Offsets of half the scaled size keep the icon centred on the cursor.
		iconOffsetX = iconSizeX/2;
		iconOffsetY = iconSizeY/2;
	}
	
	// Update is called once per frame
	void Update () {
		if(showIcon)
		{
			//move the position to the mouse position
			spellIconGT.guiTexture.pixelInset = new Rect(Input.mousePosition.x - iconOffsetX, Input.mousePosition.y - iconOffsetY, iconSizeX, iconSizeY);
		}
	}
	
	public void GiveIcon(Texture2D icon)
	{
		showIcon = true;
		spellIconGT.guiTexture.pixelInset = new Rect(Input.mousePosition.x - iconOffsetX, Input.mousePosition.y - iconOffsetY, iconSizeX, iconSizeY);
		spellIconGT.guiTexture.texture = icon;
	}
	
	public void RemoveIcon()
	{
		showIcon = false;
		// Clearing the texture hides the icon, and it stays where it was last placed.
		spellIconGT.guiTexture.texture = null;
	}
}
