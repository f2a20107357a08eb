/*
 * Plays training scenes 24 to 28 and challenge scene 23 through Game.Run and checks objectives,
 * stats tabs, menu progress, scoring and unlock rules. Battle loads a scene with a profile plus
 * optional prefs, can alter the built scene through a hook on Engine.sceneBuilder, drags the
 * chosen spells into the slots, starts the fight and stores the loadout in the loadout field. Cast
 * reads that field to find each spell's number key, so it must follow a Battle call on the same
 * instance. Some tests change enemy or player components directly through Enemy and Game.Find
 * rather than through the screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The training levels 24..28 (host/Training.cs) and the challenge 23 (host/Challenge.cs), played
// through the host at 1024x768.
public class TrainingChallengeTests
{
	const string Profile = "FirstEverRun int 1\nPatternScaleValue float 0.5\nNodeScaleValues float 1\n" +
		"SelectionRadialSize float 0.38\nMenuIngameButtonSize float 0.15\nTrainingTabSize float 0.3\nChallengeTabSize float 0.2\n";
	/// <summary>
	/// Prefix of the challenge's kill-count box; the number killed follows it.
	/// </summary>
	const string Tab = "gui Box (909,653 77x77) ";
	// The spell book's attack page (its first) and the loadout slots.
	static readonly Dictionary<string, string> BookIcon = new Dictionary<string, string> {
		{ "Fireball", "401,563" }, { "FrostShard", "579,563" }, { "Boulder", "758,563" }, { "Ripple", "585,290" } };
	/// <summary>
	/// Four loadout slots from the top; Battle fills them in this order.
	/// </summary>
	static readonly string[] Slots = { "84,172", "84,315", "84,458", "84,590" };
	string[] loadout;

	static string Trace(string spell, int nodes = 5)
	{
		// Trace("Fireball", 3) gives "drag Fireball/Node0 Fireball/Node1 Fireball/Node2".
		return "drag " + string.Join(" ", Enumerable.Range(0, nodes).Select(i => spell + "/Node" + i));
	}

	// Scene n (changed by tweak once built) from its spell book: the spells (Fireball and
	// FrostShard if none) in the slots from the top, the battle started and its countdown over.
	Game Battle(int n, string prefs = "SNCompleted int 1\n", System.Action tweak = null, params string[] spells)
	{
		loadout = spells.Length > 0 ? spells : new[] { "Fireball", "FrostShard" };
		Game game = new Game(Profile + prefs);
		// The hook builds every scene as usual and runs tweak only after scene n is made, so tweak
		// changes the built scene before the battle starts.
		if (tweak != null) Engine.sceneBuilder = s => { Scenes.Make(s); if (s == n) tweak(); };
		// The 0.2 second wait lets the spell book come up before the drags.
		game.Run("load " + n, "wait 0.2");
		for (int i = 0; i < loadout.Length; i++) game.Run("drag " + BookIcon[loadout[i]] + " " + Slots[i]);
		game.Run("click 900,128", "wait 3");
		return game;
	}

	// Picks the spell by its key (Alpha1 the last slot filled), traces its nodes (two fizzle),
	// then runs the commands after.
	string Cast(Game game, string spell, int nodes, params string[] after)
	{
		// The key counts back from the last filled slot: with Fireball and FrostShard, FrostShard
		// at index 1 gives Alpha1 and Fireball at index 0 gives Alpha2; a spell not in the loadout
		// has index -1 and gets a key one past the slots.
		string key = "key Alpha" + (loadout.Length - System.Array.IndexOf(loadout, spell));
		// The key and the trace come first, then the extra commands, in one Run call whose output
		// is returned.
		return game.Run(new[] { key, Trace(spell, nodes) }.Concat(after).ToArray());
	}

	string Cast(Game game, string spell, params string[] after) { return Cast(game, spell, 5, after); }

	static T Enemy<T>() where T : Component { return GameObject.FindWithTag("Enemy").GetComponent<T>(); }

	[Fact]
	public void TrainingTabShowsTheCastAndObjectiveTheObjectiveWinsAndNextSetsTheMenusTrainingLevel()
	{
		Game game = Battle(25);
		string tab = game.Run("show");
		Assert.Contains("guitexture trainingTextBackdrop(Clone) (794,0 230x230)", tab);
		Assert.Contains("gui Box (805,576 207x39) Casting Accuracy: 00 %", tab);
		Assert.Contains("gui Box (805,638 207x77) Land three hits within five seconds.", tab);
		// A full trace reads 100 % and a two-node FrostShard 40 %, two of its five nodes.
		Assert.Contains("Casting Accuracy: 100 %", Cast(game, "Fireball", "show"));
		Assert.Contains("Casting Accuracy: 40 %", Cast(game, "FrostShard", 2, "wait 0.5", "show"));
		// These two casts, together with the first Fireball, give the hits the objective asks for,
		// and the victory box follows within the eight seconds.
		Cast(game, "FrostShard", "wait 3");
		Cast(game, "Fireball", "wait 8");
		string victory = game.Run("show");
		Assert.Contains("gui Box (389,38 245x94) Victory", victory);
		Assert.Contains("gui Button (614,614 307x115) Resume", victory);
		// 768,96 is y 672 from the top, inside the Resume rect at 614,614 307x115; it leads to the
		// menu with training level 26 stored and previewed.
		Assert.Contains("scene 29 loaded", game.Run("click 768,96", "wait 1"));
		Assert.Contains("TrainingLevelIndex int 26", game.Run("prefs"));
		Assert.Contains("TrainingPreview levelPreview(levelImage26)", game.Run("click Training", "wait 3.5", "show"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void HandlersGoOnWithoutAnEnemyOrADummyWithoutItsStatsTab()
	{
		// A plain handler in a scene with no object tagged Enemy: the countdown still frees the player.
		Game game = Battle(24, tweak: () =>
		{
			// Untagging the enemy leaves nothing in the scene for Enemy-tag lookups to find.
			GameObject.FindWithTag("Enemy").tag = "Untagged";
			// global:: is needed because this class's own Battle method hides the Battle type; the
			// plain GameHandler built there replaces the scene's handler prefab.
			GameObject.FindWithTag("GameRef").GetComponent<GameLogicController>().GameHandlerPrefab = global::Battle.Handler<GameHandler>(true).gameObject;
		});
		Assert.True(GameObject.FindWithTag("GameHandler").GetComponent<GameHandler>().GetActive());
		Assert.False(Game.Find("Player").GetComponent<WizardHealthController>().isDisabled);
		Assert.DoesNotContain("Exception", game.Printed);
		// Main menu from the pause menu leaves a dummy that has no stats tab too.
		game = Battle(25, tweak: () => Object.Destroy(GameObject.FindWithTag("Enemy").GetComponent<PlayerStatEnemyInterpreterTraining>()));
		Assert.Contains("scene 29 loaded", game.Run("key Escape", "click 512,203", "wait 1.5"));
	}

	[Fact]
	public void CoachedDummyThreeCountsOnlyCombosAndItsLevelEndsAtTheMenu()
	{
		Game game = Battle(27, spells: new[] { "Fireball", "Ripple" });
		Assert.Contains("Combos left: 3", game.Run("show"));
		// A lone Fireball leaves the count at 3; the loop below lowers it with a Ripple followed
		// by a Fireball each round.
		Assert.Contains("Combos left: 3", Cast(game, "Fireball", "wait 3", "show"));
		// The Fireball catches the slow Ripple and hits 1.5 times harder.
		for (int i = 0; i < 3; i++)
		{
			Cast(game, "Ripple", "wait 1");
			Cast(game, "Fireball", "wait 8");
		}
		string victory = game.Run("wait 5", "show");
		Assert.Contains("Victory", victory);
		// This level ends with a MainMenu button in place of Resume, and the stored training level
		// reads 27.
		Assert.Contains("gui Button (614,614 307x115) MainMenu", victory);
		Assert.Contains("scene 29 loaded", game.Run("click 768,96", "wait 1"));
		Assert.Contains("TrainingLevelIndex int 27", game.Run("prefs"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void CoachedDummyOneFallsToThreeHitsWithinFiveSecondsAndOnlyWrapsItsHealth()
	{
		Battle(25);
		CoachedDummyHealth1 dummy = Enemy<CoachedDummyHealth1>();
		// Hits come at 0, 3, 6 and 7 seconds: at 6 only the hits at 3 and 6 are within five
		// seconds, so the dummy stands, and the one at 7 is the third within five, which disables
		// it.
		dummy.takeProjectileDamage(10);
		RuleScene.Run(3);
		dummy.takeProjectileDamage(95);
		// The large hit does not bring the dummy down; its health reads 100 again.
		Assert.Equal(100f, dummy.health);
		RuleScene.Run(3);
		dummy.takeProjectileDamage(10);
		Assert.False(dummy.isDisabled);
		RuleScene.Run(1);
		dummy.takeProjectileDamage(10);
		Assert.True(dummy.isDisabled);
	}

	[Fact]
	public void CoachedDummyTwoFallsOnlyToTheFourthElement()
	{
		// With four spells Cast presses Alpha4 for Fireball and Alpha1 for Ripple.
		Game game = Battle(26, spells: new[] { "Fireball", "FrostShard", "Boulder", "Ripple" });
		Cast(game, "Fireball", "wait 3");
		Cast(game, "Fireball", "wait 3");
		Cast(game, "FrostShard", "wait 0.5");
		Cast(game, "Boulder", "wait 4");
		Assert.False(Enemy<WizardHealthController>().isDisabled);
		Cast(game, "Ripple", "wait 6");
		Assert.True(Enemy<WizardHealthController>().isDisabled);
		Assert.Contains("Victory", game.Run("wait 5", "show"));
	}

	[Fact]
	public void TrainingTurretShootsTheChosenGunAtItsThinkRate()
	{
		Game game = Battle(28);
		string shown = game.Run("show");
		Assert.Contains("gui Box (805,638 207x39) Last Hit Dealt: 0", shown);
		// Before any setting the turret shows TurretFireBolt and no hit yet.
		Assert.Contains("gui Box (400,200 200x30) TurretFireBolt", shown);
		// The two clicks change the settings shown as 1 and 0.9; five seconds later a
		// TurretFrostBolt is out and the player has lost health.
		string set = game.Run("click 220,188", "click 100,248", "show");
		Assert.Contains("gui Box (130,550 60x60) 1", set);
		Assert.Contains("gui Box (130,490 60x60) 0.9", set);
		Assert.Contains("object TurretFrostBolt(Clone)", game.Run("wait 5", "show"));
		Assert.True(Game.Find("Player").GetComponent<WizardHealthController>().health < 100f);
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void ChallengeSummonsEnemyAfterEnemyCountsKillsAndAtDeathShowsTheRatingKeepsTheScoreAndRetries()
	{
		Game game = Battle(23);
		string shown = game.Run("wait 2", "show");
		// The first enemy's name is kept to check later that it has gone.
		string first = "object " + Enemy<WizardHealthController>().name + " ";
		Assert.Contains(Tab + "0", shown);
		Assert.Contains(first, shown);
		// Alternates a Fireball and a FrostShard, up to ten rounds, until the kill counter reads
		// 1.
		for (int i = 0; i < 10 && !shown.Contains(Tab + "1"); i++)
		{
			Cast(game, "Fireball");
			shown = Cast(game, "FrostShard", "wait 3", "show");
		}
		// The kill brings a SummonSmoke, and three seconds on the first enemy is gone.
		Assert.Contains("object SummonSmoke(Clone)", shown);
		Assert.DoesNotContain(first, game.Run("wait 3", "show"));
		// Five two-node fizzles follow: in the challenge the first costs the token if it is back
		// and each later one 30 health, so four together cost 120, more than a full 100.
		Cast(game, "Fireball", 2);
		for (int i = 0; i < 4; i++) game.Run(Trace("Fireball", 2));
		string end = game.Run("wait 6", "show");
		// One kill rates Apprentice and is stored as the best score; 573,87 is y 681 from the top,
		// inside Retry's 632 to 730, and reloads scene 23.
		Assert.Contains("gui Box (10,644 444x98) Rating: Apprentice", end);
		Assert.Contains("gui Box (205,38 614x115) Enemies Defeated: 1", end);
		Assert.Contains("gui Button (443,632 261x98) Retry", end);
		Assert.Contains("ChallengeLevelScore int 1", game.Run("prefs"));
		Assert.Contains("scene 23 loaded", game.Run("click 573,87", "wait 0.1"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void ChallengeNeverRepeatsOneOfTheLastFiveAndKeepsTheBestScore()
	{
		Game game = Battle(23, "ChallengeLevelScore int 50\n");
		List<GameObject> met = new List<GameObject>();
		// Steps 0.1 seconds at a time, for up to two minutes, until twelve live enemies have been
		// met; each is hit with 500 damage as soon as it is counted, so later steps see it dead or
		// paused and never count it twice.
		for (int i = 0; i < 10 * 120 && met.Count < 12; i++)
		{
			game.Run("wait 0.1");
			WizardHealthController enemy = Enemy<WizardHealthController>();
			if (enemy == null || enemy.isPaused || enemy.isDead) continue;
			met.Add(enemy.gameObject);
			// The starting difficulty adds 20 health to every enemy.
			Assert.Equal(Enemies.ChallengeBrains.First(f => enemy.name == f.Name + "(Clone)").MaxHealth + 20f, enemy.MaxHealth);
			enemy.takeProjectileDamage(500);
		}
		Assert.Equal(12, met.Count);
		// Every brain appears among the twelve.
		Assert.Equal(Enemies.ChallengeBrains.Length, met.Select(e => e.name).Distinct().Count());
		for (int i = 5; i < met.Count; i++)
			Assert.Equal(6, met.Skip(i - 5).Take(6).Select(e => e.name).Distinct().Count());
		// Killing the player ends the run; twelve kills rate Master, but the stored best of 50
		// stays because 12 is lower.
		Game.Find("Player").GetComponent<WizardHealthController>().addHealth(-100);
		string end = game.Run("wait 6", "show");
		Assert.Contains("Rating: Master", end);
		Assert.Contains("Enemies Defeated: 12", end);
		Assert.Contains("ChallengeLevelScore int 50", game.Run("prefs"));
	}

	[Fact]
	public void AFizzleCostsATokenOrThirtyHealthOnlyInTheChallenge()
	{
		// Same steps in challenge 23 and training 25: the first fizzle leaves health alone and
		// spends the Fireball token only in 23, and the second costs 30 health only in 23.
		foreach (int n in new[] { 23, 25 })
		{
			Game game = Battle(n);
			WizardHealthController player = Game.Find("Player").GetComponent<WizardHealthController>();
			PlayerSpellTokenHandler tokens = Game.Find("Player").GetComponentInChildren<PlayerSpellTokenHandler>();
			Cast(game, "Fireball", 2);
			Assert.Equal(n == 23, !tokens.TokenCheck(1));
			Assert.Equal(100f, player.health);
			game.Run(Trace("Fireball", 2));
			Assert.Equal(n == 23 ? 70f : 100f, player.health);
		}
	}

	[Fact]
	public void ChallengeLockedSpellsOpenAtTheirScoresAndTrainingOpensEverySpell()
	{
		// The power page's first entry, Ray, opens at a best score of 5; the hex page's sixth, Seal, at 10.
		string Book(int n, string prefs) { return new Game(Profile + prefs).Run("load " + n, "wait 0.2", "click 717,677", "show", "click 921,677", "show"); }
		// Book prints the power page at 717,677 and then the hex page at 921,677; a best score of
		// 4 keeps Ray locked, and 5 still keeps Seal locked.
		Assert.Contains("AbilityIGUI (328,490 146x146) LockedIcon", Book(23, "ChallengeLevelScore int 4\n"));
		string five = Book(23, "ChallengeLevelScore int 5\n");
		Assert.Contains("AbilityIGUI (328,490 146x146) RayIcon", five);
		Assert.Contains("AbilityIGUI (777,353 146x146) LockedIcon", five);
		Assert.Contains("AbilityIGUI (777,353 146x146) SealIcon", Book(23, "ChallengeLevelScore int 10\n"));
		Game training = new Game(Profile + "SNCompleted int 0\n");
		// Training 24 shows no lock on any of the four pages, even for a profile with no story
		// clear.
		Assert.DoesNotContain("LockedIcon", training.Run("load 24", "wait 0.2", "show", "click 512,677", "show", "click 717,677", "show", "click 921,677", "show"));
	}
}
