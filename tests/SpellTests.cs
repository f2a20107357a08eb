/*
 * Plays story level 1 through the scripted Game. Fight reads the book's icon rectangles from
 * "show", drags the chosen spells into the slots, starts the battle and stores the two wizards and
 * the loadout. Cast then needs that loadout to turn a spell name into its key before tracing its
 * five nodes. Tests check bar widths, particle lines and wizard fields after timed waits. The last
 * two tests skip the level and build scenes with RuleScene and Build to drive buffs and projectile
 * hits directly.
 */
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
	/// <summary>
	/// Click points of the book's four tabs, then of the four loadout slots from the top.
	/// </summary>
	static readonly string[] Tabs = { "307,677", "512,677", "717,677", "921,677" };
	static readonly string[] Slots = { "84,172", "84,315", "84,458", "84,590" };

	/// <summary>
	/// These are set by every Fight call and read by Cast and the tests, so a test must call Fight
	/// first.
	/// </summary>
	WizardHealthController player, enemy;
	string[] loadout;

	// The book's icons on the page showing, by spell: the point in the middle of each.
	static Dictionary<string, string> Icons(string screen)
	{
		Dictionary<string, string> icons = new Dictionary<string, string>();
		// Captures x, y, width and name. The height is skipped and half the width is used both
		// ways, so an icon at 100,200 122x122 maps to 161,261.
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
				// Tabs that don't show the spell are skipped; the first tab that does is used.
				if (!icons.ContainsKey(spells[i])) continue;
				game.Run("drag " + icons[spells[i]] + " " + Slots[i]);
				break;
			}
		game.Run("click 900,128");
		player = Game.Find("Player").GetComponent<WizardHealthController>();
		enemy = Game.Find("Tessel").GetComponent<WizardHealthController>();
		// The AI is set before the countdown, so a quiet enemy never starts a cast.
		enemy.GetComponent<WizardAIController>().enabled = !quiet;
		game.Run("wait 3");
		return game;
	}

	// Picks the spell by its key (key 1 is the last slot filled), traces all its nodes, then runs
	// the commands after.
	string Cast(Game game, string spell, params string[] after)
	{
		string trace = "drag " + string.Join(" ", Enumerable.Range(0, 5).Select(k => spell + "/Node" + k));
		// Key numbers run backwards from the last slot: with four spells, the first is Alpha4 and
		// the fourth Alpha1.
		return game.Run(new[] { "key Alpha" + (loadout.Length - System.Array.IndexOf(loadout, spell)), trace }.Concat(after).ToArray());
	}

	static int Bar(string screen, string bar, int which)
	{
		// Width of the which-th clone of that bar in screen order, with 0 for the first.
		return int.Parse(Regex.Matches(screen, "guitexture " + bar + @"\(Clone\) \(\d+,\d+ (\d+)x")[which].Groups[1].Value);
	}

	[Fact]
	public void EveryEntryCastsFromTheBookByTracingWithoutFizzleOrException()
	{
		Game book = Book(Profile);
		List<string> spells = new List<string>();
		foreach (string tab in Tabs) spells.AddRange(Icons(book.Run("click " + tab, "show")).Keys);
		// The four tabs hold 30 entries between them.
		Assert.Equal(30, spells.Count);
		// Spells go four at a time, as the slots allow; the last group has two, so Fight fills
		// only two slots.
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
	public void EntriesUnlockByStoryOrChallenge()
	{
		// Fewer cleared story levels and a low challenge score leave some entries locked.
		Game game = Book(Profile.Replace("SNCompleted int 22", "SNCompleted int 2").Replace("ChallengeLevelScore int 99", "ChallengeLevelScore int 5"));
		string attack = game.Run("show"), power = game.Run("click 717,677", "show"), hex = game.Run("click 921,677", "show");
		Assert.Equal(new[] { "Fireball", "FrostShard", "Boulder", "Cinder", "Locked", "Locked", "Ripple", "Static", "Sacrifice" }, Shown(attack));
		Assert.Equal(new[] { "Ray", "Locked", "Meditate", "Empower", "Charge", "Amplify" }, Shown(power));
		Assert.Equal(new[] { "Leech", "Daze", "Weaken", "Locked", "Expose", "Locked", "Whisper" }, Shown(hex));
		// A locked entry cannot be dragged into the loadout.
		game.Run("drag 493,426 84,172");
		Assert.Contains("LoadoutPoint (20,107 129x131) BlankBox", game.Run("show"));
	}

	[Fact]
	public void DamageProjectilesTakeTheEnemysShieldThenHealthAndManaBurnTakesManaAndHealth()
	{
		Game game = Fight(true, "Fireball", "Siphon");
		enemy.ShieldAccumulator = 20;
		// A 20-point shield shows as a 90-wide bar.
		Assert.Equal(90, Bar(game.Run("wait 0.1", "show"), "ShieldBar", 0));
		string hit = Cast(game, "Fireball", "wait 3", "show");
		Assert.DoesNotContain("ShieldBar", hit);
		// The Fireball takes the whole shield, so the bar goes, and the health bar at index 1
		// shrinks to 271.
		Assert.Equal(271, Bar(hit, "HealthBar", 1));
		// A full trace burns 30 mana and 0.6 of it from health.
		Cast(game, "Siphon", "wait 3");
		Assert.Equal(70, enemy.mana);
		// Taking 18 of health (0.6 × 30) leaves 72, so the enemy stood at 90 after the Fireball.
		Assert.Equal(72, enemy.health, 3);
	}

	[Fact]
	public void OverTimeStunAndStopRegenProjectilesKeepActingForTheirDuration()
	{
		Game game = Fight(true, "Cinder", "Paralyse", "Seal");
		Cast(game, "Cinder", "wait 0.5");
		Cast(game, "Paralyse", "wait 0.5");
		// Each hex is cast 0.5 s after the last, and 3.2 s later all three have landed.
		string hit = Cast(game, "Seal", "wait 3.2", "show");
		Assert.Contains("particles Tessel/Burn playing", hit);
		Assert.Contains("stunnedBlingPrefab(Clone)", hit);
		Assert.False(enemy.CastCheck());
		Assert.Equal(0, enemy.manaRateModifier);
		// Three seconds on, the stun has ended, while the burn still runs and mana regeneration
		// stays stopped.
		string later = game.Run("wait 3", "show");
		Assert.DoesNotContain("stunnedBlingPrefab(Clone)", later);
		Assert.True(enemy.CastCheck());
		Assert.Contains("particles Tessel/Burn playing", later);
		Assert.Equal(0, enemy.manaRateModifier);
		// The burn takes 4 a second for the 6 seconds of a full trace, beside three hits of 5.
		string after = game.Run("wait 2", "show");
		Assert.DoesNotContain("Tessel/Burn", after);
		Assert.Equal(1, enemy.manaRateModifier);
		// 100 − 24 − 15 leaves 61, checked to whole points.
		Assert.Equal(61, enemy.health, 0);
	}

	[Fact]
	public void SelfSpellsRaiseShieldHealthAndManaOrSetABuffThatEnds()
	{
		Game game = Fight(true, "Ward", "Regrowth", "Surge", "Fortify");
		// With no shield at the start there is no ShieldBar line.
		Assert.DoesNotContain("ShieldBar", game.Run("show"));
		Assert.Equal(224, Bar(Cast(game, "Ward", "show"), "ShieldBar", 0));
		// Health is lowered first so Regrowth has room to heal; 4 s of it gives 65 to 67.
		player.health = 50;
		Assert.Contains("particles Player/Replenish playing", Cast(game, "Regrowth", "wait 4", "show"));
		Assert.InRange(player.health, 65, 67);
		// Mana regeneration is stopped so only Surge's 40 changes the mana.
		player.manaRate = 0;
		float mana = player.mana;
		Cast(game, "Surge");
		Assert.Equal(mana + 40, player.mana);
		Assert.Contains("particles Player/FortifySelf playing", Cast(game, "Fortify", "show"));
		Assert.Equal(0.5f, player.overallDefenceModifier);
		// After 6.2 s more, Fortify and Regrowth have both ended and health has reached 82.
		string after = game.Run("wait 6.2", "show");
		Assert.DoesNotContain("Player/FortifySelf", after);
		Assert.DoesNotContain("Player/Replenish", after);
		Assert.Equal(1, player.overallDefenceModifier);
		Assert.Equal(82, player.health, 0);
	}

	[Fact]
	public void ModifierSpellsChangeWhatTheNextProjectileDoes()
	{
		Game game = Fight(true, "Empower", "Charge", "Amplify", "Paralyse");
		Assert.Contains("particles Player/Energise playing", Cast(game, "Empower", "show"));
		Cast(game, "Charge");
		Assert.Contains("particles Player/Amplify playing", Cast(game, "Amplify", "show"));
		Cast(game, "Paralyse", "wait 3.5");
		// 5 damage, times 1.5 for Empower and 2.5 for Charge, spent by this one hex; a stun of
		// 3 seconds, times 2.5 for Amplify.
		Assert.Equal(1, player.singleOffensiveDamageModifier);
		Assert.Equal(100 - 18.75f, enemy.health, 3);
		// 3 × 2.5 gives a 7.5 s stun: it is still on 6 s after the 3.5 s wait and gone 1.5 s
		// later.
		Assert.Contains("stunnedBlingPrefab(Clone)", game.Run("wait 6", "show"));
		Assert.DoesNotContain("stunnedBlingPrefab(Clone)", game.Run("wait 1.5", "show"));
		// Both other modifiers are back to 1 by then.
		Assert.Equal(1, player.offensiveDamageModifier);
		Assert.Equal(1, player.abilityEffectModifier);
	}

	[Fact]
	public void AProjectileCatchingAnotherMergesByTheElementWeightsAndTakesItsDelta()
	{
		Game game = Fight(true, "Ripple", "Fireball");
		Cast(game, "Ripple", "wait 1");
		Cast(game, "Fireball", "wait 2");
		ProjectileInteractiveController fireball = Game.Find("FireballProjectile").GetComponent<ProjectileInteractiveController>();
		// The Ripple is gone, merged into the Fireball that caught it.
		Assert.Null(Game.Find("RippleProjectile"));
		// Fire weighs 1.5 against water, water 0.75 against fire: (60 * 1.5 + 10 * 0.75) / 1.5.
		Assert.Equal(65, fireball.ProjectileMass, 3);
		Assert.Equal(1.5f, fireball.DamageValueModifier, 3);
		Assert.Equal(0.3f * 7 / 4, fireball.Speed, 3);
		Assert.Equal(100, enemy.health);
		// The merged bolt lands and takes 45 off the enemy's 100.
		Assert.Equal(166, Bar(game.Run("wait 6", "show"), "HealthBar", 1));
		Assert.Equal(55, enemy.health, 3);
	}

	[Fact]
	public void BeamsAndRepeatSpawnersHitUntilTheyStop()
	{
		Game game = Fight(false, "Ray");
		// Waits up to 6 s for the enemy's bolt icon, so the enemy is casting when the Ray goes
		// out; the player still ends at 100.
		for (int i = 0; i < 60 && !game.Run("show").Contains("TesselBoltIcon"); i++) game.Run("wait 0.1");
		Assert.Contains("RayInstance(Clone)/BeamEdge", Cast(game, "Ray", "wait 2", "show"));
		// The beam is still there at 2.9 s and gone by 3.3 s.
		Assert.Contains("RayInstance(Clone)/BeamEdge", game.Run("wait 0.9", "show"));
		Assert.DoesNotContain("BeamEdge", game.Run("wait 0.4", "show"));
		Assert.Equal(100, player.health);
		// A fresh quiet fight for Volley: its shots take 24 off 100, and its cast effect is gone
		// within 4 s.
		game = Fight(true, "Volley");
		Assert.Contains("particles projectileCastEffect(Clone) playing", Cast(game, "Volley", "wait 1", "show"));
		string after = game.Run("wait 3", "show");
		Assert.DoesNotContain("projectileCastEffect", after);
		Assert.Equal(76, enemy.health);
	}

	[Fact]
	public void RemoveAllClearsThePlayersBuffsAndManaAndRenewsTheTokens()
	{
		Game game = Fight(true, "Empower", "Fortify", "Cleanse");
		Cast(game, "Empower");
		Cast(game, "Fortify");
		PlayerSpellTokenHandler tokens = Game.Find("Player").GetComponentInChildren<PlayerSpellTokenHandler>();
		// Token 1 is spent after the two casts; Cleanse gives back tokens 1 and 3, besides
		// clearing both buffs and all mana.
		Assert.False(tokens.TokenCheck(1));
		string after = Cast(game, "Cleanse", "show");
		Assert.Contains("particles Player/Purge playing", after);
		Assert.DoesNotContain("Player/Energise", after);
		Assert.DoesNotContain("Player/FortifySelf", after);
		Assert.Equal(1, player.offensiveDamageModifier);
		Assert.Equal(1, player.overallDefenceModifier);
		Assert.Equal(0, player.mana);
		Assert.True(tokens.TokenCheck(1));
		Assert.True(tokens.TokenCheck(3));
	}

	[Fact]
	public void DamageReturnSendsTheSummedDamageTimesItsModifierAtTheEnemysHealth()
	{
		Game game = Fight(true, "Backlash", "Sacrifice");
		enemy.ShieldAccumulator = 10;
		Assert.Contains("particles Player/MindShock playing", Cast(game, "Backlash", "show"));
		Cast(game, "Sacrifice", "wait 0.2");
		// Sacrifice costs the player 10 health, which Backlash sums.
		Assert.Equal(90, player.health);
		string fired = game.Run("wait 5", "show");
		Assert.DoesNotContain("Player/MindShock", fired);
		Assert.Contains("ProjectileContainer/DamageReturnProjectile(Clone)", fired);
		game.Run("wait 3");
		// That 10 comes back as 20 on the enemy's health, while its 10-point shield is left as it
		// was.
		Assert.Equal(80, enemy.health);
		Assert.Equal(10, enemy.ShieldAccumulator);
	}

	[Fact]
	public void EachBuffChangesItsValueWhileAttachedAndItsDetachRestoresIt()
	{
		Game game = Fight(true, "Fireball");
		BuffManager buffs = GameReferee.GetManager<BuffManager>();
		GameObject p = player.gameObject;
		PlayerController wand = Game.Find("PlayerControllerMouse").GetComponent<PlayerController>();
		// Each case pairs a 1 s buff with a getter for the value it changes and that value while
		// attached.
		var cases = new (IBuff buff, System.Func<float> value, float during)[] {
			(new HealthRegenBuff(-3, 1, false, p, "Burn"), () => player.HealthRate, -3),
			(new OverallAttackModifierBuff(0.5f, 1, false, p, "Energise"), () => player.offensiveDamageModifier, 1.5f),
			(new OverallDefenceModifierBuff(-0.5f, 1, false, p, "FortifySelf"), () => player.overallDefenceModifier, 0.5f),
			(new AbilityEffectModifierBuff(1, 1, false, p, "Amplify"), () => player.abilityEffectModifier, 2),
			(new StopRegenManaBuff(0, 1, false, p), () => player.manaRateModifier, 0),
			(new DisableBuff(0, 1, false, p), () => player.stunCounter, 1),
			(new GodModeOnBuff(0, 1, false, p), () => player.GodMode ? 1 : 0, 1),
			(new AbsorbDamageBuff(0.5f, 1, false, p), () => player.DamageVector, -0.5f) };
		// The values before, compared again once the buffs end.
		float[] before = cases.Select(c => c.value()).ToArray();
		foreach (var c in cases) buffs.AddBuff(c.buff);
		// AddBuff applies each change at once, before any frame runs.
		Assert.Equal(cases.Select(c => c.during), cases.Select(c => c.value()));
		string[] effects = { "Player/Burn ", "Player/Energise ", "Player/FortifySelf ", "Player/Amplify " };
		string during = game.Run("wait 0.1", "show");
		Assert.All(effects, e => Assert.Contains(e, during));
		// The disable also shows the stun overlay and disables the mouse controller.
		Assert.Contains("stunnedOverlayPrefab(Clone) stunnedOverlayPrefab at 512,439 visible", during);
		Assert.True(wand.isDisabled);
		string after = game.Run("wait 1.2", "show");
		// 1.2 s outlasts each 1 s buff, so every value is back.
		Assert.Equal(before, cases.Select(c => c.value()));
		Assert.All(effects, e => Assert.DoesNotContain(e, after));
		Assert.False(wand.isDisabled);
		// In god mode a disable stuns nothing, and its end takes away no other stun.
		buffs.AddBuff(new DisableBuff(0, 2, true, p));
		buffs.AddBuff(new GodModeOnBuff(0, 1, false, p));
		buffs.AddBuff(new DisableBuff(0, 1, true, p));
		game.Run("wait 1.2");
		// The 2 s disable added before god mode is still running, hence one stun.
		Assert.Equal(1, player.stunCounter);
	}

	// A projectile of kind T tagged with the element, started as a spell instance starts one.
	static T Flying<T>(string element, float mass) where T : ProjectileInteractiveController
	{
		GameObject go = Build.Obj("Bolt", null, element);
		T p = Build.Add<T>(go);
		Build.Add<Rigidbody>(go);
		Build.Sphere(go, 0.3f, true);
		p.ProjectileMass = mass;
		p.SpeedLevel = 10;
		p.spellCastSound = Build.Clip("spellCastSound");
		p.SpellBuffEffect = Build.Prefab("SpellBuffEffect");
		Build.Add<ParticleHandlerShuriken>(p.SpellBuffEffect);
		p.startingDirection = 1;
		p.CalledStart();
		return p;
	}

	[Fact]
	public void InTheSameDirectionOnlyTheHeavierLivesFireKeepsTheMergedMassAndTheSurvivorTakesTheDeltas()
	{
		Load(Container);
		// Fire 50 weighted 1.2 catches 20: fire merges both weights; the other deltas are added,
		// the duration's taken as a share, none below 0.
		ProjectileInteractiveController fire = Flying<ProjectileInteractiveControllerBasicDamage>("Element1", 50);
		// Speed is read after CalledStart so each hit below can pass the same speed.
		float speed = fire.Speed;
		fire.VSElementModifier = 1.2f;
		fire.SecondaryDuration = 4;
		fire.ReceiveHitVariables(20, speed, 4, 0.5f, -2, -0.5f, 1);
		fire.ResolveProjectileHit(1);
		// 50 × 1.2 + 20 = 80, divided back by the 1.2 weight: 66.67.
		Assert.Equal(80 / 1.2f, fire.ProjectileMass, 3);
		// Damage modifier 1 + 0.5, the secondary modifier floored at 0, the duration of 4 cut to
		// 2, and speed up by 1.
		Assert.Equal(new[] { 1.5f, 0, 2, speed + 1 }, new[] { fire.DamageValueModifier, fire.SecondaryValueModifier, fire.SecondaryDuration, fire.Speed });
		// Other elements go back to their starting mass; water and earth always subtract.
		foreach (var (element, other, mass) in new[] { ("Element4", 1, 50f), ("Element2", 3, 30f), ("Element3", 2, 30f) })
		{
			ProjectileInteractiveController p = Flying<ProjectileInteractiveControllerBasicDamage>(element, 50);
			p.VSElementModifier = 1;
			p.ReceiveHitVariables(20, speed, other, 0, 0, 0, 0);
			p.ResolveProjectileHit(1);
			Assert.Equal(mass, p.ProjectileMass, 3);
			Assert.True(p.collider.enabled);
		}
		// The lighter or equal one dies, and still takes the speed.
		ProjectileInteractiveController even = Flying<ProjectileInteractiveControllerBasicDamage>("Element1", 20);
		even.VSElementModifier = 1;
		even.ReceiveHitVariables(20, speed, 1, 0, 0, 0, 1);
		even.ResolveProjectileHit(1);
		Assert.False(even.collider.enabled);
		Assert.Equal(speed + 1, even.Speed);
		// A merging bolt that lives goes back to its mass, speeds up by its share and grows.
		ProjectileInteractiveControllerBasicDamageMerge comet = Flying<ProjectileInteractiveControllerBasicDamageMerge>("Element1", 40);
		comet.SpeedPercentageAdditive = 0.5f;
		comet.DamageValueDeltaAdditive = 0.5f;
		comet.SecondaryDurationDeltaAdditive = 2;
		comet.VSElementModifier = 1.5f;
		// Catching a bolt of 10, the comet keeps 40, runs at 1.5 times speed from its 0.5 share,
		// and takes damage modifier 1.5 and duration 2 from its own deltas.
		comet.ReceiveHitVariables(10, -speed, 2, 0, 0, 0, 0);
		comet.ResolveProjectileHit(1);
		Assert.Equal(new[] { 40, speed * 1.5f, 1.5f, 2 }, new[] { comet.ProjectileMass, comet.Speed, comet.DamageValueModifier, comet.SecondaryDuration });
		// The rigidbody's velocity is set to the new speed along its forward.
		Near(comet.transform.forward * speed * 1.5f, comet.rigidbody.velocity);
	}
}
