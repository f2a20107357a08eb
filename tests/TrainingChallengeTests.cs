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
	// The radial's icons with two spells, and with four.
	const string Fire2 = "click 81,121", Frost2 = "click 28,143", Fire4 = "click 236,52", Frost4 = "click 200,137", Empower4 = "click 134,204", Boulder4 = "click 48,240";
	const string Fizzle = "drag Fireball/Node0 Fireball/Node1", Tab = "gui Box (909,653 77x77) ";

	static string Trace(string spell)
	{
		return "drag " + string.Join(" ", Enumerable.Range(0, 5).Select(i => spell + "/Node" + i));
	}

	// Scene n from its spell book: Fireball and FrostShard in the first two slots (and with the
	// coach's page, Empower and Boulder in the last two), the battle started and its countdown over.
	static Game Battle(int n, string prefs = "SNCompleted int 1\n", bool coach = false)
	{
		Game game = new Game(Profile + prefs);
		game.Run("load " + n, "wait 0.2", "drag 401,563 84,172", "drag 579,563 84,315");
		if (coach) game.Run("click 717,677", "drag 401,563 84,458", "drag 579,563 84,590");
		game.Run("click 900,128", "wait 3");
		return game;
	}

	static T Enemy<T>() where T : Component { return GameObject.FindWithTag("Enemy").GetComponent<T>(); }

	[Fact]
	public void TrainingTabShowsTheCastAndObjectiveTheObjectiveWinsAndNextSetsTheMenusTrainingLevel()
	{
		Game game = Battle(25);
		string tab = game.Run("show");
		Assert.Contains("guitexture trainingTextBackdrop(Clone) (794,0 230x230)", tab);
		Assert.Contains("gui Box (805,576 207x39) Casting Accuracy: 00 %", tab);
		Assert.Contains("gui Box (805,638 207x77) Land three hits within five seconds.", tab);
		Assert.Contains("Casting Accuracy: 100 %", game.Run(Fire2, Trace("Fireball"), "show"));
		Assert.Contains("Casting Accuracy: 40 %", game.Run("wait 0.5", Frost2, Fizzle.Replace("Fireball", "FrostShard"), "show"));
		game.Run(Trace("FrostShard"), "wait 3", Fire2, Trace("Fireball"), "wait 8");
		string victory = game.Run("show");
		Assert.Contains("gui Box (389,38 245x94) Victory", victory);
		Assert.Contains("gui Button (614,614 307x115) Resume", victory);
		Assert.Contains("scene 29 loaded", game.Run("click 768,96", "wait 1"));
		Assert.Contains("TrainingLevelIndex int 26", game.Run("prefs"));
		Assert.Contains("TrainingPreview levelPreview(levelImage26)", game.Run("click Training", "wait 3.5", "show"));
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void CoachedDummyThreeCountsOnlyCombosAndItsLevelEndsAtTheMenu()
	{
		Game game = Battle(27, coach: true);
		Assert.Contains("Combos left: 3", game.Run("show"));
		game.Run(Fire4, Trace("Fireball"), "wait 3");
		Assert.Contains("Combos left: 3", game.Run("show"));
		for (int i = 0; i < 3; i++) game.Run(Fire4, Trace("Fireball"), "wait 0.3", Empower4, Trace("Empower"), "wait 3");
		string victory = game.Run("wait 5", "show");
		Assert.Contains("Victory", victory);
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
		dummy.takeProjectileDamage(10);
		RuleScene.Run(3);
		dummy.takeProjectileDamage(95);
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
		Game game = Battle(26, coach: true);
		game.Run(Fire4, Trace("Fireball"), "wait 3", Fire4, Trace("Fireball"), "wait 3", Frost4, Trace("FrostShard"), "wait 3", Empower4, Trace("Empower"), "wait 1");
		Assert.False(Enemy<WizardHealthController>().isDisabled);
		game.Run(Boulder4, Trace("Boulder"), "wait 5");
		Assert.True(Enemy<WizardHealthController>().isDisabled);
		Assert.Contains("Victory", game.Run("wait 5", "show"));
	}

	[Fact]
	public void TrainingTurretShootsTheChosenGunAtItsThinkRate()
	{
		Game game = Battle(28);
		string shown = game.Run("show");
		Assert.Contains("gui Box (805,638 207x39) Last Hit Dealt: 0", shown);
		Assert.Contains("gui Box (400,200 200x30) TurretFireBolt", shown);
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
		string first = game.Run("wait 2", "show");
		Assert.Contains(Tab + "0", first);
		Assert.Contains("object StormAdept(Clone) ", first);
		string shown = first;
		for (int i = 0; i < 10 && !shown.Contains(Tab + "1"); i++)
			shown = game.Run(Fire2, Trace("Fireball"), Frost2, Trace("FrostShard"), "wait 3", "show");
		Assert.Contains("object FireAdept(Clone) ", game.Run("wait 3", "show"));
		game.Run(Fire2, Fizzle, Fizzle, Fizzle, Fizzle, Fizzle);
		string end = game.Run("wait 6", "show");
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
		for (int i = 0; i < 10 * 120 && met.Count < 12; i++)
		{
			game.Run("wait 0.1");
			WizardHealthController enemy = Enemy<WizardHealthController>();
			if (enemy == null || enemy.isPaused || enemy.isDead) continue;
			met.Add(enemy.gameObject);
			Assert.Equal(120f, enemy.MaxHealth);
			enemy.takeProjectileDamage(500);
		}
		Assert.Equal(12, met.Count);
		for (int i = 5; i < met.Count; i++)
			Assert.Equal(6, met.Skip(i - 5).Take(6).Select(e => e.name).Distinct().Count());
		Game.Find("Player").GetComponent<WizardHealthController>().addHealth(-100);
		string end = game.Run("wait 6", "show");
		Assert.Contains("Rating: Master", end);
		Assert.Contains("Enemies Defeated: 12", end);
		Assert.Contains("ChallengeLevelScore int 50", game.Run("prefs"));
	}

	[Fact]
	public void AFizzleCostsATokenOrThirtyHealthOnlyInTheChallenge()
	{
		foreach (int n in new[] { 23, 25 })
		{
			Game game = Battle(n);
			WizardHealthController player = Game.Find("Player").GetComponent<WizardHealthController>();
			PlayerSpellTokenHandler tokens = Game.Find("Player").GetComponentInChildren<PlayerSpellTokenHandler>();
			game.Run(Fire2, Fizzle);
			Assert.Equal(n == 23, !tokens.TokenCheck(1));
			Assert.Equal(100f, player.health);
			game.Run(Fizzle);
			Assert.Equal(n == 23 ? 70f : 100f, player.health);
		}
	}

	[Fact]
	public void ChallengeLockedSpellsOpenAtTheirScoresAndTrainingOpensEverySpell()
	{
		string Book(int n, string prefs) { return new Game(Profile + prefs).Run("load " + n, "wait 0.2", "click 717,677", "show"); }
		string challenge = Book(23, "ChallengeLevelScore int 5\n");
		Assert.Contains("AbilityIGUI (328,490 146x146) EmpowerIcon", challenge);
		Assert.Contains("AbilityIGUI (506,490 146x146) LockedIcon", challenge);
		Assert.Contains("AbilityIGUI (506,490 146x146) BoulderIcon", Book(23, "ChallengeLevelScore int 10\n"));
		string training = Book(24, "ChallengeLevelScore int 0\nSNCompleted int 0\n");
		Assert.DoesNotContain("LockedIcon", training);
		Assert.DoesNotContain("LockedIcon", new Game(Profile + "SNCompleted int 0\n").Run("load 24", "wait 0.2", "show"));
	}
}
