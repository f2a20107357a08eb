/*
 * Runs the spell selection wheel: up to four spell icons on a quarter arc in the screen's
 * lower-left corner, one live ability object per spell, and a highlight box over the chosen icon.
 * Spells are queued with AddToSpellList. SetRadialSize then lays out the icons, instantiates the
 * abilities, registers them with PlayerStatReportBattle and PlayerSpellTokenHandler, and starts a
 * short delay before input counts. Touch or key selection hides the previous ability and shows the
 * chosen one, handing it to AbilityPatternShake. The five public lists are parallel and share
 * indexes, and CleanupAll tears everything down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	public class AbilityUIHandler : MonoBehaviour {
		public List<GameObject> AbilityList = new List<GameObject>();
		/// <summary>
		/// Filled in ShowSpellList in reverse list order, so index 0 holds the last spell.
		/// </summary>
		private List<GameObject> AbilityIngame = new List<GameObject>();
		public List<int> AbilityListElements = new List<int>();
		
		private List<GameObject> AbilityListDisplay = new List<GameObject>();
		public List<Texture2D> AbilityListIcons = new List<Texture2D>();
		public List<string> AbilityListText = new List<string>();
		public List<GameObject> AbilityListInfo = new List<GameObject>();
		
		private int abilityCount;
		private int abilityCountOffset;
		
		public GameObject currentAbility;
		
		public GUITexture IconSelectionBox;
	    	
		private float iconSelectionOffset;
		private GUITexture HighlightBox;
		
		public bool showSpellList = false;
		
		private bool isChallengeLevel;
		
		private Rect[] abilityUIIconRects = new Rect[4];
		private float DisplayIconSize;
		
		private Rect spellSelectionArea;
		private Vector3 spellRadialOrigin;
		
		private int currentSpellInx;
		private int previousSpellInx = -1;
		
		
		
		AbilityPatternShake aps;
		public Vector3 abilityVector = new Vector3(0, 1, 0);
		
		PlayerStatReportBattle psrb;
		PlayerSpellTokenHandler psth;
		
		public bool isPaused = true;
		
		public void Awake () {
			aps = GetComponent<AbilityPatternShake>();
			aps.SetStartVector(abilityVector);
			psth = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerSpellTokenHandler>();
			
			isChallengeLevel = false;
			// Only build index 23 is treated as a challenge level; the flag goes to every
			// instantiated ability's TargetHandler.
			if(Application.loadedLevel == 23) {
				isChallengeLevel = true;
			}
		}
		
		public void SetRadialSize(float radius, GameObject gamehandler) {
			
			psrb = gamehandler.GetComponent<PlayerStatReportBattle>();
			
			// Icon rects are fractions of radius measured from the lower-left corner and lie
			// roughly 0.64 to 0.69 radii from it; index 0 is nearest the vertical axis and index 3
			// nearest the horizontal one.
			DisplayIconSize = radius*0.277f;
			iconSelectionOffset = 4;

			abilityUIIconRects[3] = new Rect(radius*0.672f ,radius*0.0422f, DisplayIconSize, DisplayIconSize);
			abilityUIIconRects[2] = new Rect(radius*0.548f, radius*0.334f, DisplayIconSize, DisplayIconSize);
			abilityUIIconRects[1] = new Rect(radius*0.321f, radius*0.5614f, DisplayIconSize, DisplayIconSize);
			abilityUIIconRects[0] = new Rect(radius*0.0274f, radius*0.6849f ,DisplayIconSize, DisplayIconSize);
			
			
			HighlightBox = Instantiate(IconSelectionBox, new Vector3(0, 0,  10), Quaternion.Euler(Vector3.zero)) as GUITexture;
			// The highlight starts over icon 0, which matches the last spell that InitialDelay
			// shows first.
			HighlightBox.pixelInset = new Rect(abilityUIIconRects[0].x - iconSelectionOffset / 2.0f, abilityUIIconRects[0].y - iconSelectionOffset / 2.0f, DisplayIconSize + iconSelectionOffset, DisplayIconSize + iconSelectionOffset);
			
			spellSelectionArea = new Rect(0, 0, radius, radius);
			spellRadialOrigin = Vector3.zero;
			
			GetComponent<PlayerController>().CalledStart(radius);
			
			// ShowSpellList needs psrb and the icon rects set above.
			ShowSpellList();
			
			isPaused = false;
			
			isPaused = true;
			
			startdelay();
			
		}
		
		public void startdelay() {
			StartCoroutine(InitialDelay());
		}
		/// <summary>
		/// ShowAbility does nothing while paused, so the coroutine unpauses just long enough to
		/// show the last spell, then keeps selection blocked for another 1.45 seconds.
		/// </summary>
		IEnumerator InitialDelay() {
			
			yield return new WaitForSeconds(0.05f);
			isPaused = false;
			ShowAbility(AbilityList.Count-1);
			isPaused = true;
			
			yield return new WaitForSeconds(1.45f);
			isPaused = false;

		}
		
		
		
		public void AddToSpellList(GameObject spellgo, int spellelement, Texture2D spellicon, string spelltext, GameObject spellinfo) {
			AbilityList.Add(spellgo);
			AbilityListElements.Add(spellelement);
			AbilityListIcons.Add(spellicon);
			AbilityListText.Add(spelltext);
			AbilityListInfo.Add(spellinfo);
			
		}
		
		public void SelectSpell(Vector3 touchpos) {
			
			if(!isPaused) {
				// The touch angle from the lower-left origin is split into 22.5-degree sectors,
				// with sector 0 along the horizontal and sector 3 along the vertical; a touch at
				// (100, 100) gives 45 degrees, which is sector 2.
				float tanResult = Mathf.Atan((touchpos.y - spellRadialOrigin.y)/(touchpos.x - spellRadialOrigin.x));
				float sectorAngle = 22.5f * Mathf.Deg2Rad;
				int sector = Mathf.FloorToInt(tanResult / sectorAngle);
				
				// Fewer than four spells fill the upper sectors: with three spells the offset is
				// 1, so sector 2 selects spell 1 and sector 0 gives -1, which is rejected below.
				currentSpellInx = sector - abilityCountOffset;
				
				if(previousSpellInx != currentSpellInx && currentSpellInx < AbilityList.Count && currentSpellInx >= 0) {
					AbilityCleanup();	
					
					ShowAbility(currentSpellInx);
					
					previousSpellInx = currentSpellInx;
					// Sector s highlights rect 3 - s, the icon drawn in that sector; sector 2
					// highlights rect 1.
					HighlightBox.pixelInset = new Rect(abilityUIIconRects[3-sector].x - iconSelectionOffset / 2.0f, abilityUIIconRects[3-sector].y - iconSelectionOffset / 2.0f, HighlightBox.pixelInset.width, HighlightBox.pixelInset.height);
				}
			}
		}
		
		public void SelectSpellByKey(int index) {
			if(!isPaused) {
				// The key index counts sectors the same way, so keys below the offset select
				// nothing; with three spells, key 1 selects spell 0 and highlights rect 2.
				if(index > abilityCountOffset - 1) {
					currentSpellInx = Mathf.Max(index - abilityCountOffset, 0);

					if(previousSpellInx != currentSpellInx) {
						AbilityCleanup();	
					
						ShowAbility(currentSpellInx);
					
						previousSpellInx = currentSpellInx;
						HighlightBox.pixelInset = new Rect(abilityUIIconRects[3-index].x - iconSelectionOffset / 2.0f, abilityUIIconRects[3-index].y - iconSelectionOffset / 2.0f, HighlightBox.pixelInset.width, HighlightBox.pixelInset.height);
					}
				} 
			}
		}
		
		private void ShowSpellList() {
			GUIInsertGUITexture gIGUIT = new GUIInsertGUITexture();
			GameObject tempobj;
			
			int maxindex = AbilityList.Count-1;
			
			
			
			for(int i=maxindex;i>=0;i--) {
				if(AbilityList[i] != null) {
					psrb.RegisterAbility(AbilityList[i].name, AbilityListIcons[i]);
					psth.RegisterToken(AbilityList[i].name, AbilityListElements[i]);
					
					// Rect i gets the icon of spell maxindex - i; with three spells, spell 0's
					// icon sits in rect 2 and spell 2's in rect 0.
					AbilityListDisplay.Add(gIGUIT.InsertGUITexture("AbilityDisplayGO", null, abilityUIIconRects[i], AbilityListIcons[maxindex-i], 5f));
					
					// Each ability spawns at the shaker's current position.
					tempobj = Instantiate(AbilityList[i], aps.GetCurrentPosition(), Quaternion.Euler(Vector3.zero)) as GameObject;
					tempobj.GetComponent<TargetHandler>().SetChallengeLevel(isChallengeLevel);
					AbilityIngame.Add(tempobj);
				}
			}
			
			
			abilityCount = AbilityList.Count-1;
			// abilityCount is the last list index and abilityCountOffset the number of unused
			// sectors, for example 1 with three spells.
			abilityCountOffset = (4 - AbilityList.Count);
			
			// Every spell is registered by this point, so the stats and token databases are built
			// once.
			psrb.BuildDB();
			psth.BuildTokens();
		}
		
		public void DestroySpellList() {
			
			AbilityList.Clear();
			
			
			foreach(GameObject go in AbilityIngame) {
				// Destroys the instances created from the list, and below also the display
				// textures and the highlight.
				Destroy(go.gameObject);
			}
			AbilityIngame.Clear();
			AbilityListElements.Clear();
			
			
			foreach(GameObject obj in AbilityListDisplay) {
				Destroy(obj.gameObject);
			}
			AbilityListDisplay.Clear();
			
			
			AbilityListIcons.Clear();
			AbilityListText.Clear();
			AbilityListInfo.Clear();
			
			
			Destroy(HighlightBox.gameObject);
			
		}
		
		public void ShowAbility(int no) {
			if(!isPaused) {
				// Converts a list index to an instance index: with three spells abilityCount is 2,
				// so spell 0 maps to instance 2 and spell 2 to instance 0.
				currentAbility = AbilityIngame[Mathf.Abs(no - abilityCount)];
				currentAbility.GetComponent<TargetHandler>().ShowSpell();
				aps.AssignAbility(currentAbility);
				
				psrb.SetCurrentAbilityID(AbilityList[no].name);
			}
		}
		
		public void AbilityCleanup() {
			// Resets the current ability's values, detaches it from the shaker, which pauses the
			// shake, then hides it.
			if(currentAbility != null) {
				ResetAbility();
				aps.AssignAbility(null);
				currentAbility.GetComponent<TargetHandler>().HideSpell();
			}
		}
		
		public void ResetAbility() {
			if(currentAbility != null) {
				currentAbility.GetComponent<TargetHandler>().ZeroValues();
			}
		}
	
		public void EndLineDraw() {
			if(currentAbility != null) {
				currentAbility.GetComponent<TargetHandler>().EndDrawLine();
			}
		}
		
		public void CleanupAll() {
			// Cleanup runs first so the current ability is reset and hidden before its object is
			// destroyed.
			AbilityCleanup();
			DestroySpellList();
			psth.ResetTokenHandler();
			Destroy(this.gameObject);
		}
	}
