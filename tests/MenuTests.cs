/*
 * Tests the main menu, scene 29, through the host: the prefs it writes on launch, the buttons that
 * fly the camera to each submenu, and the lists, grid and dialogs found there. Menu starts a host
 * on the given prefs and loads the menu; Go clicks a button and waits 3.5 s before showing. The
 * Line, Visible and Locked helpers read single object lines from the show output. A few tests
 * build bare scenes with the Build helpers instead of using the host.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Build;
using static RuleScene;

public class MenuTests
{
	/// <summary>
	/// A profile that has already been run, so launching writes only the aspect flag.
	/// </summary>
	const string Played = "FirstEverRun int 1\n";

	static Game Menu(string prefs = Played, params string[] options)
	{
		Game game = new Game(prefs, options);
		game.Run("load 29");
		return game;
	}

	// Clicks a button and waits out its press, the camera's flight and its shake.
	static string Go(Game game, string button) { return game.Run("click " + button, "wait 3.5", "show"); }

	// The show line of an object ("" if it is not listed).
	static string Line(string shown, string name)
	{
		// The trailing space in the prefix stops "Story" from matching the "StoryBack" line.
		foreach (string line in shown.Split('\n'))
			if (line.StartsWith("object " + name + " ")) return line;
		return "";
	}

	static bool Visible(string shown, string name) { return Line(shown, name).EndsWith(" visible"); }
	/// <summary>
	/// Arrows built here show buttonMaterials1 while unlocked, so buttonMaterials0 marks the locked
	/// look.
	/// </summary>
	static bool Locked(string shown, string name) { return Line(shown, name).Contains("buttonMaterials0"); }
	static float CameraX { get { return Camera.main.transform.position.x; } }

	[Fact]
	public void FirstRunWritesTheProfileAndTheStoryKeys()
	{
		// Empty prefs make this a first run; the prefs command prints what the menu stored.
		Game game = new Game();
		string prefs = game.Run("load 29", "prefs");
		foreach (string key in new[] { "PatternScaleValue float 0.5", "NodeScaleValues float 1", "SelectionRadialSize float 0.38",
			"MenuIngameButtonSize float 0.15", "TrainingTabSize float 0.3", "ChallengeTabSize float 0.2", "StoryLevelIndex int 0",
			"ChallengeLevelScore int 0", "TrainingLevelIndex int 0", "SNCompleted int 0", "SN01 int 0", "SN23 int 0",
			"FirstEverRun int 1", "SmallAspectRatio int 1" })
			Assert.Contains(key, prefs);
		// The story keys run up to SN23 and no further.
		Assert.DoesNotContain("SN24", prefs);
	}

	[Fact]
	public void FirstRunOnATouchScreenSizesTheLayoutByItsInches()
	{
		// 4 x 2.5 inches: patterns at their largest, bigger nodes, nothing capped.
		string phone = new Game("", "--platform", "Android", "--screen", "1280x800", "--dpi", "320").Run("load 29", "prefs");
		Assert.Contains("PatternScaleValue float 0.6", phone);
		Assert.Contains("NodeScaleValues float 1.45", phone);
		Assert.Contains("SelectionRadialSize float 0.38", phone);
		Assert.Contains("SmallAspectRatio int 0", phone);
		// The same on an iPhone, whose screen reports its dpi.
		string iphone = new Game("", "--platform", "IPhonePlayer", "--screen", "1280x800", "--dpi", "320").Run("load 29", "prefs");
		Assert.Contains("NodeScaleValues float 1.45", iphone);
		Assert.Contains("SelectionRadialSize float 0.38", iphone);
		// 12.8 x 9.6 inches: each part capped at its size in inches.
		string tablet = new Game("", "--platform", "Android", "--screen", "2048x1536", "--dpi", "160").Run("load 29", "prefs");
		Assert.Contains("PatternScaleValue float 0.5", tablet);
		// The newline keeps "1.45" from passing as "1".
		Assert.Contains("NodeScaleValues float 1\n", tablet);
		Assert.Contains("MenuIngameButtonSize float 0.0625", tablet);
		Assert.Contains("ChallengeTabSize float 0.15625", tablet);
	}

	[Fact]
	public void LaterLaunchesWriteOnlyTheAspectFlag()
	{
		// The saved flag of 1 is overwritten for a 960x640 screen, and the profile keys are not
		// written again.
		string prefs = Menu(Played + "SmallAspectRatio int 1\n", "--screen", "960x640").Run("prefs");
		Assert.Contains("SmallAspectRatio int 0", prefs);
		Assert.DoesNotContain("PatternScaleValue", prefs);
	}

	[Fact]
	public void NavButtonSinksRisesThenTheCameraFliesToItsSubmenuAndShakes()
	{
		Game game = Menu();
		Transform story = Game.Find("Story").transform;
		CameraMenuMover mover = Camera.main.GetComponent<CameraMenuMover>();
		game.Run("click Story");
		// Straight after the click, the button has sunk away from the camera.
		Assert.True(story.position.z > 0.05f);
		game.Run("wait 0.35");
		Assert.Equal(0f, story.position.z);
		Assert.True(mover.isMoving);
		while (mover.isMoving) game.Run("wait 0.02");
		// Story's submenu sits at x = 30.
		Assert.Equal(30f, CameraX);
		game.Run("wait 0.15");
		// The shake moves the camera off its stop for a moment, and within 0.3 s it settles back.
		Assert.NotEqual(30f, CameraX);
		string shown = game.Run("wait 0.3", "show");
		Assert.Equal(30f, CameraX);
		Assert.True(Visible(shown, "StoryBack") && !Visible(shown, "Story"));
		Assert.True(Visible(game.Run("key Escape", "wait 3", "show"), "Story"));
	}

	[Fact]
	public void StoryListShowsTheSelectedLevelAndScrollsUpToTheNextUnplayed()
	{
		// With three levels done and index 2 saved, the list opens on level 2.
		Game game = Menu(Played + "SNCompleted int 3\nStoryLevelIndex int 2\n");
		string shown = Go(game, "Story");
		Assert.Contains("Box (113,451 798x338) levelText2", shown);
		Assert.Contains("StoryPreview levelPreview(levelImage2)", shown);
		// Traced: 2 to 3 to 4, then the third click is refused, because 4 is the next unplayed
		// level after three done; Next locks and Prev stays open.
		shown = game.Run("click StoryNext", "wait 0.5", "click StoryNext", "wait 0.5", "click StoryNext", "wait 0.5", "show");
		Assert.Contains("levelText4", shown);
		Assert.True(Locked(shown, "StoryNext") && !Locked(shown, "StoryPrev"));
	}

	[Theory]
	[InlineData(20, 3, 4)]
	[InlineData(-5, 3, 0)]
	public void StoryListClampsTheSavedIndexToTheLevelsPlayed(int index, int completed, int selected)
	{
		// Traced: index 20 with 3 done is clamped to 4, and -5 is clamped to 0, the placeholder,
		// where Start is locked.
		string shown = Menu(Played + "StoryLevelIndex int " + index + "\nSNCompleted int " + completed + "\n").Run("show");
		Assert.Contains("levelText" + selected + "\n", shown);
		Assert.Equal(selected == 0, Locked(shown, "StoryStart/ButtonText"));
	}

	[Fact]
	public void StoryStartIsLockedOnThePlaceholderThenLoadsTheLevel()
	{
		// First run: the list opens on the locked placeholder, and clicking Start loads nothing.
		Game game = Menu("");
		string shown = Go(game, "Story");
		Assert.True(Visible(shown, "StoryStart/PadLock"));
		Assert.DoesNotContain("scene", game.Run("click StoryStart", "wait 2"));
		// One step on, Start shows the load screen, hides the level text, lowers the music and
		// loads scene 1 after a second.
		shown = game.Run("click StoryNext", "wait 0.5", "click StoryStart", "wait 0.5", "show");
		Assert.Contains("guitexture LoadScreen", shown);
		Assert.DoesNotContain("levelText1", shown);
		Assert.True(GameObject.Find("Music").audio.volume < 1f);
		Assert.Contains("scene 1 loaded", game.Run("wait 1"));
	}

	[Fact]
	public void LevelGridShowsFiveLevelsFromTheSelectedOneAndPicksOne()
	{
		// Ten levels done and index 8 saved; GridNext is checked before the grid is opened.
		Game game = Menu(Played + "SNCompleted int 10\nStoryLevelIndex int 8\n");
		Assert.False(Locked(game.Run("show"), "GridNext"));
		Go(game, "Story");
		// The camera flies down to the grid, never past it.
		CameraMenuMover mover = Camera.main.GetComponent<CameraMenuMover>();
		game.Run("click LevelGrid", "wait 0.35");
		while (mover.isMoving)
		{
			// The grid sits at y = -20, and the flight must never pass below it.
			Assert.True(Camera.main.transform.position.y >= -20f);
			game.Run("wait 0.02");
		}
		string shown = game.Run("wait 3", "show");
		// Traced: with index 8 the five boxes show levels 7 to 11; 11 is one past the ten done, so
		// Next locks.
		Assert.Contains("Grid1/Thumb thumb(thumbLevelImage7)", shown);
		Assert.Contains("Grid5/Thumb thumb(thumbLevelImage11)", shown);
		Assert.True(Locked(shown, "GridNext"));
		shown = game.Run("click GridPrev", "wait 0.5", "show");
		Assert.Contains("Grid1/Thumb thumb(thumbLevelImage6)", shown);
		// Picking a box selects its level in the story list and flies back to x = 30.
		Assert.Contains("Box (113,451 798x338) levelText6", Go(game, "Grid1"));
		Assert.Equal(30f, CameraX);
	}

	[Fact]
	public void LevelGridRefusesLockedEntries()
	{
		// Nothing played: the placeholder and the boxes past the next level stay locked, as do both arrows.
		Game game = Menu("");
		Go(game, "Story");
		string shown = Go(game, "LevelGrid");
		// Grid1 is the placeholder and Grid3 is past the next level, so neither click moves the
		// camera off the grid.
		Assert.True(Locked(shown, "GridPrev") && Locked(shown, "GridNext"));
		Go(game, "Grid1");
		Go(game, "Grid3");
		Assert.Equal(-20f, Camera.main.transform.position.y);
		Assert.Contains("levelText1", Go(game, "Grid2"));
		// Every level played: the last page reaches level 22.
		game = Menu(Played + "SNCompleted int 22\nStoryLevelIndex int 22\n");
		Go(game, "Story");
		Assert.Contains("Grid5/Thumb thumb(thumbLevelImage22)", Go(game, "LevelGrid"));
	}

	[Fact]
	public void TrainingListRestoresItsIndexAndLoadsTheLevel()
	{
		// The saved training index 27 is restored; two Next clicks stop at 28, the last entry, and
		// Start loads scene 28.
		Game game = Menu(Played + "TrainingLevelIndex int 27\n");
		Assert.Contains("TrainingPreview levelPreview(levelImage27)", Go(game, "Training"));
		string shown = game.Run("click TrainingNext", "wait 0.5", "click TrainingNext", "wait 0.5", "show");
		Assert.Contains("levelImage28", shown);
		Assert.True(Locked(shown, "TrainingNext"));
		Assert.Contains("scene 28 loaded", game.Run("click TrainingStart", "wait 2"));
	}

	[Fact]
	public void APlainNavScrollListScrollsUpToItsLastLevel()
	{
		NavScrollController list = null;
		Load(() =>
		{
			MainCamera(new Vector3(0, 0, -10));
			list = Add<NavScrollController>(Obj("List"));
			// Three unlocked levels, built without the host's menu, check the scroll bound on its
			// own.
			list.levelList = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				StoryMenuLevel level = Add<StoryMenuLevel>(Obj("Level" + i, list.gameObject));
				level.levelImage = Tex("levelImage" + i);
				level.locked = false;
				list.levelList[i] = level.gameObject;
			}
			list.levelPreview = Obj("Preview");
			Look(list.levelPreview, "levelPreview");
			list.startButton = Obj("Start");
			list.scrollBackButton = Arrow("Prev");
			list.scrollForwardButton = Arrow("Next");
		});
		MenuButton next = list.scrollForwardButton.GetComponent<MenuButton>();
		Assert.False(next.locked);
		// Traced: 0 to 1 to 2, then the third shift is refused and Next locks.
		for (int i = 0; i < 3; i++) list.shiftSelectedLevel(1);
		Assert.Equal("levelImage2", list.levelPreview.renderer.material.mainTexture.name);
		Assert.True(next.locked);
	}

	static GameObject Arrow(string name)
	{
		GameObject go = Obj(name);
		// Two looks: the first marks the arrow as locked and the second as open; each arrow starts
		// open.
		Add<MenuButton>(go).buttonMaterials = new[] { Mat("buttonMaterials0"), Mat("buttonMaterials1") };
		Look(go, "buttonMaterials1");
		return go;
	}

	[Fact]
	public void ChallengeShowsTheBestScoreOnItsFirstPageAndStarts()
	{
		// The best score shows only on the first instructions page, and Start loads scene 23.
		Game game = Menu(Played + "ChallengeLevelScore int 42\n");
		string shown = Go(game, "Challenge");
		Assert.Contains("challengeInstructions0", shown);
		Assert.Contains(" 42\n", shown);
		shown = game.Run("click ChallengeNext", "wait 0.5", "show");
		Assert.Contains("challengeInstructions1", shown);
		Assert.DoesNotContain(" 42\n", shown);
		Assert.Contains("scene 23 loaded", game.Run("click ChallengeStart", "wait 2"));
	}

	[Fact]
	public void AchievementsScrollFiveNamesAPage()
	{
		Game game = Menu();
		string shown = Go(game, "Achievements");
		Assert.Contains("Achievement1/Name \"achievementName0\"", shown);
		// Traced: each click moves the five rows on by one, so after two clicks rows 1 to 5 show
		// names 2 to 6.
		shown = game.Run("click AchievementsNext", "wait 0.3", "click AchievementsNext", "wait 0.3", "show");
		Assert.Contains("Achievement1/Name \"achievementName2\"", shown);
		Assert.Contains("Achievement5/Name \"achievementName6\"", shown);
		// Four more clicks would start the rows at 6, but row 5 shows name 9, so the rows stop at
		// 5; Prev then starts them at 4, putting name 7 on row 4.
		for (int i = 0; i < 4; i++) shown = game.Run("click AchievementsNext", "wait 0.3", "show");
		Assert.Contains("Achievement5/Name \"achievementName9\"", shown);
		Assert.Contains("Achievement4/Name \"achievementName7\"", game.Run("click AchievementsPrev", "wait 0.3", "show"));
	}

	[Fact]
	public void NewsLinkOpensOnlyOnConfirm()
	{
		Game game = Menu();
		Go(game, "News");
		// A link click only opens the confirm dialog; the URL opens on confirm, and abort closes
		// the dialog with nothing opened.
		Assert.True(Visible(game.Run("click NewsMain", "show"), "NewsDialog/NewsConfirm"));
		Assert.Contains("opened URL https://news.example/main", game.Run("click NewsConfirm"));
		string shown = game.Run("click NewsSideBar", "click NewsAbort", "show");
		Assert.DoesNotContain("opened URL", shown);
		Assert.Equal("", Line(shown, "NewsDialog/NewsConfirm"));
		// Escape closes the dialog without leaving the news.
		shown = game.Run("click NewsSideBar", "key Escape", "wait 1", "show");
		Assert.Equal("", Line(shown, "NewsDialog/NewsConfirm"));
		// The camera stays on the news page at x = 150.
		Assert.Equal(150f, CameraX);
		Assert.DoesNotContain("opened URL", shown);
	}

	[Fact]
	public void MuteTogglesTheVolumeAndKeepsItAcrossRuns()
	{
		Game game = Menu();
		// Muting shows the mute effect and sets the listener volume to 0.
		Assert.True(Visible(game.Run("click Mute", "show"), "MuteEffect"));
		Assert.Equal(0f, AudioListener.volume);
		game.Host.End();
		// A second host on the same prefs file starts muted, so the state was saved when the first
		// host ended.
		game = Menu(File.ReadAllText(game.PrefsFile));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Visible(game.Run("show"), "MuteEffect"));
		Assert.Equal("", Line(game.Run("click Mute", "show"), "MuteEffect"));
		Assert.Equal(1f, AudioListener.volume);
		// Unmuting stores a volume of 1.
		Assert.Contains("gameVolume float 1", game.Run("prefs"));
	}

	[Fact]
	public void DifficultyLabelTogglesBetweenEasyAndHard()
	{
		Game game = Menu();
		Assert.Contains("Difficulty/Label \"Hard\"", game.Run("click Difficulty", "show"));
		Assert.Contains("Difficulty/Label \"Easy\"", game.Run("click Difficulty", "show"));
	}

	[Fact]
	public void TutorialLoadsTheInstructions()
	{
		Game game = Menu();
		Assert.Contains("scene 30 loaded", game.Run("click Tutorial", "wait 2"));
	}

	[Fact]
	public void QuitSavesThePrefsFadesAndEnds()
	{
		Game game = Menu();
		// The fade is fully clear 4 s after load; Quit raises it, and the prefs are on disk before
		// the host ends a second later.
		Assert.Contains("fadeOutTexture alpha 0.00", game.Run("wait 4", "show"));
		Assert.Contains("fadeOutTexture alpha 0.7", game.Run("click Quit", "wait 1", "show"));
		Assert.Contains("SmallAspectRatio int 1", File.ReadAllText(game.PrefsFile));
		Assert.Contains("quit", game.Run("wait 1"));
		Assert.True(game.Host.Ended);
	}
}
