/*
 * Draws the book's info panel, made up of a picture box, a title and a text box placed relative to
 * the backdrop. The panel shows whatever the last DisplayStuff call stored. Entries, loadout slots
 * and page changes call DisplayStuff, and passing nulls blanks the panel.
 */
using UnityEngine;

public class MoreInfoManager : MonoBehaviour {
	
	public GUISkin displayGUISkin;
	private GUIStyle guiStyleTitle;
	private GUIStyle guiStyleBody;
	
	private string SpellName;
	private string SpellShortText;
	public Texture2D SpellPattern;
	
	private Rect backdropRect;
	public Rect spellPatternRect;
	public Rect spellNameRect;
	public Rect spellTextRect;
		
	// Use this for initialization
	void Start () {
		
		// Reads the rectangle that BookManager computed in its Awake, which runs before any Start.
		backdropRect = this.GetComponent<BookManager>().BackDropRect;
		
		spellPatternRect = new Rect(backdropRect.width * 0.21f + backdropRect.x, Screen.height - backdropRect.height * 0.362f + backdropRect.y, 
			backdropRect.width * 0.198f, backdropRect.height * 0.270f);
		spellNameRect = new Rect(backdropRect.width * 0.48f + backdropRect.x, Screen.height - backdropRect.height * 0.391f + backdropRect.y, 
			backdropRect.width * 0.49f, backdropRect.height * 0.072f);
		spellTextRect = new Rect(backdropRect.width * 0.395f + backdropRect.x, Screen.height - backdropRect.height * 0.335f + backdropRect.y, 
			backdropRect.width * 0.385f, backdropRect.height * 0.260f);
		
		GUIFontManager tempFM = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GUIFontManager>();
		// These styles are the skin's own GUIStyle objects, so setting their fonts changes them
		// for everything that uses the skin.
		guiStyleTitle = displayGUISkin.label;
		guiStyleTitle.font = tempFM.GetFontSize(spellNameRect.height * 0.8f);
		
		guiStyleBody = displayGUISkin.box;
		// The body font is sized for five lines in the text box. For example, a 260-pixel box
		// gives 0.8 × 260 / 5 = 41.6.
		guiStyleBody.font = tempFM.GetFontSize((spellTextRect.height * 0.8f)/5f);
	}
	
	public void DisplayStuff(string name, string shorttext, Texture2D drawpattern)
	{
		SpellName = name;
		SpellShortText = shorttext;
		SpellPattern = drawpattern;
	}
	
	void OnGUI()
	{
		GUI.Box(spellPatternRect, SpellPattern, guiStyleBody);
		GUI.Label(spellNameRect, SpellName, guiStyleTitle);
		GUI.Box(spellTextRect, SpellShortText, guiStyleBody);
	}
}
