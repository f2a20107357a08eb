/*
 * Builds the spell book screen. On Awake it centres a backdrop texture, fills the gaps at the
 * sides with two border textures, derives the tab and icon rectangles from the backdrop size, and
 * instantiates one page per PageList prefab. Each page receives those rectangles and lays out its
 * own entries, and the first page is shown at once. Pages call PageChange when their tab is
 * clicked, and the loadout calls RefreshSelectionOnCurrentPage after the loadout changes.
 */
using UnityEngine;

public class BookManager : MonoBehaviour {

	public GUITexture MenuBackdrop;
	private GameObject CurrentPage;
	private GameObject NewPage;
	public GameObject[] PageList;
	
	private Rect TabRect;
	private Rect IconRect;
	public Rect BackDropRect;
	public float TabSpacing = 10.0f;
	private float IconLength = 256f;
	
	public GUISkin skin;
	
	public GameObject menuBorderLeftPrefab;
	public GameObject menuBorderRightPrefab;
	
	private GameObject leftBorder;
	private GameObject rightBorder;
	
	private GUIScalingScript guiss;
	
	void Awake () {
		guiss = new GUIScalingScript ();

		GUITexture BackDropLoad = Instantiate (MenuBackdrop, new Vector3 (0, 0, -1), this.transform.rotation) as GUITexture;
		BackDropLoad.transform.parent = this.transform;
		
		BackDropRect = guiss.ScalingAspectRatioHeight(new Rect(0,0,1,1), BackDropLoad.pixelInset);
		// Centres the backdrop horizontally. For example, a 1024-wide screen and an 800-wide
		// backdrop give x = 112, which is also the width given to each side border.
		BackDropRect.x = (Screen.width - BackDropRect.width) / 2;
		BackDropLoad.pixelInset = BackDropRect;
		
		TabRect = new Rect (0.200f * BackDropRect.width + BackDropRect.x, 0.065f* Screen.height, 0.200f * BackDropRect.width, 0.107f * BackDropRect.height);
		
		// The borders are not parented to this object, so OnDestroy has to remove them explicitly.
		leftBorder = Instantiate (menuBorderLeftPrefab, new Vector3 (0, 0, -2), this.transform.rotation) as GameObject;
		leftBorder.guiTexture.pixelInset = new Rect (0, 0, BackDropRect.x, Screen.height);
		
		rightBorder = Instantiate (menuBorderRightPrefab, new Vector3 (0, 0, -2), this.transform.rotation) as GameObject;
		rightBorder.guiTexture.pixelInset = new Rect (BackDropRect.x + BackDropRect.width, 0, BackDropRect.x, Screen.height);
		
		IconRect = guiss.ScalingAspectRatioHeight (new Rect (0, 0, 0.14f, 0.19f), new Rect (0, 0, IconLength, IconLength));
		IconRect.x = BackDropRect.width * 0.32f + BackDropRect.x;
		IconRect.y = Screen.height - (BackDropRect.height * 0.172f);
		
		ShowBookPages();
		// PageList needs at least one prefab, because CurrentPage is only assigned inside the
		// ShowBookPages loop.
		CurrentPage.GetComponent<PageManager>().ShowPage();
	}
	
	void ShowBookPages()
	{
		// TabRect.y is measured from the top of the screen, so it is flipped to bottom-up screen
		// space before being turned into a world point.
		Vector3 TabPosition = new Vector3(TabRect.x, Screen.height - TabRect.y, -Camera.main.transform.position.z);
		bool isCurrentPage = false;
		float tabDistance = TabRect.width;
		
		for(int i = 0; i < PageList.Length; i++)
		{
			GameObject temppage = Instantiate(PageList[i], Camera.main.ScreenToWorldPoint(TabPosition), this.transform.rotation) as GameObject;
			temppage.transform.parent = this.transform;
			PageManager tempmanager = temppage.GetComponent<PageManager>();
			tempmanager.TabRect = TabRect;
			tempmanager.IconRect = IconRect;
			
			tempmanager.DisplaySpaceX = 0.0318f * BackDropRect.width;
			tempmanager.DisplaySpaceY = 0.178f * BackDropRect.height;
			tempmanager.DisplaySpaceExtra = 0.0027f * BackDropRect.width;
			
			tempmanager.CreatePageEntries();
			
			// Each later tab sits exactly one tab width to the right of the previous one, so the
			// tabs touch edge to edge.
			TabPosition.x += tabDistance;
			if(isCurrentPage == false)
			{
				CurrentPage = temppage;
				isCurrentPage = true;
			}
					
		}
		
	}
	
	public void PageChange(GameObject page)
	{
		// Clicking the tab of the page already shown does nothing.
		if(CurrentPage != page)
		{
			CurrentPage.GetComponent<PageManager>().HideEntries();
			
			page.GetComponent<PageManager>().ShowPage();
			CurrentPage = page;
		}
		
	}
	
	public void RefreshSelectionOnCurrentPage()
	{
		CurrentPage.GetComponent<PageManager>().RefreshSelectionRings();
	}
	
	void OnDestroy()
	{
		Destroy(leftBorder.gameObject);
		Destroy(rightBorder.gameObject);
	}
		
}
