/*
 * Shows a story chapter as on-screen dialogue. StartPre or StartPost loads that chapter's file
 * under the language prefix, creates the backdrop and portraits, and shows the first line. Each
 * mouse release then advances one line, or ends the chapter if released over the skip button.
 * Ending the chapter, whether by skip or when no full line is left, restores the styles, advances
 * the game state, clears the chapter and destroys the textures. Start must run first, because it
 * lays out every rectangle and style these calls use.
 */
using UnityEngine;
using System.Collections;

public class StoryChapterReader : MonoBehaviour {

			#region 			PUBLIC ATTRIBUTES

			public string XMLFileNamePre;
			public string XMLFileNamePost;
			public string languagePrefix;
			public GUISkin guiSkin;
			public AudioClip buttonSound;

			private GUIStyle guiStyleTitle;
			private GUIStyle guiStyleSpeech;
			private GUIStyle guiStyleButton;

				#endregion

			#region 			PRIVATE ATTRIBUTES

			private StoryChapter sc;
			private string title;
			private string speech;

			private Rect titleBubblePos;
			private Rect speechBubblePos;
			private Rect skipButtonPos;
			
			private bool showChapter;

			public GUITexture storyTextBackdrop;
			public GUITexture akiPortraitGT;
			public GUITexture enemyPortraitGT;

			public Texture2D skipDialogueTexture;

			private GUITexture storyBackdropDialogue;
			private GUITexture akiPortrait;
			private GUITexture enemyPortrait;

			private Rect backdropRect;
			private Rect akiPortraitRect;
			private Rect enemyPortraitRect;

			private Rect skipScreenBounds;

			public Color akiDialogueColour;
			public Color enemyDialogueColour;

			#endregion

			#region 			PUBLIC METHODS

				#region 			INITIALISATION

					void Start () {
						sc = new StoryChapter ();
						GUIScalingScript gss = new GUIScalingScript();
						// The backdrop is scaled from its texture inset and centred horizontally;
						// portraits and text boxes are then placed as fractions of its size.
						backdropRect = gss.ScalingAspectRatioHeight(new Rect (0, 0 , 1f, .45f), storyTextBackdrop.pixelInset);
						backdropRect.x = (Screen.width - backdropRect.width)/2;
						akiPortraitRect = new Rect(backdropRect.width * .07385f + backdropRect.x, Screen.height - backdropRect.height * 1.65f + backdropRect.y, backdropRect.width * .125f, backdropRect.width * .125f);
						enemyPortraitRect = new Rect(backdropRect.width * .8044f + backdropRect.x, Screen.height - backdropRect.height * 1.65f + backdropRect.y, backdropRect.width * .125f, backdropRect.width * .125f);
						titleBubblePos = new Rect(backdropRect.width * .21f + backdropRect.x , Screen.height - backdropRect.height * .73f + backdropRect.y, backdropRect.width * .58f, backdropRect.height * .19f);
						speechBubblePos = new Rect(backdropRect.width * .09f + backdropRect.x, Screen.height - backdropRect.height * .495f + backdropRect.y, backdropRect.width * .823f, backdropRect.height * .473f);
						// GUIStyle is a reference type, so these are the skin's own styles, and
						// later font, alignment and colour changes alter the skin itself.
						guiStyleTitle = guiSkin.label;
						// Font sizes follow the title box height: 90% of it for the title and half
						// of it for the speech.
						guiStyleTitle.font = GetComponent<GUIFontManager>().GetFontSize(titleBubblePos.height * .9f);
						guiStyleSpeech = guiSkin.box;
						guiStyleSpeech.font = GetComponent<GUIFontManager>().GetFontSize(titleBubblePos.height * .5f);
						guiStyleButton = guiSkin.button;
						skipButtonPos = new Rect(0, 0, Screen.width * .375f , Screen.height * .2f );
						skipButtonPos.x = Screen.width * 0.5f - skipButtonPos.width * 0.5f;

						skipScreenBounds = skipButtonPos;
						// Mouse positions count up from the bottom while GUI rects count down from
						// the top, so the button is flipped for click tests. On a 600-pixel
						// screen, a button at y 0 with height 120 is hit for mouse y 480 to 600.
						skipScreenBounds.y = Screen.height - skipButtonPos.y - skipButtonPos.height;

						
					}
			#endregion

				#region 			LOAD DATA
					public void StartPre(){

							LoadChapterDialogue(XMLFileNamePre);
							InsertGUIMembers();
							showChapter = true;
							DisplayNextLine();
					}
					public void StartPost(){
							LoadChapterDialogue(XMLFileNamePost);
							InsertGUIMembers();
							showChapter = true;
							DisplayNextLine();
					}
					private void LoadChapterDialogue(string filename){
						//string that runs the required XMLFILE, this allows for modifications at runtime
						string temp = string.Format("{0}{1}",languagePrefix,filename);
						if (!sc.Load (temp)) {
							Debug.Log("Failed Load Story");
						}
					}
			#endregion

				#region 			FLOW CHECK @26022014

					void Update () {
					if(Input.GetMouseButtonUp(0)){
							if(showChapter){
								// Clicks count only while a chapter is showing. A release inside
								// the skip button ends the chapter at once; a release anywhere
								// else shows the next line.
								if(skipScreenBounds.Contains(Input.mousePosition)){
									PlayButtonSound();
									ChapterComplete();
								}else{
									DisplayNextLine();
								}
							}
						}
					}
			#endregion

				#region 			GUI								

					void OnGUI () {
						if(showChapter){
						GUI.Box(skipButtonPos, skipDialogueTexture, guiStyleButton);
						if(title!=null)
							GUI.Label(titleBubblePos, title, guiStyleTitle);
						if(speech!=null)
							GUI.Box(speechBubblePos, speech, guiStyleSpeech);
						}
					
					}
			#endregion

			#endregion
			#region 			PRIVATE METHODS

				#region 		CHAPTER CONTROL

					private void DisplayNextLine(){
						//pass the array of loaded data to two seperate strings
						ArrayList lineData = sc.GetNextDialogue ();
						// A line is a speaker and text pair; anything else, including null,
						// completes the chapter. Aki lines align left in Aki's colour, and every
						// other speaker aligns right in the enemy colour. Passive also hides the
						// title, so only the speech shows.
						if (lineData != null && lineData.Count == 2) {
							if (Equals(lineData[0], "Aki")) {
								guiStyleTitle.alignment = TextAnchor.LowerLeft;
								SetDialogueColour(akiDialogueColour);
							} else {
								guiStyleTitle.alignment = TextAnchor.LowerRight;
								SetDialogueColour(enemyDialogueColour);
							}
							speech = (string)lineData [1];
							if(Equals(lineData[0], "Passive")){
								title = null;
							}else{
								title = (string)lineData [0];
							}
						} else {
							ChapterComplete ();
						}
					}

					private void SetDialogueColour(Color textcolour){
						guiStyleTitle.normal.textColor = textcolour;
						guiStyleSpeech.normal.textColor = textcolour;
					}

				#endregion

				#region 		GUI

					private void InsertGUIMembers(){
						// Fresh copies are made for each chapter and destroyed in ChapterComplete,
						// so every start pairs with one completion.
						storyBackdropDialogue = Instantiate(storyTextBackdrop, new Vector3(0,0,0), transform.rotation) as GUITexture;
						storyBackdropDialogue.pixelInset = backdropRect;
						akiPortrait = Instantiate(akiPortraitGT, new Vector3(0,0,-1), transform.rotation) as GUITexture;
						akiPortrait.pixelInset = akiPortraitRect;
						enemyPortrait = Instantiate(enemyPortraitGT, new Vector3(0,0,-1), transform.rotation) as GUITexture;
						enemyPortrait.pixelInset = enemyPortraitRect;

					}
					private void ClearGUIMembers(){
						Destroy(storyBackdropDialogue.gameObject);
						Destroy(akiPortrait.gameObject);
						Destroy(enemyPortrait.gameObject);
					}

				#endregion

				#region 		CHAPTER COMPLETE

					private void ChapterComplete(){
						showChapter = false;
						// Resets the shared styles to the Aki defaults so the next chapter begins
						// the same way.
						guiStyleTitle.alignment = TextAnchor.LowerLeft;
						SetDialogueColour(akiDialogueColour);
						GetComponent<GameLogicController>().MoveGameStateFoward();
						sc.ClearChapter();
						ClearGUIMembers();
						speech = null;
					}

			#endregion
					private void PlayButtonSound(){
						// A temporary object carries the click sound and is destroyed once the
						// clip's length has passed.
						GameObject buttonsound = new GameObject("ButtonSound");
						buttonsound.AddComponent<AudioSource>();
						buttonsound.audio.rolloffMode = AudioRolloffMode.Linear;
						buttonsound.audio.loop = false;
						buttonsound.audio.PlayOneShot(buttonSound);
						Destroy(buttonsound.gameObject, buttonSound.length);
					}
							#endregion
}
