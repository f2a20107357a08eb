/*
 * Manages the loadout column of the book. This is a vertical stack of slots, one per
 * SpellListLoadPoint, whose contents are kept in the parallel SpellList, SpellListElement,
 * SpellListText, SpellListIcon and SpellListInfo arrays, all indexed by slot. Page entries put a
 * chosen ability into the Selected fields on mouse press, and a release over a slot assigns it. A
 * press on a slot followed by a release moves or removes that slot's spell. The start button hands
 * the filled slots to the player controller's AbilityUIHandler and destroys the book, and
 * RepopulateBook loads an existing controller's abilities back into the slots.
 */
using UnityEngine;

public class LoadoutManager : MonoBehaviour {
	
	public GUISkin guiSkin;
	private GUIStyle guiStyle;
	public string noSelectionWarning;
	
	public GameObject SelectedAbility;
	public int SelectedAbilityElement;
	public string SelectedAbilityText;
	public Texture2D SelectedAbilityIcon;
	public GameObject SelectedAbilityInfo;
	
	public GameObject[] SpellList;
	public int[] SpellListElement;
	public string[] SpellListText;
	public Texture2D[] SpellListIcon;
	public GameObject[] SpellListInfo;
	public GameObject[] SpellListLoadPoint;
	
	public Texture2D BlankBox;
	
	private float boundaryx;
	private float displayspacing = 10f;
	private float boundaryymin;
	private float boundaryymax;
	
	private bool isAllocated;
	
	public Rect BackDropRect;
	public Rect SelectedIconRect;
	
	private Rect startButtonRect;
	
	public AudioClip buttonSound;
	
	private float spacing;
	
	public GameObject spellDragPrefab;
	private GameObject spellDragGameObject;
	private SpellIconDragScript sids;
	
	
	private MoreInfoManager mim;
	private BookManager bm;
	
	private bool deselectIntention;
	private int deselectSkill;
	
	// Use this for initialization
	void Start () {
		
		// startButtonRect uses BackDropRect as it stands when Start runs. CalledStart, which
		// copies BackDropRect from BookManager, has to run before then for the button to sit on
		// the backdrop.
		startButtonRect = new Rect(BackDropRect.width * 0.775f + BackDropRect.x, BackDropRect.height * 0.755f, BackDropRect.width * 0.22f, BackDropRect.height * 0.165f);
		guiStyle = guiSkin.label;
		
		deselectIntention = false;
	}
	
	public void CalledStart()
	{
		BackDropRect = this.GetComponent<BookManager>().BackDropRect;
		SelectedIconRect = new Rect(0.02f * BackDropRect.width + BackDropRect.x, 0.139f * BackDropRect.height, 0.126f * BackDropRect.width, 0.171f * BackDropRect.height);
		
		displayspacing = 0.015f * BackDropRect.height;
		
		// boundaryx is the right edge of the slot column. A click to its left counts as a slot
		// click only if BoundaryCheck's y test also passes.
		boundaryx = SelectedIconRect.width + SelectedIconRect.x;
		// boundaryymax adds up the slot heights and the gaps between them. For example, 3 slots of
		// height 100, 10 apart, starting at y 50 give a range of 50 to 370.
		boundaryymax = SelectedIconRect.y + SelectedIconRect.height * SpellListLoadPoint.Length + displayspacing * (SpellListLoadPoint.Length - 1);
		boundaryymin = SelectedIconRect.y;
		
		// One slot height plus one gap, which is the step between neighbouring slots that
		// GetSpellID counts in.
		spacing = (SelectedIconRect.height + displayspacing);
		
		GUIInsertGUITexture tempGUIinsert = new GUIInsertGUITexture();
		for(int i = 0; i < SpellListLoadPoint.Length; i++)
		{
			// Slot i is placed i steps up from SelectedIconRect.y and starts with the BlankBox
			// texture.
			SpellListLoadPoint[i] = tempGUIinsert.InsertGUITexture("LoadoutPoint", this.transform,
				new Rect(SelectedIconRect.x, SelectedIconRect.y + (i * (SelectedIconRect.height + displayspacing)), SelectedIconRect.width, SelectedIconRect.height), BlankBox);
		}
		
		spellDragGameObject = Instantiate(spellDragPrefab, this.transform.position, this.transform.rotation) as GameObject;
		sids = spellDragGameObject.GetComponent<SpellIconDragScript>();
		
		mim = this.GetComponent<MoreInfoManager>();
		
		bm = this.GetComponent<BookManager>();
	}
	
	// Update is called once per frame
	void Update () {
		//----------------------------------
		//assigning and removing spells
		if(Input.GetMouseButtonUp(0) ){
			// A release inside the column does one of two things: it moves the slot spell grabbed
			// by the last press, or it drops the ability selected from a page entry.
			if(BoundaryCheck(Input.mousePosition.x, Input.mousePosition.y)){
				//check if intention to deselect
				if(deselectIntention)
				{
					SwapSpellSlot(GetSpellID(Input.mousePosition.y), deselectSkill);
					deselectIntention = false;
				}else{
					AssignSpell(GetSpellID(Input.mousePosition.y));
					PlayUISound();
				}
			}else
			{
				//remove ability
				if(deselectIntention)
				{
					// Releasing a grabbed slot spell outside the column empties that slot, and the
					// ring refresh removes the highlight from its entry.
					DeAssignSpell(deselectSkill);
					deselectIntention = false;
					//refresh the ring
					bm.RefreshSelectionOnCurrentPage();
				}
			}
			
			// Every release drops whatever was held, whether or not it landed on a slot.
			ClearSelectedSpellFromMouse();
		}
		//intention to deselect
		if(Input.GetMouseButtonDown(0))
		{
			if(BoundaryCheck(Input.mousePosition.x, Input.mousePosition.y))
			{
				// A press on a slot records which slot was grabbed. The drag icon is only given
				// when that index is within the slot arrays.
				deselectIntention = true;
				deselectSkill = GetSpellID(Input.mousePosition.y);
				if(deselectSkill < SpellListText.Length)
				{
					//give info to spell icon
					sids.GiveIcon(SpellListIcon[deselectSkill]);
				}
			}
		}
		//--------------------------------
	}
	
	/// <summary>
	/// spellB is the slot released over and spellA the slot that was grabbed. Nothing happens when
	/// the grabbed slot is empty. Swapping a slot with itself leaves it unchanged but still plays
	/// the sound.
	/// </summary>
	void SwapSpellSlot(int spellB, int spellA)
	{
		//check that A is actually something
		if(SpellList[spellA] != null)
		{
			//create temp swap
			GameObject tempOB = SpellList[spellB];
			int tempElem = SpellListElement[spellB];
			string tempTx = SpellListText[spellB];
			Texture2D tempIC = SpellListIcon[spellB];
			GameObject tempIn = SpellListInfo[spellB];
			
			SpellList[spellB] = SpellList[spellA];
			SpellListElement[spellB] = SpellListElement[spellA];
			SpellListText[spellB] = SpellListText[spellA];
			SpellListIcon[spellB] = SpellListIcon[spellA];
			SpellListInfo[spellB] = SpellListInfo[spellA];
			// Each slot's texture is set from the icon it now holds, which keeps the display in
			// step with the arrays.
			SpellListLoadPoint[spellB].guiTexture.texture = SpellListIcon[spellA];
			
			SpellList[spellA] = tempOB;
			SpellListElement[spellA] = tempElem;
			SpellListText[spellA] = tempTx;
			SpellListIcon[spellA] = tempIC;
			SpellListInfo[spellA] = tempIn;
			SpellListLoadPoint[spellA].guiTexture.texture = tempIC;
			
			PlayUISound();
		}
	}
	
	//assign current selected spell to loadout
	void AssignSpell(int i)
	{
		if(SelectedAbility != null)
		{
			if(i < SpellListText.Length)
			{
				SpellList[i] = SelectedAbility;
				SpellListElement[i] = SelectedAbilityElement;
				SpellListText[i] = SelectedAbilityText;
				SpellListLoadPoint[i].guiTexture.texture = SelectedAbilityIcon;
				SpellListIcon[i] = SelectedAbilityIcon;
				SpellListInfo[i] = SelectedAbilityInfo;
				
				// Refreshes the rings so the newly placed ability's entry is highlighted.
				bm.RefreshSelectionOnCurrentPage();
			}
		}else
		{
			//check if theres nothing there, if not show its information
			if(SpellListInfo[i] != null)
			{
				SpellInformation si = SpellListInfo[i].GetComponent<SpellInformation>();
				mim.DisplayStuff(si.AbilityName, si.ShortText, si.DrawPattern); 
			}
		}
	}
	
	void DeAssignSpell(int id)
	{
		// Out-of-range ids and empty slots are ignored, and no sound plays for them.
		if(id < SpellListText.Length)
		{
			if(SpellList[id] != null)
			{
				SpellList[id] = null;
				SpellListElement[id] = 0;
				SpellListText[id] = "";
				SpellListLoadPoint[id].guiTexture.texture = null;
				SpellListIcon[id] = null;
				SpellListInfo[id] = null;
				
				PlayUISound();
			}
		}
	}
	
	//mouse-row check
	int GetSpellID(float mouseposy)
	{
		
		// Counts how many slot steps lie at or below the mouse y, starting one step above
		// SelectedIconRect.y. With SelectedIconRect.y 50 and a spacing of 110, y 100 gives 0 and y
		// 200 gives 1 (160 ≤ 200, then 270 > 200). A gap between slots belongs to the slot with
		// the smaller index.
		float checkpoint = SelectedIconRect.y + spacing;
		int tempID = 0;
		while(checkpoint <= mouseposy)
		{
			checkpoint += spacing;
			tempID += 1;
		}
		
		return tempID;
	}
	
	void ClearSelectedSpellFromMouse()
	{
		SelectedAbility = null;
		SelectedAbilityElement = 0;
		SelectedAbilityText = null;
		SelectedAbilityIcon = null;
		
		sids.RemoveIcon();
	}
	
	void OnGUI()
	{
		// The button uses the skin's label style with no text. With every slot empty, a click
		// shows noSelectionWarning in the info panel instead of closing the book.
		if(GUI.Button(startButtonRect, "",guiStyle)){
			if(SpellListCheck())
			{
				PlayUISound();
				FinishBook();
			}else
			{
				mim.DisplayStuff("", noSelectionWarning, null);
			}
		}
	}
	
	bool SpellListCheck()
	{
		// Returns true as soon as one slot holds a spell.
		foreach(GameObject spell in SpellList){
			if(spell != null){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Used by page entries to decide whether to draw their selection ring.
	/// </summary>
	public bool SpellSelectionCheck(GameObject abilitycheck)
	{
		foreach(GameObject spell in SpellList)
		{
			if(abilitycheck == spell){
				return true;
			}
		}

		return false;
	}
	
	bool BoundaryCheck(float positionx, float positiony)
	{
		//x boundary
		if(positionx <= boundaryx){
			//y boundary
			if((positiony > boundaryymin) && (positiony < boundaryymax))
			{
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}
	
	//Closing the book
	void FinishBook()
	{
		
		//fill the AbilityUIHandler
		AbilityUIHandler auih = GameObject.FindWithTag("PlayerController").GetComponent<AbilityUIHandler>();
		// Slots are pushed in index order and empty slots are skipped, so the handler receives the
		// filled slots packed together.
		for(int i = 0; i < SpellList.Length; i++)
		{
			if(SpellList[i] != null){
				auih.AddToSpellList(SpellList[i], SpellListElement[i], SpellListIcon[i], SpellListText[i], SpellListInfo[i]);
			}
		}
		GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().MoveGameStateFoward();
		//clean up
		Destroy(spellDragGameObject);
		// Destroying the book object also runs BookManager.OnDestroy, which removes the side
		// borders.
		Destroy(this.gameObject);
	}
	
	public void RepopulateBook(GameObject playercontroller)
	{
		//grab the abilities currently loaded into the controller
		AbilityUIHandler controlHandler = playercontroller.GetComponent<AbilityUIHandler>();
		int controlLength = controlHandler.AbilityList.Count;
		
		int index;
		//temp storage
		System.Collections.Generic.List<GameObject> tempSpellList = new System.Collections.Generic.List<GameObject>();
		System.Collections.Generic.List<int> tempSpellListElement = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<Texture2D> tempSpellListIcon = new System.Collections.Generic.List<Texture2D>();
		System.Collections.Generic.List<string> tempSpellListText = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<GameObject> tempSpellListInfo = new System.Collections.Generic.List<GameObject>();
		for(index = 0; index < controlLength; index++)
		{
			tempSpellList.Add(controlHandler.AbilityList[index]);
			tempSpellListElement.Add(controlHandler.AbilityListElements[index]);
			tempSpellListIcon.Add(controlHandler.AbilityListIcons[index]);
			tempSpellListText.Add(controlHandler.AbilityListText[index]);
			tempSpellListInfo.Add(controlHandler.AbilityListInfo[index]);
		}
		
		//put them onscreen starting from the right
		controlLength = tempSpellList.Count - 1;
		int rcontrolLength = SpellList.Length - 1;
		// Slots are filled from the last one backwards. With 2 loaded abilities and 4 slots,
		// controller abilities 1 and 0 go to slots 3 and 2, and slots 0 and 1 keep what they held.
		for(; controlLength >= 0; controlLength--, rcontrolLength--)
		{
			SpellList[rcontrolLength] = tempSpellList[controlLength];
			SpellListElement[rcontrolLength] = tempSpellListElement[controlLength];
			SpellListIcon[rcontrolLength] = tempSpellListIcon[controlLength];
			SpellListText[rcontrolLength] = tempSpellListText[controlLength];
			SpellListInfo[rcontrolLength] = tempSpellListInfo[controlLength];
			
			SpellListLoadPoint[rcontrolLength].guiTexture.texture = SpellListIcon[rcontrolLength];
		}
		
		//wipe current selection rings
		bm.RefreshSelectionOnCurrentPage();
		
		//destroy original
		controlHandler.DestroySpellList();
		Destroy(playercontroller.gameObject);
	}
	
	void PlayUISound()
	{
		// Requires an AudioSource on this object and plays whatever clip that source holds.
		this.audio.Play();
	}
}
