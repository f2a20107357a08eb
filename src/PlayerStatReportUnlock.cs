/*
 * At level end, lays out an icon and a text box near the bottom-left of the screen. On the first
 * completion of a level whose PlayerPrefs key exists with a value of zero or less, it marks the
 * level done, raises the completed count and spawns an unlock display. RemoveReport destroys the
 * spawned children, and AssignScore stores a kill count for subclasses.
 */
using UnityEngine;

public class PlayerStatReportUnlock : MonoBehaviour {
	
	public GameObject postStatUnlockPrefab;
	
	public Texture2D storySpellUnlockIcon;
	
	public string storySpellUnlockName;
	
	protected Rect iconRect;
	protected Rect textRect;
	
	protected int score;
	
	public virtual void ReportUnlock(Rect nextlevelrect){
		// The icon is a square 18% of screen height with its bottom at 95%; on 800×600 it is 108
		// px at (20, 462), and the text box starts at x 148, y 494.4 and is 400 wide.
		iconRect = new Rect(Screen.width*0.025f,0,Screen.height*0.18f,Screen.height*0.18f);
		iconRect.y = Screen.height*0.95f-iconRect.height;
		textRect = new Rect(iconRect.x+iconRect.width+Screen.width*0.025f,0,Screen.width*0.5f,iconRect.height);
		textRect.y = iconRect.y+textRect.height*0.3f;
		
		int currentLevel = Application.loadedLevel;
		// For example, level 3 gives the key "SN03".
		string levelKey = string.Format("SN{0:00}",currentLevel);
		string levelcompleted = "SNCompleted";
		
		// A missing key unlocks nothing; setting the key to 1 stops later completions from
		// unlocking again.
		if(PlayerPrefs.HasKey(levelKey)){
			if(PlayerPrefs.GetInt(levelKey)<=0){
				PlayerPrefs.SetInt(levelKey,1);
				PlayerPrefs.SetInt(levelcompleted,PlayerPrefs.GetInt(levelcompleted)+1);
				SpawnUnlockReport(storySpellUnlockIcon,storySpellUnlockName);
			}
		}
	}
	
	void SpawnUnlockReport(Texture2D spellicon, string spellname){
		// A null icon spawns nothing.
		if(spellicon!=null){
			GameObject go = Instantiate(postStatUnlockPrefab,transform.position,transform.rotation) as GameObject;
			go.transform.parent = transform;
			// The font height is capped at 26 and is taken from the GUIFontManager on this object.
			go.GetComponent<PostStatUnlockScript>().CalledStart(spellicon,spellname,iconRect,textRect,GetComponent<GUIFontManager>().GetFontSize(Mathf.Min(textRect.height*0.7f,26)));
		}
	}
	
	public virtual void RemoveReport(){
		foreach(Transform child in transform){
			Destroy(child.gameObject);
		}
	}
	
	public void AssignScore(int kills){
		score = kills;
	}
}
