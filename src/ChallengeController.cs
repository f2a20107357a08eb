/*
 * A menu scroller over the challengeInstructions textures. Start sizes a score box from the
 * on-screen gap between challengeText and its boundary marker, then fills it with the stored
 * ChallengeLevelScore preference. UpdateMenu clamps selectIndex, shows the score only on the first
 * page and puts the selected texture on levelPreview.
 */
using UnityEngine;

[AddComponentMenu("Menu/ChallengeController")]
public class ChallengeController : NavScrollController {
	
	public Texture2D[] challengeInstructions;
	GUITextDisplayScript guitds;
	string challengeLevelKey = "ChallengeLevelScore";
	public GameObject challengeText;
	public GameObject challengeTextBoundary;
	
	public GameObject challengeStartButton;
	
	
	// Use this for initialization
	protected override void Start () {
		lastIndex = challengeInstructions.Length - 1;
		guitds = challengeText.GetComponent<GUITextDisplayScript>();
		Vector3 challengeFirstPos = Camera.main.WorldToScreenPoint(challengeText.transform.position);
		Vector3 challengeSecondPos = Camera.main.WorldToScreenPoint(challengeTextBoundary.transform.position);
		// The box width is the screen-x gap between the two markers. Its height is 20% of the
		// screen height, and the font is sized to 90% of that height.
		Rect displayrect = new Rect(Screen.width*0.4f,Screen.height*0.4f,challengeSecondPos.x - challengeFirstPos.x,Screen.height*0.2f);
		guitds.SetAttributes(displayrect,Camera.main.GetComponent<GUIFontManager>().GetFontSize(displayrect.height*0.9f));
		guitds.SetText(string.Format("{0}", PlayerPrefs.GetInt(challengeLevelKey)));
		
		// The base start runs last, so lastIndex and guitds are already set when it runs.
		base.Start();
	}
	
	protected override void UpdateMenu()
	{
		// Clamped to 0..lastIndex; index 7 with 5 textures becomes 4, and -1 becomes 0.
		selectIndex = Mathf.Max(Mathf.Min(selectIndex,lastIndex),0);
		
		if(selectIndex == 0){
			guitds.SetActive(true);
		}else{
			guitds.SetActive(false);
		}
	
		levelPreview.renderer.material.mainTexture = challengeInstructions[selectIndex];	
		
	}
	
	public void ActivateDemoMode(){
		// Locks the challenge start button's scene load.
		challengeStartButton.GetComponent<SceneLoadButton>().SetLock(true);
	}
}
