/*
 * Drives a scripted Game through command strings ("load", "wait", "click", "drag", "key", "show",
 * "prefs") and checks the text they return, one line per object, gui box, guitext or particle
 * system. It also checks Printed, which collects what the run printed. Each test starts its own
 * Game from a profile string and command-line flags. The battle tests share Fight to get from
 * level 1's first line to a running battle. ObjectLine pulls the single "object" line for a name,
 * so a test can check how it ends, such as "visible".
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The other ways the scripts run (issue 12): --demo, the touch platforms, --cheat, the legacy OnGUI
// menu (31), the chapter test (32), the touch follower (33), the frame rate and the reverse
// anchor's text (34).
public class ModeTests
{
	/// <summary>
	/// Each profile line is a key, a type and a value, the same form the prefs command prints back.
	/// </summary>
	const string Profile = "FirstEverRun int 1\nPatternScaleValue float 0.5\nNodeScaleValues float 1\n" +
		"SelectionRadialSize float 0.38\nMenuIngameButtonSize float 0.15\nSNCompleted int 0\nSN01 int 0\n";
	/// <summary>
	/// Traces the five Fireball nodes in order; the Android test reuses everything after "drag "
	/// through Substring(5).
	/// </summary>
	const string Fireball = "drag Fireball/Node0 Fireball/Node1 Fireball/Node2 Fireball/Node3 Fireball/Node4";

	// Level 1 from its first line to the battle's end of countdown, Fireball in the first slot.
	static Game Fight(Game game)
	{
		// The drag ends on 84,172, the point SpellTests uses for the first loadout slot, and
		// 900,128 is the click SpellTests also uses to start the battle; the last 3 s wait covers
		// the countdown.
		game.Run("load 1", "wait 2.5", "click 512,700", "wait 0.1", "drag 401,563 84,172", "click 900,128", "wait 3");
		return game;
	}

	static string ObjectLine(string shown, string name)
	{
		// Regex.Escape keeps names such as "X(Clone)" literal, and ".*" stops at the line's end;
		// no match gives "", so EndsWith fails instead of throwing.
		Match m = Regex.Match(shown, "object " + Regex.Escape(name) + " .*");
		return m.Success ? m.Value : "";
	}

	[Fact]
	public void DemoMenuShowsTheDemoTextureLocksTheChallengeAndEndsTheStoryListPastMaxDemoLevel()
	{
		Game game = new Game("", "--demo");
		Assert.EndsWith("visible", ObjectLine(game.Run("load 29", "show"), "DemoTexture"));
		game.Run("click Story", "wait 3.5");
		// Three StoryNext presses, 0.5 s apart, reach the end of the story list, where the checks
		// below look for the demo text box, the third level image, StoryNext on its first material
		// and a visible padlock.
		string end = game.Run("click StoryNext", "wait 0.5", "click StoryNext", "wait 0.5", "click StoryNext", "wait 0.5", "show");
		Assert.Contains("gui Box (113,451 798x338) demoText", end);
		Assert.Contains("levelPreview(levelImage3)", end);
		Assert.Contains("buttonMaterials0", ObjectLine(end, "StoryNext"));
		Assert.EndsWith("visible", ObjectLine(end, "StoryStart/PadLock"));
		// The padlocked start button must not load scene 3 within 2 s.
		Assert.DoesNotContain("scene 3 loaded", game.Run("click StoryStart", "wait 2"));
		string challenge = game.Run("click StoryBack", "wait 3.5", "click Challenge", "wait 3.5", "show");
		Assert.EndsWith("visible", ObjectLine(challenge, "ChallengeStart/PadLock"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void DemoLevelIsOneFightWithACastingEnemyThatEndsInVictoryWithoutTheClosingLines()
	{
		Game game = Fight(new Game(Profile, "--demo"));
		Assert.IsType<GameHandlerDemo>(GameObject.FindWithTag("GameHandler").GetComponent<GameHandler>());
		string announced = "";
		// Polls every 0.1 s, at most 60 times (6 s), until the enemy's bolt icon appears on
		// screen.
		for (int i = 0; i < 60 && !announced.Contains("TesselBoltIcon"); i++) announced = game.Run("wait 0.1", "show");
		Assert.Contains("BlankGUITexture(Clone) (470,646 122x122) TesselBoltIcon", announced);
		// Alpha1 picks the one slotted spell; four Fireball traces 3.5 s apart end the fight.
		game.Run("key Alpha1", Fireball, "wait 3.5", Fireball, "wait 3.5", Fireball, "wait 3.5", Fireball);
		string victory = game.Run("wait 8", "show");
		Assert.Contains("gui Box (389,38 245x94) Victory", victory);
		// Two spaces follow the colon, as the text shows; the round must end between 10 and 19
		// seconds.
		Assert.Matches(@"Round Time:  00 : 1\d", victory);
		Assert.DoesNotContain("Enough! Keep your book.", game.Printed);
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void OnAndroidTheMenuSizesTheProfileFromTheDpiAndTouchTracesCastWhenTheyMoveThroughTheStart()
	{
		Game game = new Game("", "--platform", "Android", "--dpi", "320");
		// With an empty profile, the menu writes the pattern scale itself: 0.6 at 320 dpi, where
		// Profile holds 0.5.
		Assert.Contains("PatternScaleValue float 0.6", game.Run("load 29", "prefs"));
		Fight(game);
		Assert.NotNull(Game.Find("PlayerControllerTouch"));
		Assert.Null(Game.Find("Wand"));
		// A touch's first point only claims the finger and its first move only starts the line.
		string missed = game.Run(Fireball, "wait 0.2", "show");
		Assert.DoesNotContain("FireballProjectile(Clone)", missed);
		Assert.DoesNotContain("fizzleEffectPrefab(Clone)", missed);
		// This drag begins on Node0 and then runs the whole Fireball path from Node0 again. The
		// first point claims the finger, and the trace then really passes through the start.
		string cast = game.Run("drag Fireball/Node0 " + Fireball.Substring(5), "wait 0.2", "show");
		Assert.Contains("particles Fireball(Clone)/Node4/NodeGlow(Clone) playing", cast);
		Assert.Contains("ProjectileContainer/FireballProjectile(Clone)", cast);
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void CheatControllerPicksAndCastsSpellsByItself()
	{
		Game game = Fight(new Game(Profile, "--cheat"));
		Assert.NotNull(Game.Find("PlayerControllerCheat"));
		// It starts 3 s after the battle's start and casts 5 s later, then every 3 s.
		Assert.DoesNotContain("FireballProjectile(Clone)", game.Run("wait 4.5", "show"));
		Assert.Contains("ProjectileContainer/FireballProjectile(Clone)", game.Run("wait 1", "show"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void LegacyMenuButtonsLoadLevelsOneTwoAndThreeAndTheFourthQuits()
	{
		Game game = new Game(Profile);
		// The button's empty label shows as nothing between the size and the newline.
		Assert.Contains("gui Button (686,98 270x117) \n", game.Run("load 31", "show"));
		// Clicks are bottom-up on the 1024x768 screen, while gui boxes are top-down. The first
		// button's middle, 686+135=821 across and 98+58.5 down, is about 768-156=612 from the
		// bottom. Each following button sits about 147 lower on screen.
		Assert.Contains("scene 1 loaded", game.Run("click 821,612"));
		Assert.Contains("scene 2 loaded", game.Run("load 31", "click 821,469"));
		Assert.Contains("scene 3 loaded", game.Run("load 31", "click 821,322"));
		game.Run("load 31", "click 821,167");
		// The fourth button ends the host rather than loading a scene.
		Assert.True(game.Host.Ended);
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void ChapterTestButtonReadsChapter01preALineAPressThenHides()
	{
		Game game = new Game();
		// On load only the button shows. Each press at 100,740 lands 28 from the top, inside the
		// 200x50 button, and advances one line.
		string first = game.Run("load 32", "show");
		Assert.Contains("get actor numbser4", first);
		Assert.Contains("gui Button (0,0 200x50) nextStory Dialogue", first);
		Assert.DoesNotContain("gui Label", first);
		Assert.Contains("gui Label (500,100 400x50) Passive:Dusk on the old stone bridge", game.Run("click 100,740", "show"));
		Assert.Contains("gui Label (0,100 400x50) Aki:You have been following me", game.Run("click 100,740", "show"));
		// These are the third and fourth presses; the fifth, below, runs past the last line, so
		// the button and labels go.
		game.Run("click 100,740", "click 100,740");
		string done = game.Run("click 100,740", "wait 0.1", "show");
		Assert.DoesNotContain("gui Button", done);
		Assert.DoesNotContain("gui Label", done);
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void TouchFollowerFollowsTheFirstTouchOnlyOnATouchScreen()
	{
		Game desktop = new Game();
		// On desktop the click leaves the follower at the screen's middle.
		Assert.Contains("object TouchFollower touchFollower at 512,384", desktop.Run("load 33", "click 300,300", "show"));
		Game phone = new Game("", "--platform", "Android");
		Assert.Contains("object TouchFollower touchFollower at 300,300", phone.Run("load 33", "click 300,300", "show"));
		Assert.Contains("object TouchFollower touchFollower at 700,500", phone.Run("drag 100,100 700,500", "show"));
	}

	[Fact]
	public void HudFpsShowsTheFrameRateInGreenOnTheBattleCamera()
	{
		Game game = new Game(Profile);
		Assert.Contains("guitext HUDFPS \"60.00 FPS\" at 20,745", game.Run("load 1", "wait 1", "show"));
		Assert.Equal(Color.green, Game.Find("Main Camera/HUDFPS").guiText.material.color);
	}

	[Fact]
	public void ReverseAnchorMovesItsTextAgainstTheCamera()
	{
		Game game = new Game();
		Regex at = new Regex("guitext Text \"[^\"]*\" at (\\S+)");
		string shown = game.Run("load 34", "show");
		Assert.Equal("512,384", at.Match(shown).Groups[1].Value);
		Assert.Contains("guitext Text \"text\"", shown);
		// The camera is moved directly, and the wait lets a frame run so the anchor recomputes its
		// text position.
		Game.Find("Main Camera").transform.position = new Vector3(10, 5, -10);
		Assert.Equal("-512,0", at.Match(game.Run("wait 0.1", "show")).Groups[1].Value);
		Assert.DoesNotContain("Exception", game.Printed);
	}
}
