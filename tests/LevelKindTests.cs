using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The story levels beyond one placed wizard (host/LevelKinds.cs): the runners' waves with the
// talking doll (10), the golem (15) and the boss (22), played through the host, and their rules.
public class LevelKindTests
{
	const string Profile = "FirstEverRun int 1\nPatternScaleValue float 0.5\nNodeScaleValues float 1\n" +
		"SelectionRadialSize float 0.38\nMenuIngameButtonSize float 0.15\nSNCompleted int 0\nSN01 int 0\n";
	const string Fireball = "401,563", Ripple = "585,290", Static = "763,290", Doll = "object TalkingDoll/Model TalkingDoll at ";
	static readonly string[] Slots = { "84,172", "84,315", "84,458" };

	// Level n's spell book with the attack page's icons put in the slots, the battle started and
	// its countdown over.
	static Game Fight(int n, params string[] icons)
	{
		Game game = new Game(Profile);
		game.Run("load " + n, "wait 2.5");
		for (int i = 0; i < icons.Length; i++) game.Run("drag " + icons[i] + " " + Slots[i]);
		game.Run("click 900,128", "wait 3");
		return game;
	}

	static string Cast(string spell)
	{
		return "drag " + string.Join(" ", Enumerable.Range(0, 5).Select(i => spell + "/Node" + i));
	}

	static WizardHealthController Health(string name) { return Game.Find(name).GetComponent<WizardHealthController>(); }

	static void NoExceptions(Game game) { Assert.DoesNotContain("Exception", game.Printed); }

	[Fact]
	public void RunnerWavesComeOneAfterAnotherDieToTheirElementsAndTheDollComesBackBeforeVictory()
	{
		Game game = new Game(Profile);
		Assert.Contains(Doll + "778,218 visible", game.Run("load 10", "wait 2.5", "show"));
		// A second after the countdown starts, the smoke; 0.7 s on, the first spawner takes the
		// doll's place. Its first runner, a Husk, dies to fire.
		string smoke = game.Run("drag " + Fireball + " " + Slots[0], "click 900,128", "wait 1.2", "show");
		Assert.Contains("particles SpawnParticles(Clone) playing", smoke);
		Assert.Contains(Doll + "778,218 visible", smoke);
		Assert.Contains(Doll + "512,384 hidden", game.Run("wait 0.6", "show"));
		game.Run("wait 1.5", "key Alpha1", Cast("Fireball"), "wait 2.5");
		Assert.Matches("Husk\\(Clone\\)/Glow glowPlane at \\d+,218 hidden", game.Run("show"));
		// Fire only dies on an Emberling, which walks on.
		game.Run("wait 0.8", Cast("Fireball"), "wait 2.5");
		Assert.Matches("Emberling\\(Clone\\)/Glow glowPlane at \\d+,218 visible", game.Run("show"));
		Assert.DoesNotContain("FireballProjectile(Clone)", game.Run("show"));
		// Each spawner comes once the last one has died; the other six runners reach the player.
		List<GameObject> spawners = new List<GameObject>();
		for (int i = 0; i < 120 && !game.Run("show").Contains("Victory"); i++)
		{
			GameObject spawner = GameObject.FindWithTag("Enemy");
			if (spawner != null && !spawners.Contains(spawner))
			{
				Assert.All(spawners, s => Assert.True(s == null));
				spawners.Add(spawner);
			}
			game.Run("wait 0.5");
		}
		Assert.Equal(2, spawners.Count);
		Assert.Equal(10f, Health("Player").health);
		string victory = game.Run("show");
		Assert.Contains("gui Box (389,38 245x94) Victory", victory);
		Assert.Contains(Doll + "778,218 visible", victory);
		NoExceptions(game);
	}

	[Fact]
	public void ANewWaveComesInSmokeTwoSecondsAfterADeathAndTheLastTakesTheEnemysBar()
	{
		// A location for each wave, the rotation's one-entry indexer left as it is.
		Game game = new Game(Profile);
		Engine.sceneBuilder = n =>
		{
			Scenes.Make(n);
			Game.Find("GameRef").GetComponent<GameLogicController>().GameHandlerPrefab.GetComponent<GameHandlerStory>().spawnLocationIndexer = new[] { 0, 0 };
		};
		game.Run("load 10", "wait 2.5", "drag " + Fireball + " " + Slots[0], "click 900,128", "wait 3");
		game.Run("wait 1");
		GameObject first = GameObject.FindWithTag("Enemy");
		first.GetComponent<WaveSpawnerHealth>().die();
		game.Run("wait 1.9");
		Assert.Null(GameObject.FindWithTag("Enemy"));
		Assert.Contains("particles SpawnParticles(Clone) playing", game.Run("wait 0.2", "show"));
		Assert.Null(GameObject.FindWithTag("Enemy"));
		game.Run("wait 0.7");
		GameObject second = GameObject.FindWithTag("Enemy");
		Assert.NotNull(second);
		Assert.NotSame(first, second);
		// The last wave's death takes the enemy's bar away.
		game.Run("wait 3");
		second.GetComponent<WaveSpawnerHealth>().die();
		Assert.DoesNotContain("HealthBar(Clone)", game.Run("wait 1", "show"));
		NoExceptions(game);
	}

	[Fact]
	public void GolemWalksAtThePlayerTakesItsElementsHitsKillsOnTouchAndRetryBringsItBack()
	{
		Game game = Fight(15, Fireball, Ripple, Static);
		string shown = game.Run("wait 2", "show");
		Assert.Contains("object Golem(Clone) - at 778,218 visible", shown);
		// Its element shows on its body; each takes its hurt from another: fire water water frost.
		// A hit hurts once, even where both of the element's hurts are the same (frost's fire).
		int element = int.Parse(Regex.Match(shown, @"Golem\(Clone\)/Model/Body bodyMats(\d)").Groups[1].Value);
		game.Run("key " + new[] { "Alpha2", "Alpha1", "Alpha2", "Alpha3" }[element], Cast(new[] { "Ripple", "Static", "Ripple", "Fireball" }[element]));
		WizardHealthController golem = Health("Golem");
		for (int i = 0; i < 120 && golem.health == 5; i++) game.Run("wait 0.1");
		Assert.Equal(4, golem.health);
		string defeat = "";
		for (int i = 0; i < 80 && !defeat.Contains("Defeated"); i++) defeat = game.Run("wait 0.5", "show");
		Assert.Contains("object Golem(Clone) - at 379,218 visible", defeat);
		Assert.True(Health("Player").health < 0);
		string again = game.Run("click 512,408", "wait 6", "show");
		Assert.Contains("object Golem(Clone) - at 778,218 visible", again);
		Assert.Equal(5, Health("Golem").health);
		Assert.Equal(2, Regex.Matches(again, @"HealthBar\(Clone\) \(\d+,716 302x").Count);
		NoExceptions(game);
	}

	[Fact]
	public void GolemHealsOnItsElementIsHurtByItsTwoChangesElementAfterAHurtAndItsDeathWinsTheLevel()
	{
		Game game = Fight(15, Fireball);
		game.Run("wait 2");
		GolemControllerScript golem = Game.Find("Golem").GetComponent<GolemControllerScript>();
		GolemElementChanger changer = golem.GetComponentInChildren<GolemElementChanger>();
		WizardHealthController health = golem.GetComponent<WizardHealthController>();
		GameObject bolt = RuleScene.Projectile("Element1", 10).gameObject;
		int[][] hurts = { new[] { 2, 3 }, new[] { 3, 4 }, new[] { 2, 4 }, new[] { 1, 1 } };
		int state = int.Parse(changer.body.renderer.sharedMaterials[0].name.Substring(8));
		int neutral = Enumerable.Range(1, 4).First(e => e != state + 1 && !hurts[state].Contains(e));
		golem.CalledTrigger(bolt, state + 1);
		golem.CalledTrigger(bolt, neutral);
		Assert.Equal(5, health.health);
		golem.CalledTrigger(bolt, hurts[state][1]);
		Assert.Equal(4, health.health);
		golem.CalledTrigger(bolt, state + 1);
		Assert.Equal(5, health.health);
		// Hit, it stops; 3 s on it has picked another element, whose hurts count from then.
		Assert.Equal(Vector3.zero, golem.rigidbody.velocity);
		game.Run("wait 3.2");
		int next = changer.nextElement;
		Assert.NotEqual(state, next);
		// The morph's event repaints it in the new element.
		Assert.Contains("Golem(Clone)/Model/Body bodyMats" + next, game.Run("wait 0.6", "show"));
		golem.CalledTrigger(bolt, hurts[next][0]);
		Assert.Equal(4, health.health);
		while (health.health > 0) golem.CalledTrigger(bolt, hurts[next][0]);
		Assert.True(golem.isPaused);
		Assert.Contains("gui Box (389,38 245x94) Victory", game.Run("wait 7", "show"));
		NoExceptions(game);
	}

	[Fact]
	public void BossDeathPlaysItsSoundDefeatThenItsSpiritAndTheBookBeforeVictory()
	{
		Game game = Fight(22, Fireball);
		Assert.Contains("particles Jack/Spirit/BackEffects playing", game.Run("show"));
		WizardHealthController boss = Health("Jack");
		Animation spirit = Game.Find("Jack/Spirit").GetComponent<Animation>();
		boss.health = 0;
		game.Run("wait 0.5");
		Assert.True(boss.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("defeat", spirit.playing);
		// Halfway through the defeat its events stop the back effects and play the death effect.
		string dead = game.Run("wait 0.6", "show");
		Assert.DoesNotContain("particles Jack/Spirit/BackEffects playing", dead);
		Assert.Contains("particles Jack/Spirit/DeathEffect playing", dead);
		Assert.DoesNotContain("PostDeathBookEffect", game.Run("wait 3.2", "show"));
		string book = game.Run("wait 0.3", "show");
		Assert.Contains("particles Jack/Spirit/PostDeathBookEffect playing", book);
		Assert.Equal("final", spirit.playing);
		// The closing lines (state 4) wait 5 s for it, the victory (5) after them.
		Assert.Equal(4, Game.Find("GameRef").GetComponent<GameLogicController>().currentGameState);
		Assert.Contains("gui Box (389,38 245x94) Victory", game.Run("wait 6", "show"));
		NoExceptions(game);
	}

	[Fact]
	public void SpellBookFromThePauseMenuClearsTheWaveOrTheGolemAndStartsTheWavesAgain()
	{
		foreach (int level in new[] { 10, 15 })
		{
			Game game = Fight(level, Fireball);
			string book = game.Run("wait 5", "key Escape", "click 512,309", "wait 2", "show");
			Assert.Contains("guitexture MenuBackdrop(Clone)", book);
			Assert.DoesNotContain("Golem(Clone)", book);
			Assert.DoesNotMatch("(Husk|Emberling)\\(Clone\\)/Glow glowPlane at \\d+,\\d+ visible", book);
			string again = game.Run("click 900,128", "wait 2", "show");
			Assert.Contains("particles SpawnParticles(Clone) playing", again);
			Assert.Contains(Doll + "512,384 hidden", again);
			Assert.Contains(level == 10 ? "Husk(Clone)" : "object Golem(Clone) - at 778,218 visible", game.Run("wait 2.5", "show"));
			NoExceptions(game);
		}
	}
}
