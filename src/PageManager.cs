/*
 * Represents one page of the book, with a clickable tab and a grid of entries. Awake reads the
 * progress values (completed levels, challenge score, current level and the wave flag) that
 * CreatePageEntries hands to each entry. BookManager instantiates the page, fills in its
 * rectangles and spacing, and then calls CreatePageEntries, so Awake has already run by then.
 * Start places the tab's click area, and a click there asks the parent BookManager to switch to
 * this page. ShowPage and HideEntries toggle all entries together.
 */
using UnityEngine;

public class PageManager : MonoBehaviour {
		
	public GameObject[] EntriesList;
	
	//Tab rectangle
	public Rect TabRect;
	private Rect SenseRect;
	
	//Icon rectangle
	public Rect IconRect;
	private Vector3 ViewPos;
	private float displayx;
	
	//spacing for the icons
	public float DisplaySpaceX;
	public float DisplaySpaceY;
	public float DisplaySpaceExtra;
	
	//Icon number checking
	private int levelIndex;
	private int currentLevel;
	private int challengeLevel;
	private bool isWaveLevel;
	
	public string DisplayText = "Element";
	
	private System.Collections.Generic.List<EntryManager> emList = new System.Collections.Generic.List<EntryManager>();
	
	private int RowNumber = 3;
	
	// Use this for initialization
	void Awake () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved progress both values
		// are 0.
		levelIndex = PlayerPrefs.GetInt("SNCompleted");
		currentLevel = Application.loadedLevel;
		challengeLevel = PlayerPrefs.GetInt("ChallengeLevelScore");
		isWaveLevel = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().isWaveLevel;
	}
	
	void Start () {
			
			ViewPos = Camera.main.WorldToViewportPoint(this.transform.position);
			displayx = ViewPos.x * Screen.width;
			
			SenseRect = new Rect(displayx, ViewPos.y * Screen.height - TabRect.height, TabRect.width, TabRect.height);
	}
	
	void Update () 
	{
	if(Input.GetMouseButtonDown(0))
		{
			if(SenseRect.Contains(Input.mousePosition))
			{
				// Expects the page's parent to hold the BookManager, as arranged in ShowBookPages.
				this.transform.parent.GetComponent<BookManager>().PageChange(this.gameObject);
			}
		}
	}
	
	public void CreatePageEntries()
	{
		Vector3 EntryPosition = new Vector3(IconRect.x, IconRect.y, -Camera.main.transform.position.z);
		float entrydistance = IconRect.width + DisplaySpaceX;
		
		for(int i = 0; i < EntriesList.Length; i++){
			// Entries fill rows of three. Each later row moves down by DisplaySpaceY and right by
			// half a step plus DisplaySpaceExtra. With a step of 100, an extra of 2 and a
			// DisplaySpaceY of 80, entry 4 lands at column 1, row 1, at x + 152 and y − 80.
			GameObject temppage = Instantiate(EntriesList[i], Camera.main.ScreenToWorldPoint(
				EntryPosition + new Vector3( entrydistance * (i % RowNumber) + (entrydistance/2+DisplaySpaceExtra) * Mathf.FloorToInt(i / RowNumber), 
				-DisplaySpaceY * Mathf.FloorToInt(i/RowNumber), 0)),this.transform.rotation) as GameObject;
			temppage.transform.parent = this.transform;
			EntryManager tempmanager = temppage.GetComponent<EntryManager>();
			tempmanager.CalledStart(IconRect, levelIndex, currentLevel, challengeLevel, isWaveLevel);
			emList.Add(tempmanager);
		}
	}
	
	public void ShowPage()
	{
		foreach(EntryManager em in emList){
			em.ShowEntry();
		}
		//reset more info display
		this.transform.root.GetComponent<MoreInfoManager>().DisplayStuff(null,null, null);
	}
	
	public void HideEntries()
	{
		foreach(EntryManager em in emList){
			em.HideEntry();
		}
	}
	
	public void RefreshSelectionRings()
	{
		EntryManager[] tempEMs = this.GetComponentsInChildren<EntryManager>();
		foreach(EntryManager tempEM in tempEMs)
		{
			tempEM.EntryLevelSelectionCheck();
		}
	}
		
	void OnDestroy()
	{
		emList.Clear();
	}
}
