/*
 * Builds the main menu scene: a camera that flies between waypoints, the home buttons, and one
 * submenu per waypoint, each a controller object with its buttons. The camera sits at z -10 and
 * every button and display lies on z 0, so everything is seen face on. Buttons find their work
 * through the fields set here: a waypoint to fly to, a control object and direction to step
 * through, or a scene index to load. The builder helpers at the end stack on each other: Back
 * calls Nav, and Nav, LoadButton and Link all call Button.
 */
using UnityEngine;
using static Build;

// Scene 29: the main menu. The camera starts at the home buttons (z 0, seen from z -10) and flies
// to each submenu, laid out 30 apart along x (the level grid below the story list) so that only one
// is in view at a time.
public static partial class Scenes
{
	/// <summary>
	/// Runs during static initialisation and puts MainMenu.Make into the scene table under index
	/// 29; the field only holds Register's true.
	/// </summary>
	static bool mainMenu = Register(29, 29, MainMenu.Make);
}

static class MainMenu
{
	/// <summary>
	/// The scene index Scenes.Make passes in is not used.
	/// </summary>
	public static void Make(int n)
	{
		// The story text and the challenge score display share this one skin.
		GUISkin guiSkin = new GUISkin();
		GameObject cam = MainCamera(new Vector3(0, 0, -10));
		GameObject ui = Obj("MenuInterface");
		MenuInterface mi = Add<MenuInterface>(ui);
		mi.mainCam = cam.GetComponent<Camera>();
		mi.pollPeriod = 0.2f;
		mi.initialPollTimeout = 0.5f;
		CameraMenuMover mover = Add<CameraMenuMover>(cam);
		// Links the mover to the menu interface object.
		mover.menuInterfaceObj = ui;
		// Near the waypoint the camera moves at maxSpeed, slow enough for a 1/60 s step to land
		// within distThreshold; far off at minSpeed.
		mover.maxSpeed = 1f;
		mover.minSpeed = 120f;
		Add<CameraShake>(cam);
		Fade(cam);
		Fx.Backdrop();
		// The four fonts match the size range: from 8 to 32 in steps of 8 gives (32 - 8) / 8 + 1 =
		// 4 sizes.
		GUIFontManager fonts = Add<GUIFontManager>(cam);
		fonts.guiFontStoragePrefab = Prefab("GUIFontStorage");
		// The storage component goes on the prefab object itself, which the font manager holds.
		GUIFontStorage storage = Add<GUIFontStorage>(fonts.guiFontStoragePrefab);
		storage.fontSizes = new[] { Font("fontSizes8"), Font("fontSizes16"), Font("fontSizes24"), Font("fontSizes32") };
		storage.minFontSize = 8;
		storage.maxFontSize = 32;
		storage.incrementValue = 8;

		// The tutorial and quit buttons take this object as their boom box.
		GameObject music = Obj("Music", null, "Music");
		AudioManagerMenu boomBox = Add<AudioManagerMenu>(music);
		boomBox.buttonClickSound = Clip("buttonClickSound", 0.2f);
		boomBox.buttonSlideSound = Clip("buttonSlideSound", 0.3f);
		Add<AudioSource>(music).clip = Clip("menuMusic", 60f);
		GameObject load = Obj("LoadScreen");
		// The load screen starts disabled.
		Add<LoadScreen>(load).enabled = false;
		GuiTexture(load, "LoadScreen", false);

		// Each waypoint is a camera position: z -10 faces the z 0 plane, x steps by 30 per
		// submenu, and the grid sits 20 below the story list.
		GameObject home = Obj("HomeWaypoint", null, new Vector3(0, 0, -10));
		GameObject storyWP = Obj("StoryWaypoint", null, new Vector3(30, 0, -10));
		GameObject gridWP = Obj("GridWaypoint", null, new Vector3(30, -20, -10));
		GameObject trainingWP = Obj("TrainingWaypoint", null, new Vector3(60, 0, -10));
		GameObject challengeWP = Obj("ChallengeWaypoint", null, new Vector3(90, 0, -10));
		GameObject achievementsWP = Obj("AchievementsWaypoint", null, new Vector3(120, 0, -10));
		GameObject newsWP = Obj("NewsWaypoint", null, new Vector3(150, 0, -10));

		// Home.
		Nav<MenuNavButton>("Story", -4, 3, null, 0).waypoint = storyWP;
		Nav<MenuNavButton>("Training", 0, 3, null, 0).waypoint = trainingWP;
		Nav<MenuNavButton>("Challenge", 4, 3, null, 0).waypoint = challengeWP;
		// Built with Button, not Nav, so it gets no sink settings.
		Button<AchievementsButton>("Achievements", -4, 1).waypoint = achievementsWP;
		Nav<MenuNavButton>("News", 0, 1, null, 0).waypoint = newsWP;
		TutorialButton tutorial = Nav<TutorialButton>("Tutorial", 4, 1, null, 0);
		tutorial.boomBox = music;
		tutorial.instructionSceneIndex = 30;
		Add<TextMesh>(Obj("Label", Button<ToggleDiffButton>("Difficulty", -4, -1).gameObject, Vector3.zero)).text = "Easy";
		MuteButton mute = Button<MuteButton>("Mute", 0, -1);
		// Placed below the bottom row of home buttons.
		mute.muteEffect = Obj("MuteEffect", null, new Vector3(0, -2, 0));
		Look(mute.muteEffect, "muteEffect");
		Nav<QuitButton>("Quit", 4, -1, null, 0).boomBox = music;

		// Story list and its level grid.
		GameObject storyList = Obj("StoryList");
		StoryMenuController story = Add<StoryMenuController>(storyList);
		// Story entries take level indices 0 to 22.
		story.levelList = new GameObject[23];
		for (int i = 0; i < 23; i++)
		{
			StoryMenuLevel level = Add<StoryMenuLevel>(Obj("Level" + i, storyList));
			level.levelText = "levelText" + i;
			level.levelImage = Tex("levelImage" + i);
			level.thumbLevelImage = Tex("thumbLevelImage" + i);
			level.levelIndex = i;
			level.locked = i == 0;
			story.levelList[i] = level.gameObject;
		}
		// The preview, the text and its boundary are all centred on x 30, the story waypoint: the
		// text runs from x 24 to x 36.
		story.levelPreview = Obj("StoryPreview", null, new Vector3(30, 1.5f, 0));
		Look(story.levelPreview, "levelPreview");
		story.levelText = Text("StoryText", 24, -1, guiSkin);
		story.levelTextBoundary = Obj("StoryTextEnd", null, new Vector3(36, -1, 0));
		story.maxDemoLevel = 2;
		story.demoText = "demoText";
		// Both arrows step the story list, -1 back and 1 forward.
		story.scrollBackButton = Nav<StoryMenuSelectButton>("StoryPrev", 25, 4, storyList, -1).gameObject;
		story.scrollForwardButton = Nav<StoryMenuSelectButton>("StoryNext", 35, 4, storyList, 1).gameObject;
		// Starts level 1 and is handed the story text object.
		story.startButton = LoadButton("StoryStart", 35, -4, 1, story.levelText);
		Back("StoryBack", 25, -4, home);

		GameObject grid = Obj("LevelSelect");
		GameObject[] boxes = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Boxes at x = 24.4 + 2.8i, that is 24.4, 27.2, 30, 32.8 and 35.6, put the middle one
			// at the grid's centre, x 30.
			LevelSelectButton box = Button<LevelSelectButton>("Grid" + (i + 1), 24.4f + 2.8f * i, -19);
			box.storyController = storyList;
			// Each box points back at the story view and at the story controller.
			box.waypoint = storyWP;
			Look(Obj("Thumb", box.gameObject, new Vector3(0, 1.2f, 0), "LevelSelectPreview"), "thumb");
			boxes[i] = box.gameObject;
		}
		LevelSelectController select = Add<LevelSelectController>(grid);
		select.storyController = storyList;
		select.levelSelBoxes = boxes;
		select.storyDummyEntries = 1;
		select.scrollBackButton = Nav<LevelSelectNavButton>("GridPrev", 25, -16, grid, -1).gameObject;
		select.scrollForwardButton = Nav<LevelSelectNavButton>("GridNext", 35, -16, grid, 1).gameObject;
		Back("GridBack", 25, -24, storyWP);
		// Sits between the story back and start buttons and holds both controllers the grid needs.
		StorySubMenuButton toGrid = Nav<StorySubMenuButton>("LevelGrid", 30, -4, null, 0);
		toGrid.waypoint = gridWP;
		toGrid.storyMenuController = storyList;
		toGrid.levelSelectController = grid;

		// Training list.
		GameObject trainingList = Obj("TrainingList");
		TrainingController training = Add<TrainingController>(trainingList);
		training.levelList = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Training entries use level indices 24 to 28, after the 23 story indices, and are
			// never locked.
			StoryMenuLevel level = Add<StoryMenuLevel>(Obj("Training" + (24 + i), trainingList));
			level.levelImage = Tex("levelImage" + (24 + i));
			level.levelIndex = 24 + i;
			level.locked = false;
			training.levelList[i] = level.gameObject;
		}
		training.levelPreview = Obj("TrainingPreview", null, new Vector3(60, 1.5f, 0));
		Look(training.levelPreview, "levelPreview");
		training.scrollBackButton = Nav<TrainingNavButton>("TrainingPrev", 55, 4, trainingList, -1).gameObject;
		training.scrollForwardButton = Nav<TrainingNavButton>("TrainingNext", 65, 4, trainingList, 1).gameObject;
		// Starts level 24, the first training index, with no description text.
		training.startButton = LoadButton("TrainingStart", 65, -4, 24, null);
		Back("TrainingBack", 55, -4, home);

		// Challenge: instruction pages, the best score, the start.
		GameObject challengeList = Obj("ChallengeList");
		ChallengeController challenge = Add<ChallengeController>(challengeList);
		// Three instruction textures for the controller's arrows to page through.
		challenge.challengeInstructions = new[] { Tex("challengeInstructions0"), Tex("challengeInstructions1"), Tex("challengeInstructions2") };
		// The score text spans x 86 to x 94, centred on the challenge waypoint at 90.
		challenge.challengeText = Text("ChallengeScore", 86, -1, guiSkin);
		challenge.challengeTextBoundary = Obj("ChallengeScoreEnd", null, new Vector3(94, -1, 0));
		challenge.levelPreview = Obj("ChallengePreview", null, new Vector3(90, 1.5f, 0));
		Look(challenge.levelPreview, "levelPreview");
		challenge.scrollBackButton = Nav<ChallengeNavButton>("ChallengePrev", 85, 4, challengeList, -1).gameObject;
		challenge.scrollForwardButton = Nav<ChallengeNavButton>("ChallengeNext", 95, 4, challengeList, 1).gameObject;
		// One start button fills both start fields; it loads index 23, between the story and
		// training indices.
		challenge.challengeStartButton = challenge.startButton = LoadButton("ChallengeStart", 95, -4, 23, challenge.challengeText);
		Back("ChallengeBack", 85, -4, home);

		// Achievements: five boxes of names.
		GameObject achievementList = Obj("AchievementList");
		AchivementController achievements = Add<AchivementController>(achievementList);
		// Ten names are shared among five display boxes.
		achievements.achievementName = new string[10];
		achievements.achievementBoxes = new GameObject[5];
		for (int i = 0; i < 10; i++) achievements.achievementName[i] = "achievementName" + i;
		for (int i = 0; i < 5; i++)
		{
			// Boxes step down from y 2.5 to y -1.5, one unit apart.
			achievements.achievementBoxes[i] = Obj("Achievement" + (i + 1), null, new Vector3(120, 2.5f - i, 0));
			Add<TextMesh>(Obj("Name", achievements.achievementBoxes[i], Vector3.zero));
		}
		AchievementsNavButton prev = Button<AchievementsNavButton>("AchievementsPrev", 115, 4);
		prev.control = achievementList;
		prev.direction = -1;
		// Only the back arrow's direction is set here.
		Button<AchievementsNavButton>("AchievementsNext", 125, 4).control = achievementList;
		Back("AchievementsBack", 115, -4, home);

		// News: two links and the confirm dialog (the controller's children).
		GameObject newsDialog = Obj("NewsDialog");
		NewsController news = Add<NewsController>(newsDialog);
		Add<AudioSource>(newsDialog).clip = Clip("newsClick");
		// The two links sit either side of the news waypoint at x 150.
		news.newsMain = Link("NewsMain", 147, 1, "https://news.example/main", newsDialog);
		news.newsSideBar = Link("NewsSideBar", 153, 1, "https://news.example/sidebar", newsDialog);
		news.mainBackButton = Back("NewsBack", 145, -4, home).gameObject;
		NewsConfirmButton confirm = Button<NewsConfirmButton>("NewsConfirm", 148, -2);
		confirm.newsController = newsDialog;
		// Parented after it is built, since Button always creates its objects at the root.
		confirm.transform.parent = newsDialog.transform;
		NewsAbortButton abort = Button<NewsAbortButton>("NewsAbort", 152, -2);
		abort.newsController = newsDialog;
		abort.transform.parent = newsDialog.transform;

		// Takes the three list controllers and the demo texture, and copies the host's demo flag.
		PlayerPrefSets prefs = Add<PlayerPrefSets>(Obj("PlayerPrefSets"));
		prefs.storyMenuController = storyList;
		prefs.trainingMenuController = trainingList;
		prefs.challengeMenuController = challengeList;
		prefs.demoTextureGameObject = Obj("DemoTexture", null, new Vector3(0, 5, 0));
		// The demo texture starts with its renderer disabled.
		Look(prefs.demoTextureGameObject, "demoTexture").enabled = false;
		prefs.isDemoMode = Host.demo;
	}

	// A 3D button at (x, y) on the z 0 plane: the script, its look (buttonMaterials: 0 locked,
	// 1 unlocked), a collider.
	static T Button<T>(string name, float x, float y) where T : MenuButton
	{
		// Every button is tagged MenuButtons.
		GameObject go = Obj(name, null, new Vector3(x, y, 0), "MenuButtons");
		T b = Add<T>(go);
		b.buttonMaterials = new[] { Mat("buttonMaterials0"), Mat("buttonMaterials1") };
		// The renderer starts on material 1, the unlocked look.
		Add<Renderer>(go).sharedMaterials = new[] { b.buttonMaterials[1] };
		// Box collider, 2.4 wide, 0.8 high and 0.2 deep.
		Box(go, new Vector3(2.4f, 0.8f, 0.2f));
		return b;
	}

	// A button that sinks and rises before it acts.
	static T Nav<T>(string name, float x, float y, GameObject control, int direction) where T : NavButton
	{
		T b = Button<T>(name, x, y);
		b.control = control;
		b.direction = direction;
		// All Nav buttons share these sink settings.
		b.buttonSinkSpeed = 10f;
		b.buttonSinkDelay = 0.15f;
		b.buttonSinkDistance = 0.5f;
		return b;
	}

	static MenuNavButton Back(string name, float x, float y, GameObject waypoint)
	{
		// A back button has no control object and direction 0; only its waypoint and the back flag
		// matter.
		MenuNavButton b = Nav<MenuNavButton>(name, x, y, null, 0);
		b.waypoint = waypoint;
		b.isBackButton = true;
		return b;
	}

	// A start button with its padlock (shown when locked) and its text, whose material shows the lock.
	static GameObject LoadButton(string name, float x, float y, int levelIndex, GameObject levelDescText)
	{
		SceneLoadButton b = Button<SceneLoadButton>(name, x, y);
		b.levelIndex = levelIndex;
		b.levelDescText = levelDescText;
		// Placed left of the label and 0.2 nearer the camera, and hidden until the level is
		// locked.
		b.padLock = Obj("PadLock", b.gameObject, new Vector3(-1, 0, -0.2f));
		Look(b.padLock, "padLock");
		b.padLock.SetActive(false);
		b.buttonText = Obj("ButtonText", b.gameObject, new Vector3(0, 0, -0.2f));
		// The label renderer starts on the unlocked material, the same one the button uses.
		Add<Renderer>(b.buttonText).sharedMaterials = new[] { b.buttonMaterials[1] };
		return b.gameObject;
	}

	// Text drawn from this point rightwards to its boundary object.
	static GameObject Text(string name, float x, float y, GUISkin guiSkin)
	{
		GameObject go = Obj(name, null, new Vector3(x, y, 0));
		// The text display takes the skin passed in.
		Add<GUITextDisplayScript>(go).guiSkin = guiSkin;
		return go;
	}

	static GameObject Link(string name, float x, float y, string url, GameObject newsController)
	{
		// Each link stores the news controller along with its address.
		WebLinkButton b = Button<WebLinkButton>(name, x, y);
		b.webURL = url;
		b.newsController = newsController;
		return b.gameObject;
	}
}
