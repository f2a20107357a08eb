using UnityEngine;
using System;
/*This script manages the initial difference of PlayerPrefKeys. Since PlayerPrefKeys retains values of variables even
  when the game is restarted, it was important to have an initial setup. This script is the initial setup and the main
  keepsake of variables that other scripts use. To determine the screen size, this script looks at the device's pixel 
  per inch and the resolution to calculate the true size of the device. The created profile changes the size of level
  nodes, spell selection radial UI, main menu button, training tab size, and challenge tab size. The profile is the main
  backbone of all other scripts. If no PlayerPref is detected, it is first created by this script. */
public class PlayerPrefSets : MonoBehaviour {
	/*
	 * Variables
	 */
	
	// initial set up variables
	
	private Resolution resolution;
	private float deviceDPI;
	private float PatternScaleValue = 0.5f;
	private float nodeScaleValue = 1.0f;
	private float spellRadialScreenSize = 0.38f;
	private float menuButtonScreenSize = 0.15f;
	private float trainingTabScreenSize = 0.3f;
	private float challengeTabScreenSize = 0.2f;
	public GameObject storyMenuController;
	public GameObject trainingMenuController;
	public GameObject challengeMenuController;
	public bool isDemoMode;
	public GameObject demoTextureGameObject;
	private float testDpi = 150f;
	private bool computerplatform = true;
	
	// preference strings
	private string storyLevelKey = "StoryLevelIndex";
	private string challengeLevelKey = "ChallengeLevelScore";
	private string storyLevelBounds = "SNCompleted";
	private string trainingLevelKey = "TrainingLevelIndex";
	private string firstEverRunKey = "FirstEverRun";
	private string selectRadialSizeKey = "SelectionRadialSize";
	private string menuButtonSizeKey = "MenuIngameButtonSize";
	private string trainingTabSizeKey = "TrainingTabSize";
	private string challengeTabSizeKey = "ChallengeTabSize";
	private string smallAspectRatioKey = "SmallAspectRatio";
	
	/// <summary>
	/// Static, so it survives scene reloads. The aspect check runs once per launch, while the
	/// profile runs once per install.
	/// </summary>
	private static bool firstload = true;
	/*
	 * Methods
	 */
	
	void Awake(){
		// this has to be in both awake, for these two are the first to be called
		if(PlayerPrefs.GetInt(firstEverRunKey) == 0){
			DeterminePlatform();
			SetProfile();
			PlayerPrefs.SetInt(firstEverRunKey,1);
		}
		// Deal with the screen resolution issue
		if(firstload){
			DetermineScreenRes();
			firstload = false;
		}
		// Demo mode needs all three menu and texture objects assigned.
		if(isDemoMode){
			challengeMenuController.GetComponent<ChallengeController>().ActivateDemoMode();
			storyMenuController.GetComponent<StoryMenuController>().ActivateDemoMode();
			demoTextureGameObject.renderer.enabled = true;
		}
		Resources.UnloadUnusedAssets();
	}
	
	// this method is used to determine if this device, in this version, is a mobile device,
	// to help determining resolution of the mob
	private void DeterminePlatform(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			computerplatform = false;
			deviceDPI = Screen.dpi;
			Debug.Log("iOS");
		}else if(Application.platform == RuntimePlatform.Android){
			computerplatform = false;
			Debug.Log("Android");
			// Reads densityDpi from Android's DisplayMetrics through the current activity. Each
			// using block releases its Java reference.
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaClass cls_DisplayMetrics = new AndroidJavaClass ("android.util.DisplayMetrics"))
				{
			    	using (AndroidJavaObject obj_DisplayMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
			  		{
			        	using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			        	{
			          		using (AndroidJavaObject obj_WindowManager = obj_Activity.Call<AndroidJavaObject>("getWindowManager"))
			          		{
			            		using (AndroidJavaObject obj_Display = obj_WindowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
			            		{
			              			obj_Display.Call("getMetrics", obj_DisplayMetrics);
			              			deviceDPI = obj_DisplayMetrics.Get<int>("densityDpi");
			            		}
			          		}
			        	}
			      	}
 			 	} 
			} 
		}else{
			// fall back to a test dpi on other platforms
			deviceDPI = testDpi;
			Debug.Log("Other");
		}//end if
		// Captured here, so the profile uses the resolution at first launch.
		resolution.width = Screen.width;
		resolution.height = Screen.height;
		Debug.Log(resolution.width + "x" + resolution.height);
	}
	
	// This is the main set up method
	private void SetProfile(){
	
		// On desktop only the pattern scale is set; the screen fractions keep their defaults.
		if(computerplatform){
			// set mouse controller stuff
			PatternScaleValue = 0.5f;
		}else{
			// set touch controller stuff
			
			// determine pattern radial distance - x (seems to have no real use anymore)
			// determine pattern scaling - z (seems to have use), so scale pattern
			float screenWidthInch = resolution.width/deviceDPI;
			float screenHeightInch = resolution.height/deviceDPI;
			float screenDiagonalInch = (float)System.Math.Sqrt(System.Math.Pow(screenWidthInch,2) + System.Math.Pow(screenHeightInch,2));
		
			// Clamps 1 - width/12 to 0.5..0.6. Widths of 4.8 in or less give 0.6, 6 in or more
			// give 0.5, and 5.4 in gives 0.55.
			PatternScaleValue = Mathf.Min(Mathf.Max(1-(1f/12f)*screenWidthInch,0.5f),0.6f);
			// extra additional check for below 5.5in screen area
			if(screenDiagonalInch < 5.5f){
				nodeScaleValue = 1.45f;
			}
		
			// determine spell selection circle
			float sscScreenSize = screenHeightInch*spellRadialScreenSize;
			// max circle size is 2in * 2in
			float maxSScSize = 2f;
			// Each UI size is a fraction of screen height capped at a physical size. On a 6 in
			// tall screen the radial would be 2.28 in, so its fraction becomes 2/6 = 0.33. At 3.76
			// in it stays 0.38 (1.43 in).
			if(sscScreenSize > maxSScSize){
				spellRadialScreenSize = maxSScSize/screenHeightInch;
			}
		
			// determine game button size
			float mbScreenSize = screenHeightInch*menuButtonScreenSize;
			float maxMbSize = 0.6f;
			// Capped at 0.6 in: a 6 in height would give 0.9 in, so the fraction drops to 0.1.
			if(mbScreenSize > maxMbSize){
				menuButtonScreenSize = maxMbSize/screenHeightInch;
			}
		
			// determine training tab size
			float ttScreenSize = screenHeightInch*trainingTabScreenSize;
			float maxTtSize = 2.0f;
			// Capped at 2 in: an 8 in height would give 2.4 in, so the fraction becomes 0.25.
			if(ttScreenSize > maxTtSize){
				trainingTabScreenSize = maxTtSize/screenHeightInch;
			}
		
			// determine challenge tab size
			float ctScreenSize = screenHeightInch*challengeTabScreenSize;
			float maxCtSize = 1.5f;
			// Capped at 1.5 in: an 8 in height would give 1.6 in, so the fraction becomes 0.1875.
			if(ctScreenSize > maxCtSize){
				challengeTabScreenSize = maxCtSize/screenHeightInch;
			}
		}
		
		PlayerPrefs.SetFloat("PatternScaleValue",PatternScaleValue);
		PlayerPrefs.SetFloat("NodeScaleValues",nodeScaleValue);
		PlayerPrefs.SetFloat(selectRadialSizeKey,spellRadialScreenSize);
		PlayerPrefs.SetFloat(menuButtonSizeKey,menuButtonScreenSize);
		PlayerPrefs.SetFloat(trainingTabSizeKey,trainingTabScreenSize);
		PlayerPrefs.SetFloat(challengeTabSizeKey,challengeTabScreenSize);
		// All progress counters start at zero on first run.
		PlayerPrefs.SetInt(storyLevelKey,0);
		PlayerPrefs.SetInt(challengeLevelKey,0);
		PlayerPrefs.SetInt(trainingLevelKey,0);
		
		CreateStoryUnlockProfile();
	}
	
	// set up the story completion keys
	private void CreateStoryUnlockProfile(){
		// get the number of story mode levels
		int levelCount = storyMenuController.GetComponent<StoryMenuController>().levelList.Length;
		
		PlayerPrefs.SetInt(storyLevelBounds,0);
		
		for(int i = 0; i < levelCount; i ++){
			// Keys are zero-padded to two digits (SN01, SN02 and so on); from level 100 they grow
			// to three digits.
			PlayerPrefs.SetInt(string.Format("SN{0:00}",i+1),0);
		}
	}
	
	// purpose: to distinguish a wide-aspect screen from a squarish-aspect screen,
	// a squarish screen is 1, the rest is 0
	// iPhone	aspect	w:h		square
	// 4 & 4s	1.5		1.5:1	0
	// 4iPod	1.76	1.5:1	0
	// 3G & 3GS	1.5		1.5:1	0
	// 1G & 2G	1.5		1.5:1	0
	// iPad1 & 2 1.33	1.76:1	0
	// iPad3	1.33	1.76:1	0
	// Other device
	// Droid	1.66-2	1.6:1	0
	// HD Touch	1.33-3	1.5:1	0
	// 7" Pads	1.33	1.7:1	1
	// 10" Pads	1.33	1.7:1	1
	// so so far... <1.34:1 is square, >1.34:1 is wide so far
	private void DetermineScreenRes(){
		// write to ingame menu file and training file which is sort of like a "widescreen or not" filter
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		// give the byte 
		int val2return = 0;
		// Written every launch. 1024x768 (1.33) counts as square and stores 1, while 960x640 (1.5)
		// stores 0. Portrait sizes, below 1, also store 1.
		if(aspectRatio < 1.34f){
			val2return = 1;
		}
		PlayerPrefs.SetInt(smallAspectRatioKey,val2return);
	}
}
