using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static RuleScene;

// The spell book's spells (host/Spells.cs) picked from the book and traced in story level 1.
public class SpellTests
{
	// Story level 1 of a player who has every entry: all levels cleared, the best challenge score.
	const string Profile = "FirstEverRun int 1\nPatternScaleValue float 0.5\nNodeScaleValues float 1\n" +
		"SelectionRadialSize float 0.38\nMenuIngameButtonSize float 0.15\nSmallAspectRatio int 1\n" +
		"SNCompleted int 22\nChallengeLevelScore int 99\nSN01 int 0\n";
	static readonly string[] Tabs = { "307,677", "512,677", "717,677", "921,677" };
	static readonly string[] Slots = { "84,172", "84,315", "84,458", "84,590" };

	WizardHealthController player, enemy;
	string[] loadout;

	// The book's icons on the page showing, by spell: the point in the middle of each.
	static Dictionary<string, string> Icons(string screen)
	{
		Dictionary<string, string> icons = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(screen, @"AbilityIGUI \((\d+),(\d+) (\d+)x\d+\) (\w+)Icon"))
		{
			int half = int.Parse(m.Groups[3].Value) / 2;
			icons[m.Groups[4].Value] = (int.Parse(m.Groups[1].Value) + half) + "," + (int.Parse(m.Groups[2].Value) + half);
		}
		return icons;
	}

	// Level 1 on the given profile, the dialogue skipped: the spell book open.
	static Game Book(string profile)
	{
		Game game = new Game(profile);
		game.Run("load 1", "wait 2.5", "click 512,700", "wait 0.1");
		return game;
	}

	// The spells dragged into the slots from the top, the battle started and its countdown over;
	// a quiet enemy casts nothing.
	Game Fight(bool quiet, params string[] spells)
	{
		Game game = Book(Profile);
		loadout = spells;
		for (int i = 0; i < spells.Length; i++)
			foreach (string tab in Tabs)
			{
				Dictionary<string, string> icons = Icons(game.Run("click " + tab, "show"));
				if (!icons.ContainsKey(spells[i])) continue;
				game.Run("drag " + icons[spells[i]] + " " + Slots[i]);
				break;
			}
		game.Run("click 900,128");
		player = Game.Find("Player").GetComponent<WizardHealthController>();
		enemy = Game.Find("Tessel").GetComponent<WizardHealthController>();
		enemy.GetComponent<WizardAIController>().enabled = !quiet;
		game.Run("wait 3");
		return game;
	}

	// Picks the spell by its key (key 1 is the last slot filled), traces all its nodes, then runs
	// the commands after.
	string Cast(Game game, string spell, params string[] after)
	{
		string trace = "drag " + string.Join(" ", Enumerable.Range(0, 5).Select(k => spell + "/Node" + k));
		return game.Run(new[] { "key Alpha" + (loadout.Length - System.Array.IndexOf(loadout, spell)), trace }.Concat(after).ToArray());
	}

	static int Bar(string screen, string bar, int which)
	{
		return int.Parse(Regex.Matches(screen, "guitexture " + bar + @"\(Clone\) \(\d+,\d+ (\d+)x")[which].Groups[1].Value);
	}

	[Fact]
	public void EveryEntryCastsFromTheBookByTracingWithoutFizzleOrException()
	{
		Game book = Book(Profile);
		List<string> spells = new List<string>();
		foreach (string tab in Tabs) spells.AddRange(Icons(book.Run("click " + tab, "show")).Keys);
		Assert.Equal(30, spells.Count);
		for (int g = 0; g < spells.Count; g += 4)
		{
			string[] four = spells.Skip(g).Take(4).ToArray();
			Game game = Fight(true, four);
			foreach (string spell in four) Cast(game, spell, "wait 0.6");
			string screen = game.Run("wait 5", "show");
			Assert.DoesNotContain("fizzleEffectPrefab", screen);
			Assert.DoesNotContain("Exception", game.Printed);
		}
	}

	static IEnumerable<string> Shown(string screen)
	{
		return Regex.Matches(screen, @"AbilityIGUI \S+ \S+ (\w+)Icon").Select(m => m.Groups[1].Value);
	}

	[Fact]
	public void EntriesTakeTheirPatternsElementAndUnlockByStoryOrChallenge()
	{
		Game game = Book(Profile.Replace("SNCompleted int 22", "SNCompleted int 2").Replace("ChallengeLevelScore int 99", "ChallengeLevelScore int 5"));
		string attack = game.Run("show"), power = game.Run("click 717,677", "show"), hex = game.Run("click 921,677", "show");
		Assert.Equal(new[] { "Fireball", "FrostShard", "Boulder", "Cinder", "Locked", "Locked", "Ripple", "Static", "Sacrifice" }, Shown(attack));
		Assert.Equal(new[] { "Ray", "Locked", "Meditate", "Empower", "Charge", "Amplify" }, Shown(power));
		Assert.Equal(new[] { "Leech", "Daze", "Weaken", "Locked", "Expose", "Locked", "Whisper" }, Shown(hex));
		// A locked entry cannot be dragged into the loadout.
		game.Run("drag 493,426 84,172");
		Assert.Contains("LoadoutPoint (20,107 129x131) BlankBox", game.Run("show"));
		EntryManager[] entries = Game.Find("SpellBook").GetComponentsInChildren<EntryManager>();
		Assert.Equal(30, entries.Length);
		foreach (EntryManager em in entries)
			Assert.Equal(em.AssociatedAbility.GetComponent<TargetHandler>().elementNo, em.AssociatedElement);
	}

	[Fact]
	public void DamageProjectilesTakeTheEnemysShieldThenHealthAndManaBurnTakesManaAndHealth()
	{
		Game game = Fight(true, "Fireball", "Siphon");
		enemy.ShieldAccumulator = 20;
		Assert.Equal(90, Bar(game.Run("wait 0.1", "show"), "ShieldBar", 0));
		string hit = Cast(game, "Fireball", "wait 3", "show");
		Assert.DoesNotContain("ShieldBar", hit);
		Assert.Equal(271, Bar(hit, "HealthBar", 1));
		// A full trace burns 30 mana and 0.6 of it from health.
		Cast(game, "Siphon", "wait 3");
		Assert.Equal(70, enemy.mana);
		Assert.Equal(72, enemy.health, 3);
	}
}
