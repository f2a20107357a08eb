using UnityEngine;

public class PlayerStatReportUnlockChallenge : PlayerStatReportUnlock {

	public GameObject postStatChallengeHeaderPrefab;
	
	public Texture2D[] challengeSpellUnlockIcons;
	
	public string[] challengeSpellUnlockNames;
	
	public int[] challengeSpellUnlockScore;
	
	public string[] milestoneText;
	
	public string defaultText;
	
	/// <summary>
	/// Replaces the story unlock with a rating picked from kill-score thresholds, plus a centered
	/// "Enemies Defeated" header, both spawned as children.
	/// </summary>
	public override void ReportUnlock(Rect nextlevelrect){ 
		// Has no icon; the text box comes from nextlevelrect, moved to 1% of screen width, made
		// 1.7 times as wide and shifted down by 13% of its height.
		iconRect = new Rect(0,0,0,0);
		textRect = nextlevelrect;
		textRect.x = Screen.width*0.01f;
		textRect.width *= 1.7f;
		textRect.y += textRect.height*0.13f;
		
		bool scoretrig = false;
		
		// Scans from the last entry, so thresholds are expected in ascending order; with
		// [5,10,20], a score of 12 picks index 1 and a score of 3 falls through to defaultText.
		for(int i = challengeSpellUnlockScore.Length-1; i>=0; i--){
			if(score >= challengeSpellUnlockScore[i]){
				SpawnUnlockReport(null,string.Format("Rating: {0}",milestoneText[i]));
				scoretrig = true;
				break;
			}
		}
		
		if(!scoretrig){
			SpawnUnlockReport(null,string.Format("Rating: {0}",defaultText));
		}
		
		string displaystring = "Enemies Defeated: "+score;
		
		// 60% wide and 15% tall at 5% from the top, with x = 0.5W − 0.3W = 0.2W to center it.
		Rect tempRect = new Rect(0,Screen.height*0.05f,Screen.width*0.6f,Screen.height*0.15f);
		tempRect.x = Screen.width*0.5f-tempRect.width*0.5f;
		
		SpawnHeader(displaystring,tempRect);
	}
	
	void SpawnUnlockReport(Texture2D spellicon, string spellname){
		GameObject go = Instantiate(postStatUnlockPrefab,transform.position,transform.rotation) as GameObject;
		go.transform.parent = transform;
		// Unlike the base version, this always spawns, and it sizes the font to half the text
		// height.
		go.GetComponent<PostStatUnlockScript>().CalledStart(spellicon,spellname,iconRect,textRect,GetComponent<GUIFontManager>().GetFontSize(textRect.height*0.5f));
	}
	
	void SpawnHeader(string text, Rect textrect){
		GameObject go = Instantiate(postStatChallengeHeaderPrefab,transform.position,transform.rotation) as GameObject;
		go.transform.parent = transform;
		go.GetComponent<PostStatUnlockScript>().CalledStart(null,text,iconRect,textrect,GetComponent<GUIFontManager>().GetFontSize(textrect.height*0.7f));
	}
	
	public override void RemoveReport(){
		base.RemoveReport();
	}
}
