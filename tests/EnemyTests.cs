using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;

// The enemies of host/Enemies.cs fighting in story levels, and the rules of their brains.
public class EnemyTests
{
	const string Profile = "FirstEverRun int 1\nPatternScaleValue float 0.5\nNodeScaleValues float 1\n" +
		"SelectionRadialSize float 0.38\nMenuIngameButtonSize float 0.15\nSNCompleted int 0\nSN01 int 0\n";
	const string Fireball = "drag Fireball/Node0 Fireball/Node1 Fireball/Node2 Fireball/Node3 Fireball/Node4";

	// Level n with Fireball in the first slot, the battle started and its countdown over.
	static Game Level(int n)
	{
		Game game = new Game(Profile);
		game.Run("load " + n, "wait 2.5");
		if (n == 1) game.Run("click 512,700", "wait 0.1");
		game.Run("drag 401,563 84,172", "click 900,128", "wait 3");
		return game;
	}

	// The foe with the given brain, from the story table or the challenge's, fighting in level 2.
	static Game Fight(Type brain)
	{
		Foe kept = Enemies.Story[1];
		Enemies.Story[1] = Enemies.Story.Concat(Enemies.ChallengeBrains).First(f => f.Brain == brain);
		try { return Level(2); }
		finally { Enemies.Story[1] = kept; }
	}

	static GameObject Enemy() { return GameObject.FindWithTag("Enemy"); }
	static WizardAIController Brain() { return Enemy().GetComponent<WizardAIController>(); }
	static WizardAIDecisionMaker Decisions() { return Enemy().GetComponent<WizardAIDecisionMaker>(); }
	static WizardHealthController Health(string tag) { return GameObject.FindWithTag(tag).GetComponent<WizardHealthController>(); }

	// The icon the enemy announces its next spell or decision with, "" when none.
	static string Announced()
	{
		Texture icon = GameObject.FindWithTag("GameHandler").GetComponent<GameHandler>().GetSpellIcon().texture;
		return icon == null ? "" : icon.name;
	}

	static HashSet<GameObject> Flying()
	{
		HashSet<GameObject> flying = new HashSet<GameObject>();
		foreach (Transform p in GameObject.FindWithTag("ProjectileContainer").transform)
			if (p.gameObject.activeSelf) flying.Add(p.gameObject);
		return flying;
	}

	// Runs the seconds frame by frame: the spells whose projectiles set off meanwhile, in order.
	static List<string> Casts(Game game, float seconds)
	{
		List<string> casts = new List<string>();
		HashSet<GameObject> flying = Flying();
		for (int i = 0; i < Math.Round(seconds * 60); i++)
		{
			game.Host.Wait(1f / 60);
			HashSet<GameObject> now = Flying();
			foreach (GameObject p in now)
				if (!flying.Contains(p)) casts.Add(p.name.Replace("Projectile(Clone)", ""));
			flying = now;
		}
		return casts;
	}

	// Runs frames until the condition holds, at most the seconds.
	static void Until(Game game, Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !condition(); i++) game.Host.Wait(1f / 60);
		Assert.True(condition());
	}

	static void NoExceptions(Game game)
	{
		game.Run("wait 0");
		Assert.DoesNotContain("Exception", game.Printed);
	}

	[Fact]
	public void EveryEnemyAnnouncesItsSpellsAndWoundsThePlayerWithinTwentySeconds()
	{
		// The story levels that place a wizard, then the challenge's brains in level 2.
		for (int k = 1; k <= 22 + Enemies.ChallengeBrains.Length; k++)
		{
			if (k <= 22 && Enemies.Story[k - 1] is Waves) continue;
			Game game = k <= 22 ? Level(k) : Fight(Enemies.ChallengeBrains[k - 23].Brain);
			string[] spells = Brain().spellInstancePrefabs.Select(s => s.name).ToArray();
			HashSet<string> icons = new HashSet<string>();
			List<string> casts = new List<string>();
			for (int i = 0; i < 40; i++)
			{
				casts.AddRange(Casts(game, 0.5f));
				icons.Add(Announced());
			}
			string enemy = Enemy().name;
			Assert.True(spells.Any(s => icons.Contains(s + "Icon")), enemy + " announced " + string.Join(" ", icons));
			Assert.True(casts.Any(c => spells.Contains(c)), enemy + " cast " + string.Join(" ", casts));
			Assert.True(Health("Player").health < Health("Player").MaxHealth, enemy + " never hit the player");
			NoExceptions(game);
		}
	}

	[Fact]
	public void DecisionMakerWeighsBothWizardsHealthDefenceHitsPurgeReactionAndIdle()
	{
		WizardHealthController player = null, self = null;
		WizardAIDecisionMaker dm = null, idler = null;
		WizardAIReactionTrigger trigger = null;
		SpellInstanceProjectileBasicDamage caster = null;
		RuleScene.Load(() =>
		{
			RuleScene.Referee();
			RuleScene.Container();
			player = RuleScene.Wizard("Player", "Player", new Vector3(-4, 0, 0));
			self = RuleScene.Wizard("Enemy", "Enemy", new Vector3(4, 0, 0));
			dm = Add<WizardAIDecisionMaker>(self.gameObject);
			trigger = Add<WizardAIReactionTrigger>(Obj("Reaction", self.gameObject, "AIReaction"));
			idler = Add<WizardAIDecisionMaker>(RuleScene.Wizard("Other", "Enemy", new Vector3(4, 0, 10)).gameObject);
			idler.ReactionWeighting = 1;
			idler.IdleChanceGrowth = 1;
			idler.IdleChanceMax = 1;
			caster = RuleScene.Caster("Caster", new Vector3(2, 0, 0), 90, RuleScene.Projectile("Element1", 10));
		});
		// Nothing weighs: attack (6).
		Assert.Equal(6, dm.ConditionChecks());
		// Below its threshold (half health) a wizard weighs 1 - health / (max * threshold), times the weighting.
		dm.PlayerHealthWeighting = 2;
		player.health = 20;
		Assert.Equal(1, dm.ConditionChecks());
		// After an interrupt the last decision is rolled again until another comes up, even when
		// its weight alone covers every roll.
		dm.PlayerHealthWeighting = 0.5f;
		Assert.Equal(6, dm.ConditionChecks(true));
		dm.PlayerHealthWeighting = 2;
		Assert.Equal(1, dm.ConditionChecks());
		Assert.Equal(6, dm.ConditionChecks(true));
		player.health = 60;
		dm.PlayerHealthWeighting = 2;
		Assert.Equal(6, dm.ConditionChecks());
		self.health = 20;
		dm.SelfHealthWeighting = 2;
		Assert.Equal(2, dm.ConditionChecks());
		self.health = 100;
		// Defensiveness grows each roll and starts again from 0 once chosen.
		dm.DefensiveWeighting = 1;
		dm.DefensiveGrowth = 1;
		Assert.Equal(3, dm.ConditionChecks());
		Assert.Equal(0f, dm.Defensiveness);
		dm.DefensiveGrowth = 0;
		Assert.Equal(6, dm.ConditionChecks());
		// A hit weighs TakeHitWeighting, fading by TakeHitDecay a second.
		dm.TakeHitWeighting = 2;
		dm.TakeHitDecay = 1;
		caster.ExecuteSpell();
		RuleScene.Run(1);
		Assert.Equal(4, dm.ConditionChecks());
		RuleScene.Run(2);
		Assert.Equal(6, dm.ConditionChecks());
		// A draining health rate weighs PurgeWeight.
		dm.PurgeWeight = 1;
		self.HealthRate = -1;
		Assert.Equal(5, dm.ConditionChecks());
		self.HealthRate = 0;
		// The reaction trigger's weight, times the weighting.
		dm.ReactionWeighting = 1;
		trigger.TotalReactionWeight = 1;
		Assert.Equal(0, dm.ConditionChecks());
		// Without a trigger the reaction weighs nothing; the idle chance grows each roll until it
		// fires (500, a taunt) and starts again.
		Assert.Equal(0f, idler.ReactionWeighting);
		Assert.Equal(new[] { 6, 500, 6, 500 }, Enumerable.Range(0, 4).Select(i => idler.ConditionChecks()));
	}

	[Fact]
	public void SingleCastsArePickedByWeightAndEachPickCarriesItsAdjustmentIntoTheNextRoll()
	{
		Game game = Fight(typeof(WizardAIControllerHighCombosEnemy1));
		WizardAIController ai = Brain();
		ai.ProjectileComboExclusiveNumber = 2;
		Func<float[], float[], int[]> picks = (chances, adjustments) =>
		{
			ai.ProjectileSingleCastPercentages = chances;
			ai.ProjectileSingleCastAdjustments = adjustments;
			int[] counts = new int[3];
			for (int i = 0; i < 1000; i++) counts[ai.SingleOffensive()]++;
			return counts;
		};
		int[] weighted = picks(new[] { 0.25f, 0.75f, 0f }, new float[3]);
		Assert.InRange(weighted[0], 200, 300);
		Assert.Equal(0, weighted[2]);
		// Chances that add to less than the roll give the idle result (500): the enemy taunts.
		ai.ProjectileComboChancePercentage = -1;
		ai.ProjectileComboChanceGrowth = 0;
		ai.ProjectileSingleCastPercentages = new float[3];
		ai.ZeroFSM(6);
		Until(game, () => ai.Decision == 500 && ai.FSMState == 4, 6);
		NoExceptions(game);
		// A single cast waits its own spell's post delay.
		ai.ProjectileSingleCastPercentages = new[] { 0f, 1f, 0f };
		ai.ProjectileSingleCastDelay = new[] { 0.5f, 0.5f, 0.5f };
		ai.ProjectileSinglePostDelay = new[] { 0.5f, 3f, 0.5f };
		ai.ZeroFSM(6);
		Until(game, () => ai.Decision == 6 && ai.FSMState == 4, 10);
		game.Run("wait 2.5");
		Assert.Equal(4, ai.FSMState);
		// Carried past 1 the roll gives the last single spell, below 0 the first, whatever their weights.
		int[] up = picks(new[] { 1f, 0f, 0f }, new[] { 0.5f, 0f, 0f });
		Assert.InRange(up[2], 400, 600);
		Assert.Equal(0, up[1]);
		int[] down = picks(new[] { 0f, 0f, 1f }, new[] { 0f, 0f, -0.5f });
		Assert.InRange(down[0], 400, 600);
		Assert.Equal(0, down[1]);
		// Spells past ProjectileComboExclusiveNumber are never single casts.
		ai.ProjectileComboExclusiveNumber = 1;
		Assert.Equal(0, picks(new[] { 0f, 1f, 0f }, new[] { 0f, 2f, 0f })[2]);
	}

	[Fact]
	public void CombosAnnounceThenFireTheirSpellsInTurnFromWhereTheEarlierCombosEnd()
	{
		Game game = Fight(typeof(WizardAIControllerHighCombosEnemy1));
		Health("Player").GodMode = true;
		WizardAIController ai = Brain();
		Assert.Equal(new[] { 3, 4, 5 }, ai.ProjectileComboLengths);
		ai.ProjectileComboChancePercentage = ai.ProjectileComboChanceMaxmimum = 1;
		// A weighted pick: only the second combo weighs.
		ai.ProjectileComboCastPercentages = new[] { 0f, 1f, 0f };
		ai.ZeroFSM(6);
		game.Host.Wait(0.2f);
		Until(game, () => ai.FSMState == 2, 4);
		Assert.Equal("HydraStormIcon", Announced());
		Assert.Equal(new[] { "HydraSpit", "HydraSpit", "HydraCoil", "HydraCoil" }, Casts(game, 3.5f));
		// A directed combo skips the pick.
		ai.ProjectileComboChancePercentage = 1;
		ai.DirectedCombo = true;
		ai.ComboNumber = 2;
		ai.ZeroFSM(6);
		game.Host.Wait(0.2f);
		Until(game, () => ai.FSMState == 2, 4);
		Assert.Equal("HydraTideIcon", Announced());
		Assert.Equal(new[] { "HydraCoil", "HydraFang", "HydraCoil", "HydraFang", "HydraCoil" }, Casts(game, 4));
		Assert.False(ai.DirectedCombo);
		NoExceptions(game);
	}

	// An interrupt bolt cast from just before the enemy, which it strikes at once.
	static SpellInstance InterruptCaster(Game game)
	{
		GameObject bolt = Battle.Projectile("InterruptBolt", typeof(ProjectileInteractiveControllerBasicDamageInterrupt), 4, 10);
		GameObject spell = Battle.Instance("Interrupt", typeof(SpellInstanceProjectileBasicDamage), bolt, 5);
		spell.GetComponent<SpellInstance>().offensiveDamageModifier = 1;
		GameObject caster = (GameObject)UnityEngine.Object.Instantiate(spell, Battle.EnemySpot - new Vector3(1.6f, 0, 0), Quaternion.Euler(0, 90, 0));
		game.Host.Wait(1f / 60);
		return caster.GetComponent<SpellInstance>();
	}

	[Fact]
	public void AnInterruptBoltCutsAnAnnouncedSpellButNotACombo()
	{
		Game game = Fight(typeof(WizardAIControllerHighCombosEnemy1));
		Health("Player").GodMode = true;
		WizardAIController ai = Brain();
		SpellInstance interrupt = InterruptCaster(game);
		ai.ProjectileComboChancePercentage = -1;
		ai.ProjectileComboChanceGrowth = 0;
		ai.ZeroFSM(6);
		Until(game, () => ai.FSMState == 3, 4);
		Assert.NotEqual("", Announced());
		float health = Health("Enemy").health;
		interrupt.ExecuteSpell();
		game.Host.Wait(0.3f);
		Assert.Equal(health - 5, Health("Enemy").health);
		Assert.Equal(0, ai.FSMState);
		Assert.Equal("", Announced());
		Assert.Empty(Casts(game, 1.6f));
		// A combo under way cannot be interrupted.
		ai.ProjectileComboChancePercentage = ai.ProjectileComboChanceMaxmimum = 1;
		ai.DirectedCombo = true;
		ai.ComboNumber = 0;
		ai.ZeroFSM(6);
		Until(game, () => ai.FSMState == 2 && Announced() == "", 6);
		interrupt.ExecuteSpell();
		Assert.Equal(new[] { "HydraFang", "HydraSpit", "HydraFang" }, Casts(game, 1));
		Assert.Equal(health - 10, Health("Enemy").health);
		Assert.Equal(2, ai.FSMState);
		NoExceptions(game);
	}

	[Fact]
	public void ReactionTriggersWeighPassingProjectilesAndTheBrainAnswersTheElementItCounters()
	{
		Game game = Fight(typeof(WizardAIControllerDamageCounterEnemy1));
		WizardAIReactionTriggerElementCounter counter = Enemy().GetComponentInChildren<WizardAIReactionTriggerElementCounter>();
		WizardAIController ai = Brain();
		// The enemy's own bolts pass its trigger the other way, unweighed.
		Until(game, () => Flying().Any(p => p.name.StartsWith("Grudge") && p.transform.position.x < 0), 8);
		Assert.Equal(0, counter.GetCounterElement());
		// No element passed yet: the reaction casts nothing.
		ai.ZeroFSM(0);
		game.Run("wait 7");
		NoExceptions(game);
		Health("Enemy").isDisabled = true;
		game.Run("wait 3", "key Alpha1", Fireball);
		Until(game, () => counter.GetCounterElement() == 1, 3);
		Assert.True(counter.TotalReactionWeight > 0.9f);
		Health("Enemy").isDisabled = false;
		ai.ZeroFSM(0);
		Assert.Equal("GrudgeQuenchIcon", Announced());
		Assert.Contains("GrudgeQuench", Casts(game, 5.5f));
		// Listed elements only, not while cooling down, not moving away; the weight fades.
		counter.CustomTrigger(4, 10, 2);
		counter.CustomTrigger(1, 10, 2);
		Assert.Equal(4, counter.GetCounterElement());
		game.Run("wait 3.1");
		Assert.InRange(counter.TotalReactionWeight, 0.01f, 0.5f);
		counter.CustomTrigger(3, 10, 2);
		counter.CustomTrigger(1, 10, -2);
		Assert.Equal(4, counter.GetCounterElement());
		counter.CustomTrigger(1, 10, 2);
		Assert.Equal(1, counter.GetCounterElement());
		Assert.Equal(1f, counter.TotalReactionWeight);
		// The plain trigger adds the weights of the element, mass and speed that match.
		WizardAIReactionTrigger plain = Add<WizardAIReactionTrigger>(Obj("Plain"));
		plain.ReactionElement = 1;
		plain.ReactionMass = 40;
		plain.ReactionSpeed = 1;
		plain.ReactionElementWeight = 0.4f;
		plain.ReactionMassWeight = 0.2f;
		plain.ReactionSpeedWeight = 0.1f;
		plain.CustomTrigger(1, 40, 2);
		Assert.Equal(0.7f, plain.TotalReactionWeight, 4);
		game.Run("wait 0.1");
		plain.ReactionSpeedUnderTrigger = true;
		plain.CustomTrigger(2, 60, 2);
		Assert.Equal(0.2f, plain.TotalReactionWeight, 4);
		NoExceptions(game);
	}

	[Fact]
	public void DecisionsHealShieldBuffFortifyReturnDamageAndPurge()
	{
		// Each brain, the weighting that makes its decision maker choose, and what the decision does.
		var cases = new (Type brain, int decision, Action<WizardAIDecisionMaker, WizardHealthController> weigh, Func<WizardHealthController, bool> done, string effect)[] {
			(typeof(WizardAIControllerTute1Enemy), 3, (dm, e) => { e.health = 50; dm.Defensiveness = dm.DefensiveWeighting = 1; }, e => e.health == 75, "Poultice"),
			(typeof(WizardAIControllerWaterEnemy1), 2, (dm, e) => { e.health = 20; dm.SelfHealthWeighting = 2; }, e => e.HealthRate == 4, "Replenish"),
			(typeof(WizardAIControllerEarthDefensive1), 3, (dm, e) => dm.DefensiveGrowth = dm.DefensiveWeighting = 1, e => e.ShieldAccumulator == 30, null),
			(typeof(WizardAIControllerFireEnemy1), 2, (dm, e) => { e.health = 20; dm.SelfHealthWeighting = 2; }, e => Math.Abs(e.offensiveDamageModifier - 1.3f) < 0.001f, "Energise"),
			(typeof(WizardAIControllerEarthDreamCounter1), 3, (dm, e) => dm.DefensiveGrowth = dm.DefensiveWeighting = 1, e => Math.Abs(e.overallDefenceModifier - 0.65f) < 0.001f, "FortifySelf"),
			(typeof(WizardAIControllerWaterCounter1), 3, (dm, e) => dm.DefensiveGrowth = dm.DefensiveWeighting = 1, e => Flying().Any(p => p.name.StartsWith("UndineReturn")), "MindShock"),
			(typeof(WizardAIControllerWaterDefensive1), 5, (dm, e) =>
			{
				GameReferee.GetManager<BuffManager>().AddBuff(new HealthRegenBuff(-2, 30, false, e.gameObject, "Replenish"));
				dm.PurgeWeight = 2;
				dm.DefensiveWeighting = dm.SelfHealthWeighting = 0;
			}, e => e.HealthRate == 0, "Purge"),
		};
		foreach (var c in cases)
		{
			Game game = Fight(c.brain);
			WizardHealthController e = Health("Enemy");
			c.weigh(Decisions(), e);
			Brain().ZeroFSM();
			Assert.Equal(c.decision, Brain().Decision);
			List<string> effects = new List<string>();
			Until(game, () =>
			{
				effects.AddRange(Enemy().GetComponentsInChildren<ParticleSystem>().Where(p => p.isPlaying).Select(p => p.name));
				return c.done(e);
			}, 12);
			if (c.effect != null) Assert.Contains(c.effect, effects);
			NoExceptions(game);
		}
	}

	[Fact]
	public void TheEnemyStopsWhenItOrThePlayerDies()
	{
		Game game = Fight(typeof(WizardAIControllerEarthFire1));
		ParticleSystem glow = Enemy().GetComponentsInChildren<ParticleSystem>().First(p => p.name == "Glow");
		Assert.True(glow.isPlaying);
		Health("Enemy").takeProjectileDamage(1000);
		game.Host.Wait(0.1f);
		Assert.False(glow.isPlaying);
		Assert.Equal("", Announced());
		Assert.DoesNotContain(Casts(game, 10), c => c.StartsWith("Cinderstone"));
		NoExceptions(game);
		game = Level(1);
		Health("Player").takeProjectileDamage(1000);
		Assert.DoesNotContain(Casts(game, 10), c => c.StartsWith("Tessel"));
		Assert.Contains("Defeated", game.Run("show"));
		NoExceptions(game);
	}
}
