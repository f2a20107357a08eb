/*
 * Runs one battle scene's HUD, pause menu and win/lose flow. Start finds the player avatar and
 * player controller by tag, builds scaled GUITexture HUD pieces parented under this object, then
 * calls AdditionalStart, which locks the player, controller and any tagged enemy until BattleStart
 * re-enables them after StartDelayTime. Update resizes the health and shield bars every frame and
 * handles Escape, while OnGUI draws buttons chosen by the isPaused, isPlayerDead, WeWin and
 * showMenuButtons flags. Deaths come in through ReportDeath and are routed to virtual Resolve
 * methods that subclasses extend. Retry reruns InitialiseValues and AdditionalStart, so both must
 * stay safe to call more than once.
 */
using UnityEngine;
using System.Collections;

public class GameHandler : MonoBehaviour {

	/// <summary>
	/// Scene loaded by LoadMainMenuFade, which serves both the main-menu button and
	/// MoveToNextLevel.
	/// </summary>
	public int menuSceneIndex;
	
	public GUISkin guiSkin;
	private GUIStyle displayStyle;

	protected GameObject PlayerAvatar;
	protected GameObject EnemyAvatar;

	public float StartDelayTime = 2f;

	private GameObject controller;

	private bool isPaused;
	protected bool gameActive;

	protected bool showMenuButtons;
	
	protected bool isPlayerDead;
	protected bool WeWin;
	
	/// <summary>
	/// Pause button area; Start first places it in pixelInset coordinates (origin bottom-left),
	/// then sets y to 0 so the same top-right corner works for GUI.Button (origin top-left).
	/// </summary>
	private Rect MenuBox;

	protected string roundTimeString;
	protected float roundTime;
	private Rect roundTimeRect;

	protected PlayerController pc;
	private AbilityUIHandler auih;

	public GameObject CountDownPrefab;

	private bool showHUD;
	public GUITexture HealthBarBackground;
	private Rect hbbRect;
	public GUITexture HealthBar, ShieldBar, MenuButton, ThumbRadialBackground, BlankGUITexture;
	private GUITexture PlayerHealthBar, PlayerShieldBar;
	/// <summary>
	/// Left x and full widths captured in Start after layout, so Update can shrink the player bars
	/// relative to their starting size.
	/// </summary>
	private float PlayerHealthBarXOffset, PlayerShieldBarXOffset;
	private GUITexture EnemyHealthBar, EnemyShieldBar;
	private float StartHealthBarWidth, StartShieldBarWidth;
	public System.Collections.Generic.List<GUITexture> hudElements = new System.Collections.Generic.List<GUITexture>();

	public GUITexture PauseMenuBackgroundPrefab;
	protected GUITexture PauseMenuBackground;

	private Rect ResumeButtonRect;
	private Rect SpellSelectButtonRect;
	protected Rect MainMenuButtonRect;

	public Texture2D DefeatedTexture, VictoryTexture, PausedTexture, ResumeTexture, SpellSelectTexture, MainMenuTexture, RetryTexture;

	protected Rect retryButtonRect;

	protected Texture2D pauseTitleTexture;
	protected Rect PauseTitleRect;

	protected Rect nextLevelRect;
	private Texture2D nextLevelTexture;

	protected bool ShowEnemyHealth;

	protected WizardHealthController playerwhc, enemywhc;
	protected WizardAIController waic;	//null by default, but set by child classes;

	protected GUITexture spellcasticon;

	/// <summary>
	/// Stays true unless Start finds the current level in its list; it only picks the texture of
	/// the next-level button.
	/// </summary>
	protected bool canNextLevel = true;

	private bool isPCPlatform;
	
	public bool setTraining;

	/// <summary>
	/// Called from Start and again from RestartBattleRoutine; it reads playerwhc, so Start assigns
	/// that field before calling it.
	/// </summary>
	public void InitialiseValues()
	{
		gameActive = false;
		isPaused = false;
		isPlayerDead = false;
		showHUD = true;
		showMenuButtons = false;
		WeWin = false;

		playerwhc.isPaused = false;		//avoid some netdeath errors
		playerwhc.GodMode = false;	//same

		pauseTitleTexture = PausedTexture;
	}

	// Use this for initialization
	void Start () {

		int currentLoadedLevel = Application.loadedLevel;
		// Levels listed here clear canNextLevel, so the victory button shows MainMenuTexture,
		// though it still calls MoveToNextLevel.
		int[] trainingLevelIndex = {23, 27, 28};
		for (int n = 0; n < trainingLevelIndex.Length; n++) {
			if (currentLoadedLevel == trainingLevelIndex[n])
			{
				canNextLevel = false;
				break;
			}
		}

		// Every platform other than iPhone and Android counts as PC, which changes what Escape
		// does while the menu is open.
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android){
			isPCPlatform = true;
		}

		PlayerAvatar = GameObject.FindWithTag("Player");
		playerwhc = PlayerAvatar.GetComponent<WizardHealthController>();

		controller = GameObject.FindWithTag("PlayerController");
		pc = controller.GetComponent<PlayerController>();
		auih = controller.GetComponent<AbilityUIHandler>();

		PlayerAvatar.GetComponent<WizardHealthController>().SetPatternShake();

		InitialiseValues();

		GUITexture tempGUI;
		GUIScalingScript guiscaler = new GUIScalingScript();
		
		
		//ThumbBg instantiation
		tempGUI = Instantiate(ThumbRadialBackground, new Vector3(0,0,-1),transform.rotation) as GUITexture;
		float thumbdim = PlayerPrefs.GetFloat("SelectionRadialSize");
		// The scaled width of the radial is handed to AbilityUIHandler so its input radius matches
		// the drawn texture.
		tempGUI.pixelInset = guiscaler.ScalingAspectRatioHeight( new Rect(0,0,thumbdim,thumbdim), tempGUI.pixelInset);
		GameObject.FindGameObjectWithTag("PlayerController").GetComponent<AbilityUIHandler>().SetRadialSize(tempGUI.pixelInset.width, gameObject);
		tempGUI.transform.parent = transform;
		hudElements.Add(tempGUI);

		//Menu button instantiation
		tempGUI = Instantiate(this.MenuButton, new Vector3(0,0,-1),transform.rotation) as GUITexture;
		float buttondim = PlayerPrefs.GetFloat("MenuIngameButtonSize");
		MenuBox = guiscaler.ScalingAspectRatioHeight( new Rect(0,1f,buttondim,buttondim), tempGUI.pixelInset);
		// Example: an 80-pixel-wide button on a 1280-wide screen gets x = 1200, flush with the
		// right edge.
		MenuBox.x = Screen.width - MenuBox.width;
		MenuBox.y -= MenuBox.height;
		tempGUI.pixelInset = MenuBox;
		tempGUI.transform.parent = transform;
		hudElements.Add(tempGUI);
		MenuBox.y = 0;

		//HealthBarBackground
		tempGUI = Instantiate(HealthBarBackground, new Vector3(0,0,0), transform.rotation) as GUITexture;
		tempGUI.transform.parent = transform;
		hudElements.Add(tempGUI);

		//Health Bars
		float width = Screen.width - MenuBox.width * 2;
		float aspect_adjusted_height = width / tempGUI.pixelInset.width * tempGUI.pixelInset.height;
		hbbRect = new Rect(MenuBox.width, Screen.height - aspect_adjusted_height, width, aspect_adjusted_height);
		tempGUI.pixelInset = hbbRect;

		//player
		PlayerHealthBar = Instantiate(HealthBar, new Vector3(0,0,-1), transform.rotation) as GUITexture;
		// Bars are positioned as fractions of hbbRect, with y measured down from the screen top so
		// they sit inside the background.
		PlayerHealthBar.pixelInset = new Rect(hbbRect.x + hbbRect.width * 0.0605f, Screen.height - hbbRect.height * 0.418f,
											  hbbRect.width * 0.38f, hbbRect.height * 0.399f);
		PlayerHealthBar.transform.parent = transform;
		hudElements.Add(PlayerHealthBar);
		PlayerHealthBarXOffset = PlayerHealthBar.pixelInset.x;
		StartHealthBarWidth = PlayerHealthBar.pixelInset.width;

		//enemy
		EnemyHealthBar = Instantiate(HealthBar, new Vector3(0,0,-1), transform.rotation) as GUITexture;
		EnemyHealthBar.pixelInset = new Rect(hbbRect.x + hbbRect.width * 0.557f, Screen.height - hbbRect.height * 0.418f,
											  hbbRect.width * 0.38f, hbbRect.height * 0.399f);
		EnemyHealthBar.transform.parent = transform;
		hudElements.Add(EnemyHealthBar);

		//Shield Bars
		//player
		PlayerShieldBar = Instantiate(ShieldBar, new Vector3(0,0,1), transform.rotation) as GUITexture;
		PlayerShieldBar.pixelInset = new Rect(hbbRect.x + hbbRect.width * 0.1505f, Screen.height - hbbRect.height * 0.471f,
											  hbbRect.width * 0.2825f, hbbRect.height * 0.13f);
		PlayerShieldBar.transform.parent = transform;
		hudElements.Add(PlayerShieldBar);
		PlayerShieldBarXOffset = PlayerShieldBar.pixelInset.x;
		StartShieldBarWidth = PlayerShieldBar.pixelInset.width;

		//enemy
		EnemyShieldBar = Instantiate(ShieldBar, new Vector3(0,0,1), transform.rotation) as GUITexture;
		EnemyShieldBar.pixelInset = new Rect(hbbRect.x + hbbRect.width * 0.566f, Screen.height - hbbRect.height * 0.471f,
											  hbbRect.width * 0.2825f, hbbRect.height * 0.13f);
		EnemyShieldBar.transform.parent = transform;
		hudElements.Add(EnemyShieldBar);

		//SpellCastingDisplay
		Rect spellicondim = new Rect(hbbRect.x + hbbRect.width * 0.447f, Screen.height - hbbRect.height * 0.981f,
		                             hbbRect.height * 0.983f, hbbRect.height * 0.983f);
		spellcasticon = Instantiate(BlankGUITexture, new Vector3(0,0,-1), transform.rotation) as GUITexture;
		spellcasticon.pixelInset = spellicondim;
		spellcasticon.transform.parent = transform;
		hudElements.Add(spellcasticon);

		// Hidden until Pause or a game-over coroutine turns it on.
		PauseMenuBackground = Instantiate(PauseMenuBackgroundPrefab, new Vector3(0, 0, 1), transform.rotation) as GUITexture;
		Rect bgrect =  guiscaler.ScalingAspectRatioHeight( new Rect(0,0,0.425f,0.87f), PauseMenuBackgroundPrefab.pixelInset);
		bgrect.x = Screen.width * 0.5f - bgrect.width * 0.5f;
		bgrect.y = Screen.height * 0.033f;
		PauseMenuBackground.pixelInset = bgrect;

		PauseMenuBackground.transform.parent = transform;
		PauseMenuBackground.enabled = false;

		// These rects are used by GUI.Button, so y is from the top; all three buttons share one
		// size and are centred on the background. Retry can reuse the resume rect because resume
		// is drawn only while the player is alive and paused, and retry only after death.
		ResumeButtonRect = new Rect(0, Screen.height - (bgrect.height * 0.699f) + bgrect.y, bgrect.width * 0.5213f, bgrect.height * 0.101f );
		ResumeButtonRect.x = bgrect.x + bgrect.width/2 - ResumeButtonRect.width/2;
		retryButtonRect = ResumeButtonRect;
		
		SpellSelectButtonRect = new Rect(0, Screen.height - (bgrect.height * 0.551f) + bgrect.y, bgrect.width * 0.5213f, bgrect.height * 0.101f );
		SpellSelectButtonRect.x = bgrect.x + bgrect.width/2 - SpellSelectButtonRect.width/2;

		MainMenuButtonRect = new Rect(0, Screen.height - (bgrect.height * 0.393f) + bgrect.y, bgrect.width * 0.5213f, bgrect.height * 0.101f );
		MainMenuButtonRect.x = bgrect.x + bgrect.width/2 - MainMenuButtonRect.width/2;

		PauseTitleRect = new Rect(0, Screen.height - (bgrect.height * 0.79f) - bgrect.y, bgrect.width * 0.73442f, bgrect.height * 0.141f );
		PauseTitleRect.x = bgrect.x + bgrect.width/2 - PauseTitleRect.width/2;

		//Next Levels
		nextLevelRect = new Rect(0f,0f,Screen.width * 0.3f, Screen.height * 0.15f);
		nextLevelRect.x = Screen.width * 0.9f - nextLevelRect.width;
		nextLevelRect.y = Screen.height * 0.95f - nextLevelRect.height;

		if (canNextLevel){
			nextLevelTexture = ResumeTexture;
		} else {
			nextLevelTexture = MainMenuTexture;
		}

		// GUIStyle is a class, so this refers to the skin's own box style, and the font set below
		// also changes that style in guiSkin.
		displayStyle = guiSkin.box;

		// 60% of screen width, centred; the font is picked for 70% of this rect's height.
		roundTimeRect = new Rect(0f,Screen.height * 0.15f,Screen.width * 0.6f, Screen.height * 0.1f);
		roundTimeRect.x = Screen.width/2 - roundTimeRect.width/2;
		displayStyle.font = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GUIFontManager>().GetFontSize(roundTimeRect.height * 0.7f);

		playerwhc.SetDamageReturnGameHandler(gameObject);

		AdditionalStart();
	}

	/// <summary>
	/// Runs at scene start and again after each retry. The enemy is optional: with no object tagged
	/// "Enemy", enemywhc and the enemy bars are left as they were.
	/// </summary>
	public virtual void AdditionalStart()
	{
		EnemyAvatar = GameObject.FindGameObjectWithTag("Enemy");
		if (EnemyAvatar != null)
		{
			enemywhc = EnemyAvatar.GetComponent<WizardHealthController>();
			enemywhc.isDisabled = true;
			enemywhc.isPaused = false;//avoid some netdeath errors
			enemywhc.SetDamageReturnGameHandler(gameObject);
			ShowEnemyHealth = true;
		}

        // Both sides and the controller stay locked through the countdown, until BattleStart
        // unlocks them.
        playerwhc.isDisabled = true;
		pc.isDisabled = true;
		
		GameObject countdown = Instantiate(CountDownPrefab, transform.position, transform.rotation) as GameObject;
		countdown.transform.parent = transform;

		gameObject.GetComponent<PlayerStatReportBattle>().CalledStart();

		StartCoroutine(BattleStart());
	}

	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so a pause during the countdown holds back the unlock
	/// until UnPause.
	/// </summary>
	protected IEnumerator BattleStart()
	{
		yield return new WaitForSeconds(StartDelayTime);

		playerwhc.isDisabled = false;
		pc.isDisabled = false;
        // AdditionalStart sets enemywhc only when an object tagged "Enemy" exists.
        if (enemywhc != null) enemywhc.isDisabled = false;

		// gameActive gates OnApplicationPause and is cleared by every end-of-round path.
		gameActive = true;

		//handle AI
		if (waic != null)
		{
            waic.ApplyAIDifficulty(0f, StartDelayTime);
            waic.BattleStart();
		}

	}

	public GUITexture GetSpellIcon()
	{
		return spellcasticon;
	}

	// Update is called once per frame
	void Update() {

		// After DestroyAttachedGUI clears showHUD, the bars are no longer updated and Escape is
		// ignored too.
		if (showHUD)
		{
			float tempWidth, tempXOffset;

			//PlayerHealthBar
			if (!isPlayerDead)
			{
				PlayerHealthBar.enabled = true;
				// Example: health 30 of MaxHealth 120 with a 400-pixel start width gives 100 wide
				// and offset 300, so the left end moves right and the bar empties toward its right
				// edge. Mathf.Max turns negative health into zero width.
				tempWidth = Mathf.Max(playerwhc.health/playerwhc.MaxHealth * StartHealthBarWidth , 0f);
				tempXOffset = StartHealthBarWidth - tempWidth;
				PlayerHealthBar.pixelInset = new Rect(PlayerHealthBarXOffset + tempXOffset ,PlayerHealthBar.pixelInset.y,
				                                      tempWidth , PlayerHealthBar.pixelInset.height);
				
				//PlayerShieldBar
				if (playerwhc.ShieldAccumulator <= 0f) PlayerShieldBar.enabled = false;
				else
				{
					PlayerShieldBar.enabled = true;
					tempWidth = Mathf.Max(playerwhc.ShieldAccumulator/playerwhc.ShieldAccumulatorMax * StartShieldBarWidth , 0f);
					PlayerShieldBar.pixelInset = new Rect(PlayerShieldBarXOffset + StartShieldBarWidth - tempWidth ,PlayerShieldBar.pixelInset.y,
				                                      tempWidth , PlayerShieldBar.pixelInset.height);
				}
			}
			else
			{
				PlayerHealthBar.enabled = false;
				PlayerShieldBar.enabled = false;
			}

			//EnemyHealthBar
			if (ShowEnemyHealth)
			{
				EnemyHealthBar.enabled = true;
				tempWidth = Mathf.Max(enemywhc.health/enemywhc.MaxHealth * StartHealthBarWidth , 0f);
				tempXOffset = StartHealthBarWidth - tempWidth;
				EnemyHealthBar.pixelInset = new Rect(EnemyHealthBar.pixelInset.x ,EnemyHealthBar.pixelInset.y,
				                                      tempWidth , EnemyHealthBar.pixelInset.height);
				
				//EnemyShieldBar
				if (enemywhc.ShieldAccumulator <= 0f) EnemyShieldBar.enabled = false;
				else 
				{
					EnemyShieldBar.enabled = true;
					tempWidth = Mathf.Max(enemywhc.ShieldAccumulator/enemywhc.ShieldAccumulatorMax * StartShieldBarWidth , 0f);
					EnemyShieldBar.pixelInset = new Rect(EnemyShieldBar.pixelInset.x ,EnemyShieldBar.pixelInset.y,
				                                         tempWidth , EnemyShieldBar.pixelInset.height);
				}
			}
			else
			{
				EnemyHealthBar.enabled = false;
				EnemyShieldBar.enabled = false;
			}
			
			// With the menu open and no win: mobile goes to the main menu, PC unpauses unless the
			// player is dead. With no menu open, a live, unpaused, unwon player pauses.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (showMenuButtons)
				{
					if (!WeWin)
					{
						if (!isPCPlatform) LoadMainMenu();
						else if (!isPlayerDead) UnPause ();
					}
				}
				else if (!isPlayerDead && !isPaused && !WeWin) Pause();
			}
		}
	}
	
	/// <summary>
	/// Only pauses while gameActive, so suspending during the countdown or a game-over screen
	/// leaves state alone; resuming the app does not unpause.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (gameActive)
			{
				isPaused = true;
				Pause();
			}
		}
	}

	/// <summary>
	/// The pause button is drawn with an empty label over the instantiated menu-button texture,
	/// acting as its hit area. Once the player is dead, neither pause nor resume is drawn.
	/// </summary>
	protected virtual void OnGUI()
	{
		
		GUI.skin = guiSkin;
		
		if (!isPlayerDead)	//this way, the player can't pause/unpause the game after the win screen;
		{
			if (!isPaused)
			{
				if (!WeWin)
				{
					if (GUI.Button(MenuBox, string.Empty))
					{
						Pause();
					}
				}
			}
			else if (GUI.Button(ResumeButtonRect, ResumeTexture))
			{
				UnPause();
			}
		}

		if (showMenuButtons)
		{
			GUI.Box(PauseTitleRect, pauseTitleTexture);
			if (!WeWin)
			{
				// Training mode hides spell select and retry, leaving only the main-menu button.
				if (!setTraining) {
					if (GUI.Button(SpellSelectButtonRect, SpellSelectTexture))
					{
						// The coroutine starts before UnPause, but UnPause restores timeScale in
						// the same frame, so its scaled waits do run.
						StartCoroutine(SpellBookMoveDelay());
						UnPause ();
					}
					
					if (isPlayerDead && GUI.Button(retryButtonRect, RetryTexture))
					{
						RestartBattle();
						UnPause ();
					}
				}
				
				if (GUI.Button(MainMenuButtonRect, MainMenuTexture))
				{
					LoadMainMenu();
				}
			}
			else
			{
				// Victory screen: round time text plus the next-level button; the pause-menu
				// buttons are not drawn.
				GUI.Box(roundTimeRect, roundTimeString, displayStyle);
				if (GUI.Button(nextLevelRect, nextLevelTexture))
				{
					MoveToNextLevel();
				}
			}
		}
	}

	/// <summary>
	/// Setting timeScale to 0 freezes scaled-time coroutines and physics; isPaused makes OnGUI draw
	/// the resume button in place of the pause button.
	/// </summary>
	public void Pause()
	{
		isPaused = true;
		Time.timeScale = 0f;
		pc.isDisabled = true;
		auih.isPaused = true;
		showMenuButtons = true;
		PauseMenuBackground.enabled = true;
	}

	/// <summary>
	/// Does not look at isPlayerDead, so buttons on the defeat screen that call it also hide that
	/// menu.
	/// </summary>
	public void UnPause()
	{
		Time.timeScale = 1f;
		isPaused = false;
		pc.isDisabled = false;
		auih.isPaused = false;
		showMenuButtons = false;
		PauseMenuBackground.enabled = false;
	}

	/// <summary>
	/// UnPause runs first because the WaitForSeconds in LoadMainMenuFade would never finish at
	/// timeScale 0; the delay is 1/fadeSpeed, e.g. a fadeSpeed of 2 gives 0.5 s. God mode on both
	/// wizards blocks damage during the fade.
	/// </summary>
	protected virtual void LoadMainMenu()
	{
		CameraFade fader = Camera.main.GetComponent<CameraFade>();
		fader.FadeOut (0.8f);
		GameObject.FindGameObjectWithTag("Music").GetComponent<AudioManager>().FadeAudioOut();
		
		UnPause();
		StartCoroutine(LoadMainMenuFade(1/fader.fadeSpeed));

		playerwhc.GodMode = true;
		playerwhc.isPaused = true; //avoid some netdeath errors
		if (enemywhc != null) {
			enemywhc.GodMode = true;
			enemywhc.isPaused = true; //same
		}
	}

	protected virtual IEnumerator LoadMainMenuFade(float delay)
	{
		yield return new WaitForSeconds(delay);
		Camera.mainCamera.GetComponent<CameraFade>().TurnOff();
		Application.LoadLevel(menuSceneIndex);
	}

	/// <summary>
	/// Any tag other than "Player" counts as an enemy death; the enemy bars are hidden before the
	/// subclass hook runs. The "GameRef" object is passed on as ResolvePlayerDeath's argument.
	/// </summary>
	public void ReportDeath(string Tag, GameObject deadavatar)
	{
		GameObject gamelogic = GameObject.FindGameObjectWithTag("GameRef");
		if (Tag == "Player")
		{
			ResolvePlayerDeath(gamelogic);
		}
		else
		{
			ShowEnemyHealth = false;
			ResolveEnemyDeath (deadavatar);
		}
	}

	/// <summary>
	/// Waits 1.5 s with the screen faded out, then fades in and switches to spell selection.
	/// </summary>
	private IEnumerator SpellBookMoveDelay()
	{
		Camera.main.GetComponent<CameraFade>().FadeOut(0.8f);
		yield return new WaitForSeconds(1.5f);
		Camera.main.GetComponent<CameraFade>().FadeIn(0.8f);
		MoveGameToSpellSelect();
	}


	/// <summary>
	/// Ends the round, clears projectiles and ability state, resets the player's health controller
	/// and tokens, then restarts and refills the spell book with this controller.
	/// </summary>
	public virtual void MoveGameToSpellSelect()
	{
		gameActive = false;
		DestroyAttachedProjectiles();
		controller.GetComponent<AbilityUIHandler>().AbilityCleanup();
		pc.isDisabled = true;
        GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().GoToGamestate(2);
		playerwhc.ZeroValues(false);

		PlayerAvatar.GetComponentInChildren<PlayerSpellTokenHandler>().ResetTokenHandler();

		LoadoutManager lm = GameObject.FindGameObjectWithTag("SpellBook").GetComponent<LoadoutManager>();

		lm.CalledStart();
		lm.RepopulateBook(controller);
	}

	//handled child class specific death report results;
	public virtual void ResolveEnemyDeath (GameObject deadavatar)
	{}
	
	/// <summary>
	/// Stops the AI, clears projectiles without the runner kill, freezes the enemy in god mode, and
	/// shows the defeat menu after 3 s.
	/// </summary>
	public virtual void ResolvePlayerDeath (GameObject gameref)
	{
		if (waic != null ) 	waic.BattleEnd(true);

		gameActive = false;
		DestroyAttachedProjectiles(false);
		isPlayerDead = true;
		GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>().DisableWand();
		enemywhc.isDisabled = true;
		enemywhc.GodMode = true;
		StartCoroutine(GameOverDelayLose(3f));
	}

	/// <summary>
	/// Clearing the list after destroying avoids keeping references to destroyed objects.
	/// </summary>
	public void DestroyAttachedGUI()
	{
		showHUD = false;
		foreach(GUITexture temp in hudElements)
		{
			Destroy(temp.gameObject);
		}
		hudElements.Clear();
	}

	/// <summary>
	/// The no-argument form passes true to ClearProjectiles, unlike the death path, which passes
	/// false.
	/// </summary>
	public void DestroyAttachedProjectiles()
	{
		DestroyAttachedProjectiles(true);
	}

	public void DestroyAttachedProjectiles(bool killrunners)
	{
		GameObject.FindGameObjectWithTag("ProjectileContainer").GetComponent<ProjectileContainerHandler>().ClearProjectiles(killrunners);
	}

	/// <summary>
	/// Defeat music starts at once; the menu with DefeatedTexture appears only after the delay.
	/// </summary>
	private IEnumerator GameOverDelayLose(float delay)
	{
		GameObject.FindGameObjectWithTag("Music").GetComponent<AudioManager>().DefeatMusic();

		yield return new WaitForSeconds(delay);
		showMenuButtons = true;
		pauseTitleTexture = DefeatedTexture;	
		PauseMenuBackground.enabled = true;
	}

	/// <summary>
	/// Moves the main-menu button to the bottom-right corner; WeWin then blocks the pause button
	/// and Escape pausing.
	/// </summary>
	public void GameOverWin()
	{
		GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs(PlayerAvatar);


		StartCoroutine(GameOverDelayWin(3f));
		MainMenuButtonRect.y = Screen.height * 0.95f - MainMenuButtonRect.height;
		MainMenuButtonRect.x = Screen.width * 0.85f - MainMenuButtonRect.width;

		WeWin = true;
		gameActive = false;
	}
	
	/// <summary>
	/// About 3 s, then a fade-out and 1/0.6 ≈ 1.67 s more before stats are reported and the victory
	/// screen is shown. Example: roundTime 125.4 formats as "Round Time:  02 : 05".
	/// </summary>
	private IEnumerator GameOverDelayWin(float delay)
	{
		GameObject.FindGameObjectWithTag("Music").GetComponent<AudioManager>().VictoryMusic();

		yield return new WaitForSeconds(delay);
		Camera.main.GetComponent<CameraFade>().FadeOut(0.6f, 5);
		yield return new WaitForSeconds(1f/0.6f);
		//stats
		gameObject.GetComponent<PlayerStatReportBattle>().ReportStats();
		if (!gameObject.GetComponent<PlayerStatReportBattle>().isTraining) {
			GameObject.FindGameObjectWithTag("GameRef").GetComponent<PlayerStatReportUnlock>().ReportUnlock(nextLevelRect);
		}
		
		showMenuButtons = true;
		pauseTitleTexture = VictoryTexture;
		PauseTitleRect.y = Screen.height * 0.05f;
		PauseMenuBackground.enabled = true;
		roundTimeString = string.Format("Round Time:  {0:00} : {1:00}", Mathf.Floor(roundTime/60f), Mathf.Floor(roundTime%60f));
	}

	/// <summary>
	/// Clears the reported stats and unlock report, then loads menuSceneIndex after 0.6 s, the same
	/// scene LoadMainMenu uses.
	/// </summary>
	public virtual void MoveToNextLevel()
	{
		showMenuButtons = false;
		gameObject.GetComponent<PlayerStatReportBattle>().RemoveStats();
		if (!gameObject.GetComponent<PlayerStatReportBattle>().isTraining) {
			GameObject.FindGameObjectWithTag("GameRef").GetComponent<PlayerStatReportUnlock>().RemoveReport();
		}
		StartCoroutine(LoadMainMenuFade(0.6f));
	}

	/// <summary>
	/// Called from OnGUI just before UnPause, which restores timeScale so this routine's scaled
	/// waits can finish.
	/// </summary>
	private void RestartBattle()
	{
		StartCoroutine(RestartBattleRoutine());
	}

	/// <summary>
	/// Fade out, clear the runner and projectiles, strip buffs, reset both wizards and the HUD
	/// state, fade in, then after about 3.3 s in total rerun AdditionalStart for a fresh countdown.
	/// </summary>
	private IEnumerator RestartBattleRoutine()
	{
		//transition
		CameraFade cf = Camera.mainCamera.GetComponent<CameraFade>();
		cf.FadeOut(0.8f);
		yield return new WaitForSeconds(0.8f);

		//kill golem runners;
        GameObject golemGO = GameObject.FindGameObjectWithTag("Runner");
        // Removing the runner also hides the enemy bars, and AdditionalStart turns them back on if
        // an "Enemy" object exists.
        if (golemGO != null) RemoveGolem(golemGO);

        DestroyAttachedProjectiles();
        yield return new WaitForSeconds(1.5f);

        //kill Buffs
        GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs(PlayerAvatar);

        //reset Player
		playerwhc.ZeroValues(false);
		PlayerAvatar.GetComponentInChildren<PlayerSpellTokenHandler>().RenewTokens();
		//reset Enemy
		ResetEnemy();

		spellcasticon.texture = null;	//remove any possible sprite overlay;

		//transition back
		cf.FadeIn (0.8f);

		// Clears isPlayerDead, WeWin and the menu flags and restores the paused title, so the
		// defeat menu vanishes before the new countdown.
		InitialiseValues();
		
		gameObject.GetComponent<PlayerStatReportBattle>().ZeroStats();
		
		yield return new WaitForSeconds(1f);

		AdditionalStart();
        GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().AudioPlayBattleMusic();
	}

	/// <summary>
	/// Virtual so subclasses with other enemy setups can reset their own way; the base version
	/// strips buffs and resets enemywhc.
	/// </summary>
	protected virtual void ResetEnemy()
	{
		GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs(EnemyAvatar);
		enemywhc.ZeroValues(false);
	}

	/// <summary>
	/// Lets other components ask whether the round is live, i.e. after the countdown and before any
	/// end, pause aside.
	/// </summary>
	public bool GetActive()
	{
		return gameActive;
	}

	/// <summary>
	/// Hides the enemy bars as well, since the runner counts as the shown enemy;
	/// golemobj.gameObject is the object itself.
	/// </summary>
	protected void RemoveGolem(GameObject golemobj)
	{
		ShowEnemyHealth = false;
		Destroy(golemobj.gameObject);
	}
}
