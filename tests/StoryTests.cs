/*
 * Plays story level 1 through Game.Run command strings and reads the printed screen to check
 * dialogue, the spell book and loadout, casting, the enemy's spell, pause, defeat, victory and the
 * first-clear unlock. Level and Fight build on each other, so every battle test starts from the
 * same loadout with the countdown over. Bars and Slots pull health bar widths and slot textures
 * out of a show dump with regular expressions. Some tests reach components through Game.Find to
 * grade traces and count tokens directly rather than through the screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Story level 1 (host/StoryLevel.cs), played through the host at 1024x768.
public class StoryTests
{
	// The profile the menu writes on a desktop's first run (PlayerPrefSets), story level 1 not cleared.
	const string Profile = "FirstEverRun int 1\nPatternScaleValue float 0.5\nNodeScaleValues float 1\n" +
		"SelectionRadialSize float 0.38\nMenuIngameButtonSize float 0.15\nTrainingTabSize float 0.3\n" +
		"ChallengeTabSize float 0.2\nSmallAspectRatio int 1\nStoryLevelIndex int 0\nSNCompleted int 0\nSN01 int 0\nSN02 int 0\n";
	/// <summary>
	/// FirstIcon is the first entry of whichever spell book page is open, so the same drag picks
	/// Fireball on the attack page and Ward on the defence page.
	/// </summary>
	const string Skip = "click 512,700", Start = "click 900,128", FirstIcon = "401,563", DefenceTab = "click 512,677";
	/// <summary>
	/// Slot0 to Slot2 are the top three loadout slots; OffSlots is a point outside them, so a drag
	/// from a slot that ends there empties that slot.
	/// </summary>
	const string Slot0 = "84,172", Slot1 = "84,315", Slot2 = "84,458", OffSlots = "300,300";
	const string Fireball = "drag Fireball/Node0 Fireball/Node1 Fireball/Node2 Fireball/Node3 Fireball/Node4";

	// Level 1 loaded, its first line showing.
	static Game Level()
	{
		Game game = new Game(Profile);
		// The 2.5 seconds let the level open far enough that its first dialogue line is on screen.
		game.Run("load 1", "wait 2.5");
		return game;
	}

	// Fireball in slot 0 and Ward in slot 1, the battle started and its countdown over.
	static Game Fight()
	{
		Game game = Level();
		// The 0.1 second wait after Skip lets the spell book come up before the icons are dragged
		// into the slots.
		game.Run(Skip, "wait 0.1", "drag " + FirstIcon + " " + Slot0, DefenceTab, "drag " + FirstIcon + " " + Slot1, Start, "wait 3");
		return game;
	}

	// The widths of the health bars on the screen: the player's, then the enemy's.
	static List<int> Bars(string screen)
	{
		List<int> widths = new List<int>();
		// Each match captures the W of a HealthBar clone's "(x,y WxH" rect, in print order; a
		// wizard whose bar is gone just gives a shorter list, which the defeat test waits for.
		foreach (Match m in Regex.Matches(screen, @"guitexture HealthBar\(Clone\) \(\d+,\d+ (\d+)x"))
			widths.Add(int.Parse(m.Groups[1].Value));
		return widths;
	}

	static string Slots(Game game)
	{
		// Takes the third token after each LoadoutPoint, the slot's texture, and joins them in
		// print order, so an untouched slot reads BlankBox and one emptied by a drag reads (none).
		return string.Join(" ", Regex.Matches(game.Run("show"), @"LoadoutPoint \S+ \S+ (\S+)").Select(m => m.Groups[1].Value));
	}

	[Fact]
	public void DialogueShowsLinesOneByOneWithTitlesAndTheSkipBoxEndsIt()
	{
		Game game = Level();
		string first = game.Run("show");
		Assert.Contains("Dusk on the old stone bridge", first);
		// The opening line has text but no speaker label; the next clicks bring the labels Aki and
		// then Tessel.
		Assert.DoesNotContain("gui Label", first);
		string second = game.Run("click 500,300", "show");
		Assert.Contains("gui Label (255,516 513x66) Aki", second);
		Assert.Contains("You have been following me", second);
		Assert.Contains("Label (255,516 513x66) Tessel", game.Run("click 500,300", "show"));
		// Skip jumps past the remaining lines: the story backdrop goes and the spell book's
		// MenuBackdrop takes its place.
		string book = game.Run(Skip, "wait 0.1", "show");
		Assert.DoesNotContain("storyTextBackdrop", book);
		Assert.Contains("guitexture MenuBackdrop(Clone)", book);
		// Fails on any exception text in Game.Printed, so a logged error anywhere in the run
		// counts.
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void SpellBookTurnsPagesFillsSwapsEmptiesSlotsAndStartsWithTheLoadout()
	{
		Game game = Level();
		game.Run(Skip, "wait 0.1");
		// An entry this profile has not opened shows LockedIcon in place of its spell.
		Assert.Contains("AbilityIGUI (506,490 146x146) LockedIcon", game.Run("show"));
		// Start with an empty loadout does not begin the battle; it shows this warning instead.
		Assert.Contains("Drag at least one spell into your loadout.", game.Run(Start, "show"));
		// The drag passes over 300,300 on the way and still lands in slot 0, so only where it ends
		// counts.
		game.Run("drag " + FirstIcon + " 300,300 " + Slot0);
		Assert.Equal("FireballIcon BlankBox BlankBox BlankBox", Slots(game));
		string defence = game.Run(DefenceTab, "show");
		Assert.Contains("AbilityIGUI (328,490 146x146) WardIcon", defence);
		Assert.DoesNotContain("LockedIcon", defence);
		// Ward goes into empty slot 1, then slot 0's Fireball is dragged onto empty slot 2, which
		// moves it and leaves slot 0 printing (none) rather than BlankBox.
		game.Run("drag " + FirstIcon + " " + Slot1, "drag " + Slot0 + " " + Slot2);
		Assert.Equal("(none) WardIcon FireballIcon BlankBox", Slots(game));
		game.Run("drag " + Slot1 + " " + OffSlots);
		Assert.Equal("(none) (none) FireballIcon BlankBox", Slots(game));
		// A drag ending on filled slot 2 brings up its spell's name label.
		Assert.Contains("gui Label (492,468 502x55) Fireball", game.Run("drag " + OffSlots + " " + Slot2, "show"));
		// Only the spell still in the loadout reaches the battle's ability display; the removed
		// Ward does not.
		string battle = game.Run(Start, "wait 3", "show");
		Assert.Contains("AbilityDisplayGO (8,200 81x81) FireballIcon", battle);
		Assert.DoesNotContain("WardIcon", battle);
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void CastingTracesThePatternFizzlesPoorTracesAndSpentTokensAndTokensComeBack()
	{
		Game game = Fight();
		// The click at 81,121 is the radial sector that picks Fireball, as the radial test shows,
		// and selecting it puts the tracing plane near the screen centre.
		Assert.Contains("Fireball(Clone)/Plane FireballPlane at 512,399 visible", game.Run("click 81,121", "show"));
		// A two-node trace fizzles: the fizzle effect appears and no projectile is launched.
		string poor = game.Run("drag Fireball/Node0 Fireball/Node1", "wait 0.5", "show");
		Assert.Contains("fizzleEffectPrefab(Clone)/Particles fizzleEffectPrefab", poor);
		Assert.DoesNotContain("FireballProjectile(Clone)", poor);
		Assert.Contains("FireballProjectile(Clone) FireballProjectile", game.Run(Fireball, "wait 0.2", "show"));
		// The enemy bar, 302 wide at full health, is 211 after the first hit; the trace made here,
		// 0.2 seconds after that cast, adds no second hit, and only the trace a further second
		// later takes the bar on to 121.
		Assert.Equal(211, Bars(game.Run(Fireball, "wait 2.5", "show"))[1]);
		Assert.Equal(121, Bars(game.Run("wait 1", Fireball, "wait 2.5", "show"))[1]);
	}

	[Fact]
	public void EnemyAnnouncesItsSpellThenCastsAtThePlayer()
	{
		Game game = Fight();
		string announced = "";
		// Polls in 0.1 second steps, for at most six seconds, until the enemy's spell icon appears
		// in the box at 470,646; the player's bar is still the full 302 then.
		for (int i = 0; i < 60 && !announced.Contains("TesselBoltIcon"); i++) announced = game.Run("wait 0.1", "show");
		Assert.Contains("guitexture BlankGUITexture(Clone) (470,646 122x122) TesselBoltIcon", announced);
		Assert.Equal(302, Bars(announced)[0]);
		// The bolt spawns 1.6 seconds after the announcement, and 2.5 seconds later the player's
		// bar has dropped to 256 and the announcement box is cleared.
		Assert.Contains("ProjectileContainer/TesselBoltProjectile(Clone)", game.Run("wait 1.6", "show"));
		string hit = game.Run("wait 2.5", "show");
		Assert.Equal(256, Bars(hit)[0]);
		Assert.Contains("BlankGUITexture(Clone) (470,646 122x122) (none)", hit);
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void PauseStopsTimeAndOffersResumeSpellBookAndMainMenu()
	{
		Game game = Fight();
		// 966,710 presses the button the dump lists at 909,0 115x115; pausing sets Time.timeScale
		// to 0.
		string paused = game.Run("click 966,710", "wait 0.1", "show");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("gui Box (389,215 245x94) Paused", paused);
		Assert.Contains("gui Button (425,326 174x67) Resume", paused);
		Assert.Contains("gui Button (425,425 174x67) SpellSelect", paused);
		Assert.Contains("gui Button (425,531 174x67) MainMenu", paused);
		// gui rects in the dump count y from the top and clicks count it from the bottom of the
		// 768-pixel screen: 512,408 is y 360, inside Resume's 326 to 393, just as 512,309 and
		// 512,203 below land on SpellSelect and MainMenu.
		Assert.DoesNotContain("Paused", game.Run("click 512,408", "show"));
		Assert.Equal(1f, Time.timeScale);
		// Escape pauses again without the button.
		game.Run("key Escape");
		Assert.Equal(0f, Time.timeScale);
		string book = game.Run("click 512,309", "wait 2", "show");
		Assert.Contains("guitexture MenuBackdrop(Clone)", book);
		// The spell book reopens with Fireball and Ward still in the loadout.
		Assert.Equal("BlankBox BlankBox FireballIcon WardIcon", Slots(game));
		Assert.Contains("gui Button (909,0 115x115)", game.Run(Start, "wait 3", "show"));
		Assert.Contains("scene 29 loaded", game.Run("key Escape", "click 512,203", "wait 1.5"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void DefeatShowsAfterThreeSecondsAndRetryRestoresBothWizards()
	{
		Game game = Fight();
		string dying = "";
		// Starts from an empty string, which has no bars, and polls in half-second steps, up to a
		// minute, until only one health bar is left; the Defeated box must then stay away 2.5
		// seconds more and be up half a second later.
		for (int i = 0; i < 120 && Bars(dying).Count != 1; i++) dying = game.Run("wait 0.5", "show");
		Assert.DoesNotContain("Defeated", dying);
		Assert.DoesNotContain("Defeated", game.Run("wait 2.5", "show"));
		string defeat = game.Run("wait 0.5", "show");
		Assert.Contains("gui Box (389,215 245x94) Defeated", defeat);
		Assert.Contains("gui Button (425,326 174x67) Retry", defeat);
		// Retry shares Resume's rect, so 512,408 presses it; four seconds later both bars are back
		// to 302.
		string again = game.Run("click 512,408", "wait 4", "show");
		Assert.DoesNotContain("Defeated", again);
		Assert.Equal(new List<int> { 302, 302 }, Bars(again));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void VictoryLeadsThroughThePostDialogueToStatsTheFirstClearUnlockAndNext()
	{
		Game game = Fight();
		// Alpha2 picks Fireball; three full traces and one that skips Node3, each followed by 3.5
		// seconds, win the fight.
		game.Run("key Alpha2", Fireball, "wait 3.5", Fireball, "wait 3.5", Fireball, "wait 3.5", "drag Fireball/Node0 Fireball/Node1 Fireball/Node2 Fireball/Node4", "wait 3.5");
		Assert.Contains("Enough! Keep your book.", game.Run("wait 1", "show"));
		// Three clicks page through the closing dialogue, and five seconds later the stats and the
		// FrostShard unlock are shown.
		string victory = game.Run("click 500,300", "click 500,300", "click 500,300", "wait 5", "show");
		Assert.Contains("gui Box (389,38 245x94) Victory", victory);
		Assert.Contains("Round Time:  00 : 1", victory);
		Assert.Contains("gui Box (412,305 184x58) 004", victory);
		Assert.Contains("gui Box (412,420 184x58) 090.0 %", victory);
		Assert.Contains("FrostShard Acquired", victory);
		string prefs = game.Run("prefs");
		Assert.Contains("SN01 int 1", prefs);
		Assert.Contains("SNCompleted int 1", prefs);
		// The click at 768,96 leaves for the menu, scene 29, and the stored story level index has
		// moved on to 2.
		Assert.Contains("scene 29 loaded", game.Run("click 768,96", "wait 1"));
		Assert.Contains("StoryLevelIndex int 2", game.Run("prefs"));
		// Level 2's first clear opens Boulder, the entry locked to the second level.
		game.Run("load 2", "wait 2.5", "drag " + FirstIcon + " " + Slot0, Start, "wait 3");
		string second = "";
		// Up to 12 rounds: Alpha1 selects a spell, the Fireball trace is only dragged when
		// Game.Find finds its first node, and the loop ends once Victory shows.
		for (int i = 0; i < 12 && !second.Contains("Victory"); i++)
		{
			game.Run("key Alpha1", "wait 0.1");
			if (Game.Find("Fireball/Node0") != null) game.Run(Fireball);
			second = game.Run("wait 3.5", "show");
		}
		Assert.Contains("gui Box (189,633 512x138) Boulder Acquired", second);
		// The first clear of level 2 does not hand out FrostShard a second time.
		Assert.DoesNotContain("FrostShard", second);
	}

	// The cast each trace gives: -1 when it fizzled.
	static float Trace(TargetHandler th, params bool[] majors)
	{
		th.abilityValueResult = -1;
		// One reportnode(false, false) call comes before the listed nodes; each listed node then
		// goes in with its first flag set only for the first one and its second flag taken from
		// majors.
		th.reportnode(false, false);
		for (int i = 0; i < majors.Length; i++) th.reportnode(i == 0, majors[i]);
		th.EndDrawLine();
		return th.abilityValueResult;
	}

	[Fact]
	public void TracesAreGradedByThresholdMajorNodesBonusStunAndToken()
	{
		Game game = Fight();
		game.Run("key Alpha2");
		TargetHandler th = Game.Find("Fireball").GetComponent<TargetHandler>();
		WizardHealthController player = Game.Find("Player").GetComponent<WizardHealthController>();
		PlayerSpellTokenHandler tokens = Game.Find("Player").GetComponentInChildren<PlayerSpellTokenHandler>();
		// Five nodes, adjustment 1: three nodes cast the least, four the most, all five the bonus.
		Assert.Equal(10f, Trace(th, true, false, true));
		// This element has one token: the 10 cast spent it, so each later graded cast needs
		// RenewTokens first.
		Assert.False(tokens.TokenCheck(1));
		tokens.RenewTokens();
		Assert.Equal(20f, Trace(th, true, false, false, true));
		tokens.RenewTokens();
		Assert.Equal(30f, Trace(th, true, false, false, false, true));
		tokens.RenewTokens();
		// Four nodes cast only when the last one is major, and two nodes fizzle; neither fizzle
		// spends the token, as TokenCheck shows after them.
		Assert.Equal(-1f, Trace(th, true, false, false, false));
		Assert.Equal(-1f, Trace(th, true, false));
		Assert.True(tokens.TokenCheck(1));
		// While the player holds a stun token even the full trace fizzles; once it is removed the
		// trace casts 30, and repeating it at once fizzles because that cast spent the token.
		player.AddStunToken();
		Assert.Equal(-1f, Trace(th, true, false, false, false, true));
		player.RemoveStunToken();
		Assert.Equal(30f, Trace(th, true, false, false, false, true));
		Assert.Equal(-1f, Trace(th, true, false, false, false, true));
		// Adjustment 2: the threshold is all but one node, which casts the least.
		th.SpellAccuracyAdjustment = 2;
		// Awake is rerun so the changed adjustment is read again before grading.
		th.Awake();
		tokens.RenewTokens();
		Assert.Equal(10f, Trace(th, true, false, false, true));
	}

	[Fact]
	public void TokensCountPerElementAndCoolDownLongerForEachExtraToken()
	{
		Game game = Fight();
		PlayerSpellTokenHandler tokens = Game.Find("Player").GetComponentInChildren<PlayerSpellTokenHandler>();
		// In this battle element 1 has a token and element 2 has none.
		Assert.True(tokens.TokenCheck(1));
		Assert.False(tokens.TokenCheck(2));
		tokens.ResetTokenHandler();
		// "a" is registered twice, yet element 2 ends with two tokens: two subtractions empty it.
		tokens.RegisterToken("a", 2);
		tokens.RegisterToken("b", 2);
		tokens.RegisterToken("a", 2);
		tokens.BuildTokens();
		tokens.SubtractToken(2);
		Assert.True(tokens.TokenCheck(2));
		tokens.SubtractToken(2);
		Assert.False(tokens.TokenCheck(2));
		// Both tokens were spent; they are still out after 4.4 seconds and back by 4.6.
		game.Run("wait 4.4");
		Assert.False(tokens.TokenCheck(2));
		game.Run("wait 0.2");
		Assert.True(tokens.TokenCheck(2));
		// Both tokens spent together come back together.
		tokens.SubtractToken(2);
		Assert.True(tokens.TokenCheck(2));
	}

	[Fact]
	public void RadialSectorsAndKeysPickTheSpellsFromTheEndOfTheQuarterCircle()
	{
		Game game = Fight();
		AbilityUIHandler radial = Game.Find("PlayerControllerMouse").GetComponent<AbilityUIHandler>();
		// Two spells fill the two upper sectors: 56 degrees picks the first, 79 the second.
		game.Run("click 81,121");
		Assert.Equal("Fireball(Clone)", radial.currentAbility.name);
		game.Run("click 28,143");
		Assert.Equal("Ward(Clone)", radial.currentAbility.name);
		// None of these three clicks changes the selection.
		game.Run("click 140,20", "click 120,80");
		Assert.Equal("Ward(Clone)", radial.currentAbility.name);
		game.Run("click 330,60");
		Assert.Equal("Ward(Clone)", radial.currentAbility.name);
		// With two spells Alpha2 picks the first loadout spell and Alpha1 the second; Alpha3 and
		// Alpha4 have no spell and change nothing.
		game.Run("key Alpha2");
		Assert.Equal("Fireball(Clone)", radial.currentAbility.name);
		game.Run("key Alpha4", "key Alpha3");
		Assert.Equal("Fireball(Clone)", radial.currentAbility.name);
		game.Run("key Alpha1");
		Assert.Equal("Ward(Clone)", radial.currentAbility.name);
	}

	[Fact]
	public void LoadoutSwapsOnlyFromFilledSlotsReplacesOnAssignAndIgnoresDropsPastTheDropArea()
	{
		Game game = Level();
		// Dragging the empty slot 1 onto slot 0 or off the slots changes nothing.
		game.Run(Skip, "wait 0.1", "drag " + Slot1 + " " + Slot0, "drag " + Slot1 + " " + OffSlots);
		Assert.Equal("BlankBox BlankBox BlankBox BlankBox", Slots(game));
		// Dropping Ward on slot 0 replaces the Fireball there rather than moving it to another
		// slot.
		game.Run("drag " + FirstIcon + " " + Slot0, DefenceTab, "drag " + FirstIcon + " " + Slot0);
		Assert.Equal("WardIcon BlankBox BlankBox BlankBox", Slots(game));
		// 84,700 lies past the slots' drop area, so the drop is ignored.
		game.Run("drag " + FirstIcon + " 84,700");
		Assert.Equal("WardIcon BlankBox BlankBox BlankBox", Slots(game));
	}

	[Fact]
	public void TheUnlockCountsOnlyTheFirstClear()
	{
		Game game = Level();
		PlayerStatReportUnlock unlock = Game.Find("GameRef").GetComponent<PlayerStatReportUnlock>();
		unlock.ReportUnlock(new Rect(0, 0, 100, 100));
		// Reporting the unlock twice still counts one completion and adds a single unlock display.
		unlock.ReportUnlock(new Rect(0, 0, 100, 100));
		Assert.Contains("SNCompleted int 1", game.Run("prefs"));
		Assert.Single(Game.Find("GameRef").GetComponentsInChildren<PostStatUnlockScript>());
	}
}
