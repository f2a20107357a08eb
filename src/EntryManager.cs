/*
 * Represents one spell entry on a book page. CalledStart is run by the page right after
 * instantiation. It computes the entry's screen rectangles, decides whether the entry is unlocked,
 * creates the ability icon (or the locked icon) and the information object, and then hides itself
 * until the page is shown. While the entry is shown and unlocked, a left click copies its ability
 * into the loadout's current selection, updates the info panel and attaches the icon to the drag
 * cursor. Dropping it on a slot is handled by the loadout. A selection ring is drawn over the icon
 * whenever its ability is already in the loadout.
 */
using UnityEngine;

public class EntryManager : MonoBehaviour {
	
	public Texture2D AbilityIcon;
	
	public Texture2D LockedIcon;
	
	public GameObject AssociatedAbility;
	
	public int AssociatedElement;
	
	public GameObject AssociatedInformation;
	
	private Vector3 ViewPos;
	private float displayx;
	private float displayy;
	
	private Rect scaledRect;
	private Rect SenseRect;
	private Rect DisplayRect;
	
	private bool isUnlocked;
	public bool waveLocked;
	public bool challengeLocked;
	public int unlockedLevel;
	
	private SpellInformation si;
	
	//selection ring
	public Texture2D selectionRing;
	private GameObject selectionRingGO;
	private bool doOnce;
	
	private bool isActive;
	
	private GameObject AbilityIconGUI;
	
	private GUIInsertGUITexture gigt = new GUIInsertGUITexture();
	
	void Start () {
	}
	
	public void CalledStart(Rect iconrect, int levelindexcheck, int currentlevel, int challengecheck, bool iswavelevel)
	{

		scaledRect = iconrect;
		ViewPos = Camera.main.WorldToViewportPoint(this.transform.position);
		displayx = ViewPos.x * Screen.width;

		// SenseRect is in mouse coordinates and hangs below the entry's screen point. DisplayRect
		// works out to the same rectangle: with a screen height of 600 and a viewport y of 0.5,
		// both get y = 300 minus the icon height.
		SenseRect = new Rect(displayx, ViewPos.y * Screen.height - scaledRect.height, scaledRect.width, scaledRect.height);

		displayy = (1 - ViewPos.y) * Screen.height;
		DisplayRect = new Rect(displayx, Screen.height - displayy - scaledRect.height, scaledRect.width, scaledRect.height);
		
		// Challenge-locked entries compare against the challenge score, and all others against the
		// completed-level count. For example, unlockedLevel 3 with levelindexcheck 5 unlocks the
		// entry.
		if(challengeLocked)
		{
			if(challengecheck >= unlockedLevel){
				isUnlocked = true;
			}
		}else if(unlockedLevel <= levelindexcheck)
		{
			isUnlocked = true;
		}

		if(currentlevel > 23){
			isUnlocked = true;
		}

		// This check runs last, so a wave lock on a wave level overrides every earlier unlock,
		// including the one for a loaded level above 23.
		if(waveLocked && iswavelevel)
		{
			isUnlocked = false;
		}

		if(isUnlocked)
		{
			AbilityIconGUI = gigt.InsertGUITexture("AbilityIGUI", this.transform, DisplayRect, AbilityIcon, 1);
		}else{
			AbilityIconGUI = gigt.InsertGUITexture("AbilityIGUI", this.transform, DisplayRect, LockedIcon, 1);
		}
		
		//add attached information
		GameObject tempInfoObject = Instantiate(AssociatedInformation, this.transform.position, this.transform.rotation) as GameObject;
		tempInfoObject.transform.parent = this.transform;
		si = tempInfoObject.GetComponent<SpellInformation>();

		// Entries start hidden, and PageManager.ShowPage makes them visible.
		HideEntry();
	}
	
	public void ShowEntry()
	{
		AbilityIconGUI.active = true;
		isActive = true;
		EntryLevelSelectionCheck();
	}
	
	public void HideEntry()
	{
		AbilityIconGUI.active = false;
		isActive = false;
		
		//clean up selection ring
		if(selectionRingGO != null)
		{
			Destroy(selectionRingGO.gameObject);
			doOnce = false;
		}
	}
	
	public void EntryLevelSelectionCheck()
	{
		if(this.transform.root.GetComponent<LoadoutManager>().SpellSelectionCheck(this.AssociatedAbility))
		{
			// doOnce stops repeated checks from stacking extra rings. It is cleared whenever the
			// ring is destroyed.
			if(!doOnce)
			{
				selectionRingGO = gigt.InsertGUITexture("SelectionRing", this.transform, DisplayRect, selectionRing, 1.2f);
				doOnce = true;
			}
		}else
		{
			//destroy
			if(selectionRingGO != null)
			{
				Destroy(selectionRingGO.gameObject);
				doOnce = false;
			}
		}
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) 
			&& isUnlocked 
			&& isActive 
			&& SenseRect.Contains(Input.mousePosition))
		{
			// Requires the book's root object to carry both LoadoutManager and MoreInfoManager.
			LoadoutManager lm = this.transform.root.GetComponent<LoadoutManager>();
			lm.SelectedAbility = AssociatedAbility;
			lm.SelectedAbilityElement = AssociatedElement;
			lm.SelectedAbilityText = si.AbilityName;
			lm.SelectedAbilityIcon = AbilityIcon;
			lm.SelectedAbilityInfo = AssociatedInformation;
			this.transform.root.GetComponent<MoreInfoManager>().DisplayStuff(si.AbilityName, si.ShortText, si.DrawPattern);
			
			GameObject.FindGameObjectWithTag("SpellIconDrag").GetComponent<SpellIconDragScript>().GiveIcon(AbilityIcon);
		}
	}
	
}
