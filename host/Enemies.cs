using System;
using UnityEngine;
using static Build;
using static Battle;

// One opponent: its name and health, its brain (a WizardAIController subclass), decision maker,
// reaction trigger (none when null), health controller and stat interpreter, and arm, which gives
// the brain its spells, cast icons and weightings.
public class Foe
{
	public readonly string Name;
	public readonly Type Brain, Decisions, Reaction;
	public Type Health = typeof(WizardHealthController);
	public Type Interpreter = typeof(PlayerStatEnemyInterpreterCombat);
	public float MaxHealth = 100f;
	readonly Action<GameObject> arm;

	public Foe(string name, Type brain, Type decisions, Type reaction, Action<GameObject> arm)
	{
		Name = name;
		Brain = brain;
		Decisions = decisions;
		Reaction = reaction;
		this.arm = arm;
	}

	// The enemy standing in the scene, facing the player.
	public GameObject Place() { return Make(false); }

	// The enemy as a prefab, for a level that spawns it (an EnemyList).
	public GameObject Prefab() { return Make(true); }

	// Sets the story level's battle up: this enemy stands in the scene (the kinds of level in
	// host/LevelKinds.cs spawn theirs).
	public virtual void Stage(GameLogicController glc, GameObject handler) { Place(); }

	protected virtual GameObject Make(bool prefab)
	{
		GameObject e = Enemy(Name, Health, Brain, Decisions, Interpreter, prefab, Reaction);
		WizardHealthController whc = e.GetComponent<WizardHealthController>();
		whc.MaxHealth = whc.StartHealth = MaxHealth;
		arm(e);
		return e;
	}
}

// The enemies: story level n fights Story[n - 1] (change an entry to give a level another enemy,
// or another kind of level: host/LevelKinds.cs), and the brains no story level places wait in
// ChallengeBrains for the challenge's EnemyList.
// Elements: 1 fire, 2 water, 3 earth, 4 frost. Decisions: 0 reaction, 1 player health, 2 self
// health, 3 defensive, 4 take hit, 5 purge, 6 attack, 500 idle (a taunt).
public static class Enemies
{
	static readonly Type Tute1 = typeof(WizardAIDecisionMakerTute1), Plain = typeof(WizardAIDecisionMaker);
	static readonly Type Trigger = typeof(WizardAIReactionTrigger), Counter = typeof(WizardAIReactionTriggerElementCounter);

	public static readonly Foe[] Story = {
		new Foe("Tessel", typeof(WizardAIControllerTute1Enemy), Tute1, null, Tessel) { Interpreter = typeof(PlayerStatEnemyInterpreter) },
		new Foe("Brannock", typeof(WizardAIControllerTute2Enemy), Plain, null, Brannock) { Interpreter = typeof(PlayerStatEnemyInterpreter) },
		new Foe("Cinder", typeof(WizardAIControllerFireEnemy1), Plain, null, Cinder),
		new Foe("Mirelle", typeof(WizardAIControllerWaterEnemy1), Plain, Counter, Mirelle),
		new Foe("Gravor", typeof(WizardAIControllerEarthEnemy1), Plain, null, Gravor) { MaxHealth = 110 },
		new Foe("Sparkwright", typeof(WizardAIControllerFireStunner1), Plain, null, Sparkwright) { MaxHealth = 110 },
		new Foe("Tidewarden", typeof(WizardAIControllerWaterDefensive1), Plain, null, Tidewarden) { MaxHealth = 110 },
		new Foe("Somnus", typeof(WizardAIControllerEarthDream1), Plain, Trigger, Somnus) { MaxHealth = 120 },
		new Foe("Blaze", typeof(WizardAIControllerFireEnemy2), Plain, null, Blaze) { MaxHealth = 120 },
		new Waves(true, new Runners(0, 1, 0), new Runners(1, 0, 1, 0)),
		new Foe("Bastion", typeof(WizardAIControllerEarthDefensive1), Plain, null, Bastion) { MaxHealth = 130 },
		new Foe("Shellfire", typeof(WizardAIControllerFireTurtleEnemy1), Plain, null, Shellfire) { MaxHealth = 130 },
		new Foe("Marisca", typeof(WizardAIControllerWaterDefensiveEnemy), Plain, null, Marisca) { MaxHealth = 130 },
		new Foe("Reverie", typeof(WizardAIControllerEarthDreamCounter1), Plain, null, Reverie) { MaxHealth = 140 },
		new Waves(false, new Golem()),
		new Foe("Crosswind", typeof(WizardAIControllerCrossLowCombo1), Plain, null, Crosswind) { MaxHealth = 140 },
		new Foe("Retort", typeof(WizardAIControllerCounterAttackEnemy1), Plain, null, Retort) { MaxHealth = 150 },
		new Foe("Mirror", typeof(WizardAIControllerDamageReturnEnemy1), Plain, Trigger, Mirror) { MaxHealth = 150 },
		new Foe("Crossfang", typeof(WizardAIControllerCrossLowComboEnemy1), Plain, null, Crossfang) { MaxHealth = 150 },
		new Foe("Grudge", typeof(WizardAIControllerDamageCounterEnemy1), Plain, Counter, Grudge) { MaxHealth = 160 },
		new Foe("Hydra", typeof(WizardAIControllerHighCombosEnemy1), Plain, Counter, Hydra) { MaxHealth = 160 },
		new Boss("Jack", typeof(WizardAIControllerJackTradesEnemy2), Plain, null, Jack) { MaxHealth = 170 },
	};

	public static readonly Foe[] ChallengeBrains = {
		new Foe("Adept", typeof(WizardAIController), Plain, null, Adept),
		new Foe("Pyra", typeof(WizardAIControllerFireStandard1), Plain, null, Pyra),
		new Foe("Rill", typeof(WizardAIControllerWaterStandard1), Plain, null, Rill),
		new Foe("Tor", typeof(WizardAIControllerEarthStandard1), Plain, null, Tor),
		new Foe("Jill", typeof(WizardAIControllerJackTradesEnemy1), Plain, null, Jill),
		// Displaced by the runners (level 10) and the golem (level 15).
		new Foe("Undine", typeof(WizardAIControllerWaterCounter1), Plain, null, Undine) { MaxHealth = 120 },
		new Foe("Cinderstone", typeof(WizardAIControllerEarthFire1), Plain, null, Cinderstone) { MaxHealth = 140, Health = typeof(WizardHealthControllerElemental) },
	};

	// The first tutorial: one bolt; the fourth hit makes it heal itself once (Tute1Enemy's
	// defensive decision), unless that hit ends it.
	static void Tessel(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 5, Bolt("TesselBolt", 2, 20, 15));
		ai.HealValue = 25;
		ai.healTimeout = 10;
		e.GetComponent<WizardAIDecisionMakerTute1>().hitThreshold = 4;
	}

	// The second tutorial: two bolts, a ward as it grows defensive, and idle taunts.
	static void Brannock(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("BrannockBolt", 2, 20, 12), Bolt("BrannockSpark", 1, 15, 8, 12));
		ai.ProjectileWardValue = 20;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.15f;
		dm.DefensiveWeighting = 0.6f;
		dm.IdleChanceGrowth = 0.05f;
		dm.IdleChanceMax = 0.2f;
		dm.idleChanceOffset = 2;
	}

	// Low on health it raises its attack instead of healing.
	static void Cinder(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("CinderBolt", 1, 30, 14), Bolt("CinderDart", 1, 15, 8, 13));
		Singles(ai, new[] { 0.6f, 0.4f }, new[] { 0.3f, -0.3f });
		ai.AttackUpValue = 0.3f;
		ai.AttackUpDuration = 6;
		e.GetComponent<WizardAIDecisionMaker>().SelfHealthWeighting = 0.6f;
	}

	// Answers fireballs with a tide, defends with a spray, heals over time.
	static void Mirelle(GameObject e)
	{
		WizardAIControllerWaterEnemy1 ai = (WizardAIControllerWaterEnemy1)Spells(e, 2, 4,
			Bolt("MirelleBolt", 2, 25, 12), Bolt("MirelleSpray", 2, 15, 6, 12), Bolt("MirelleTide", 2, 60, 18, 8));
		Singles(ai, new[] { 0.7f, 0.3f });
		ai.defensiveProjectileIndex = 1;
		ai.DecisionCastIconIndex[3] = 1;
		ai.reactionProjectileIndex = new[] { 2, 2, 2, 2 };
		ai.reactionIconIndex = new[] { 2, 2, 2, 2 };
		ai.HealValue = 4;
		ai.HealDuration = 5;
		ai.healTimeout = 12;
		Counters(e, 1);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.ReactionWeighting = 0.8f;
		dm.SelfHealthWeighting = 0.5f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	// Hit, it throws a shard back; low, it heals; defensive, it fortifies.
	static void Gravor(GameObject e)
	{
		WizardAIControllerEarthEnemy1 ai = (WizardAIControllerEarthEnemy1)Spells(e, 2, 4,
			Bolt("GravorBolt", 3, 40, 14, 8), Bolt("GravorShard", 3, 20, 9, 12));
		ai.TakeHitProjectileIndex = 1;
		ai.DecisionCastIconIndex[4] = 1;
		ai.HealValue = 15;
		ai.healTimeout = 12;
		ai.DefenceUpValue = 0.3f;
		ai.DefenceUpDuration = 6;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.TakeHitWeighting = 0.5f;
		dm.TakeHitDecay = 0.2f;
		dm.SelfHealthWeighting = 0.4f;
		dm.DefensiveGrowth = 0.05f;
		dm.DefensiveWeighting = 0.4f;
	}

	// Stuns, fires a volley ending in a stun, and turns invulnerable for a moment.
	static void Sparkwright(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("SparkBolt", 1, 25, 12), Stun("SparkStun", 1, 20, 5, 1.5f));
		Singles(ai, new[] { 0.7f, 0.3f });
		Combo(ai, "SparkVolley", 1, 0, 0, 1);
		ComboChance(ai, 0.05f, 0.3f);
		ai.GodModeDuration = 2;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.3f;
	}

	// Fortifies, heals over time and purges what harms it.
	static void Tidewarden(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("TideBolt", 2, 30, 13), Bolt("TideLash", 2, 20, 9, 12));
		ai.DefenceUpValue = 0.3f;
		ai.DefenceUpDuration = 8;
		ai.HealValue = 5;
		ai.HealDuration = 6;
		ai.healTimeout = 12;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.SelfHealthWeighting = 0.6f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.5f;
		dm.PurgeWeight = 0.5f;
	}

	// Heavy fire coming at it draws a mote back; defensive, it wards; low, it heals.
	static void Somnus(GameObject e)
	{
		WizardAIControllerEarthDream1 ai = (WizardAIControllerEarthDream1)Spells(e, 2, 4,
			Bolt("SomnusBolt", 3, 25, 12), Bolt("SomnusHaze", 4, 20, 10, 7), Bolt("SomnusMote", 3, 50, 16));
		Singles(ai, new[] { 0.6f, 0.4f });
		ai.reactionProjectileIndex = 2;
		ai.DecisionCastIconIndex[0] = 2;
		ai.ProjectileWardValue = 25;
		ai.HealValue = 15;
		ai.healTimeout = 12;
		Triggers(e, 1, 40, 0.5f);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.ReactionWeighting = 0.8f;
		dm.SelfHealthWeighting = 0.4f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	// All attack: flares, darts, a trio, and an attack buff.
	static void Blaze(GameObject e)
	{
		WizardAIController ai = Spells(e, 1.5f, 3.5f, Bolt("BlazeBolt", 1, 30, 14), Bolt("BlazeFlare", 1, 45, 18, 8), Bolt("BlazeDart", 1, 15, 7, 13));
		Singles(ai, new[] { 0.5f, 0.2f, 0.3f });
		Combo(ai, "BlazeTrio", 1, 2, 2, 0);
		ComboChance(ai, 0.1f, 0.4f);
		ai.AttackUpValue = 0.4f;
		ai.AttackUpDuration = 6;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.3f;
	}

	// Soaks up hits and returns them when its damage return ends.
	static void Undine(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("UndineBolt", 2, 25, 12), Bolt("UndineSurge", 2, 40, 16, 8));
		Combo(ai, "UndineSwell", 1, 0, 1);
		ComboChance(ai, 0.05f, 0.3f);
		Returns(e, 2, 1, 5);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	// Wards often and purges.
	static void Bastion(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("BastionBolt", 3, 40, 14, 8), Bolt("BastionPebble", 3, 15, 7, 12));
		ai.ProjectileWardValue = 30;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.15f;
		dm.DefensiveWeighting = 0.6f;
		dm.PurgeWeight = 0.5f;
	}

	// Wards when defensive and heals at once when low.
	static void Shellfire(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("ShellfireBolt", 1, 35, 14), Bolt("ShellfireEmber", 1, 15, 8, 12));
		ai.ProjectileWardValue = 25;
		ai.HealValue = 20;
		ai.healTimeout = 12;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.SelfHealthWeighting = 0.6f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.5f;
	}

	// Rains drops in combos, wards and heals over time.
	static void Marisca(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("MariscaBolt", 2, 25, 12), Bolt("MariscaRain", 2, 15, 6, 13));
		Combo(ai, "MariscaDownpour", 1, 1, 1, 1, 0);
		ComboChance(ai, 0.1f, 0.4f);
		ai.ProjectileWardValue = 20;
		ai.HealValue = 5;
		ai.HealDuration = 6;
		ai.healTimeout = 12;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.SelfHealthWeighting = 0.5f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	// Drifts frost between stones, fortifies and heals over time.
	static void Reverie(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("ReverieBolt", 3, 30, 13), Bolt("ReverieDrift", 4, 20, 10, 7));
		Combo(ai, "ReverieDream", 1, 1, 0, 1);
		ComboChance(ai, 0.1f, 0.3f);
		ai.DefenceUpValue = 0.35f;
		ai.DefenceUpDuration = 6;
		ai.HealValue = 5;
		ai.HealDuration = 6;
		ai.healTimeout = 12;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.SelfHealthWeighting = 0.5f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	// An elemental of rock and flame: its glow goes out when it dies.
	static void Cinderstone(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("CinderstoneRock", 3, 45, 15, 8), Bolt("CinderstoneFlame", 1, 25, 12));
		Combo(ai, "CinderstoneMagma", 1, 0, 1, 1);
		ComboChance(ai, 0.1f, 0.4f);
		ai.AttackUpValue = 0.3f;
		ai.AttackUpDuration = 6;
		GameObject glow = Obj("Glow", e, Vector3.zero);
		Add<ParticleSystem>(glow).isPlaying = true;
		Add<TurnOffEffectParticle>(glow);
		Fx.Elemental(e);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.3f;
	}

	// Cross and low combos; raises its attack when the player is low, fortifies, heals.
	static void Crosswind(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("CrosswindGust", 4, 20, 10, 12), Bolt("CrosswindLow", 3, 30, 12, 9), Bolt("CrosswindCut", 1, 20, 10));
		Combo(ai, "CrosswindCross", 0.6f, 0, 1, 0, 1);
		Combo(ai, "CrosswindLowCut", 0.4f, 1, 2);
		ComboChance(ai, 0.1f, 0.5f);
		CrossLow(e, ai);
	}

	// Damage return when defensive (CounterAttackEnemy1 keeps the base decisions).
	static void Retort(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("RetortBolt", 1, 30, 13), Bolt("RetortJab", 3, 15, 8, 12));
		Combo(ai, "RetortFlurry", 1, 1, 0, 1);
		ComboChance(ai, 0.1f, 0.3f);
		Returns(e, 1, 1.2f, 5);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
		dm.PurgeWeight = 0.5f;
	}

	// Only single casts until its damage return starts: then it stops, taunts, and darts (its
	// directed combo 0); a passing bolt draws a shard back.
	static void Mirror(GameObject e)
	{
		WizardAIControllerDamageReturnEnemy1 ai = (WizardAIControllerDamageReturnEnemy1)Spells(e, 2, 4,
			Bolt("MirrorBolt", 2, 25, 12), Bolt("MirrorShard", 4, 20, 10), Bolt("MirrorDart", 4, 10, 6, 14));
		Singles(ai, new[] { 0.6f, 0.4f });
		Combo(ai, "MirrorDarts", 1, 2, 2, 2);
		ComboChance(ai, 0, 1);
		ai.reactionProjectileIndex = 1;
		ai.DecisionCastIconIndex[0] = 1;
		ai.HealValue = 4;
		ai.HealDuration = 6;
		ai.healTimeout = 12;
		Returns(e, 4, 1, 5);
		Triggers(e, 2, 30, 0.5f);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.ReactionWeighting = 0.6f;
		dm.SelfHealthWeighting = 0.4f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	// As Crosswind, but its fortifying stops the defensive growth rather than the weighting.
	static void Crossfang(GameObject e)
	{
		WizardAIController ai = Spells(e, 1.5f, 3.5f, Bolt("CrossfangBite", 1, 20, 10, 12), Bolt("CrossfangLow", 3, 30, 12, 9), Bolt("CrossfangClaw", 4, 25, 11));
		Combo(ai, "CrossfangCross", 0.5f, 0, 1, 0, 1);
		Combo(ai, "CrossfangLow", 0.5f, 1, 1, 2);
		ComboChance(ai, 0.1f, 0.5f);
		CrossLow(e, ai);
	}

	// Answers fire with water and frost with fire; damage return when defensive; heals.
	static void Grudge(GameObject e)
	{
		WizardAIControllerDamageCounterEnemy1 ai = (WizardAIControllerDamageCounterEnemy1)Spells(e, 2, 4,
			Bolt("GrudgeBolt", 3, 30, 13), Bolt("GrudgeJab", 3, 15, 8, 12), Bolt("GrudgeQuench", 2, 50, 14), Bolt("GrudgeThaw", 1, 50, 14));
		Singles(ai, new[] { 0.6f, 0.4f });
		ai.reactionProjectileIndex = new[] { 2, 0, 0, 3 };
		ai.reactionIconIndex = new[] { 2, 0, 0, 3 };
		ai.HealValue = 15;
		ai.healTimeout = 12;
		Returns(e, 3, 1, 5);
		Counters(e, 1, 4);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.ReactionWeighting = 0.8f;
		dm.SelfHealthWeighting = 0.4f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
		dm.PurgeWeight = 0.5f;
	}

	// Combos most of the time, and an answer to every element.
	static void Hydra(GameObject e)
	{
		WizardAIControllerHighCombosEnemy1 ai = (WizardAIControllerHighCombosEnemy1)Spells(e, 1.5f, 3,
			Bolt("HydraFang", 2, 20, 9), Bolt("HydraSpit", 1, 20, 9), Bolt("HydraCoil", 3, 30, 12, 8));
		Combo(ai, "HydraFan", 0.4f, 0, 1, 0);
		Combo(ai, "HydraStorm", 0.35f, 1, 1, 2, 2);
		Combo(ai, "HydraTide", 0.25f, 2, 0, 2, 0, 2);
		ComboChance(ai, 0.15f, 0.7f);
		ai.reactionProjectileIndex = new[] { 0, 2, 1, 1 };
		ai.reactionIconIndex = new[] { 0, 2, 1, 1 };
		ai.AttackUpValue = 0.3f;
		ai.AttackUpDuration = 6;
		Counters(e, 1, 2, 3, 4);
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.ReactionWeighting = 0.7f;
		dm.DefensiveGrowth = 0.05f;
		dm.DefensiveWeighting = 0.3f;
	}

	// Every element; attacks when defensive, wards when hit, purges.
	static void Jack(GameObject e)
	{
		WizardAIControllerJackTradesEnemy2 ai = (WizardAIControllerJackTradesEnemy2)Spells(e, 1.5f, 3.5f,
			Bolt("JackFlame", 1, 25, 11), Bolt("JackWave", 2, 25, 11), Bolt("JackStone", 3, 35, 13, 8), Bolt("JackFrost", 4, 20, 10, 12));
		Combo(ai, "JackRound", 1, 0, 1, 2, 3);
		ComboChance(ai, 0.1f, 0.4f);
		ai.defensiveProjectileIndex = 2;
		ai.DecisionCastIconIndex[3] = 2;
		ai.ProjectileWardValue = 20;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
		dm.TakeHitWeighting = 0.4f;
		dm.TakeHitDecay = 0.2f;
		dm.PurgeWeight = 0.5f;
	}

	// The base brain: bolts and an attack buff.
	static void Adept(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("AdeptBolt", 2, 25, 12), Bolt("AdeptSpark", 1, 15, 8, 12));
		ai.AttackUpValue = 0.3f;
		ai.AttackUpDuration = 6;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.3f;
	}

	static void Pyra(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("PyraBolt", 1, 30, 13), Bolt("PyraFlare", 1, 45, 17, 8));
		Combo(ai, "PyraBurst", 1, 0, 0, 1);
		ComboChance(ai, 0.1f, 0.3f);
		ai.AttackUpValue = 0.3f;
		ai.AttackUpDuration = 6;
		e.GetComponent<WizardAIDecisionMaker>().SelfHealthWeighting = 0.6f;
	}

	static void Rill(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("RillBolt", 2, 25, 12), Bolt("RillStream", 2, 15, 7, 13));
		ai.DefenceUpValue = 0.3f;
		ai.DefenceUpDuration = 6;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
		dm.PurgeWeight = 0.5f;
	}

	static void Tor(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("TorBoulder", 3, 45, 15, 8), Bolt("TorPebble", 3, 15, 7, 12));
		ai.ProjectileWardValue = 25;
		ai.HealValue = 15;
		ai.healTimeout = 12;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.SelfHealthWeighting = 0.5f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	static void Jill(GameObject e)
	{
		WizardAIController ai = Spells(e, 2, 4, Bolt("JillFlame", 1, 25, 11), Bolt("JillWave", 2, 25, 11), Bolt("JillFrost", 4, 20, 10, 12));
		Combo(ai, "JillRound", 1, 0, 1, 2);
		ComboChance(ai, 0.1f, 0.4f);
		ai.DefenceUpValue = 0.3f;
		ai.DefenceUpDuration = 6;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	// The cross-low brains: attack up when the player is below 60 %, fortify, heal at once.
	static void CrossLow(GameObject e, WizardAIController ai)
	{
		ai.AttackUpValue = 0.3f;
		ai.AttackUpDuration = 6;
		ai.DefenceUpValue = 0.3f;
		ai.DefenceUpDuration = 6;
		ai.HealValue = 15;
		ai.healTimeout = 12;
		WizardAIDecisionMaker dm = e.GetComponent<WizardAIDecisionMaker>();
		dm.PlayerThresholdHealthPercentage = 0.6f;
		dm.PlayerHealthWeighting = 0.5f;
		dm.SelfHealthWeighting = 0.4f;
		dm.DefensiveGrowth = 0.1f;
		dm.DefensiveWeighting = 0.4f;
	}

	static readonly string[] decisions = { "Reaction", "PlayerHealth", "SelfHealth", "Defensive", "TakeHit", "Purge" };

	// The brain with its spells, each a single cast as likely as the others, announced 1.5 s ahead
	// and followed by 1 s of rest; castIcons hold the spells' icons, then one for each decision
	// (each announced 1 s ahead, 1 s of rest; a decision that casts a spell may show the spell's
	// icon instead), then one for each combo.
	static WizardAIController Spells(GameObject e, float thinkMin, float thinkMax, params GameObject[] spells)
	{
		WizardAIController ai = e.GetComponent<WizardAIController>();
		int n = spells.Length;
		SingleCasts(ai, spells);
		Array.Resize(ref ai.castIcons, n + 6);
		for (int d = 0; d < 6; d++)
		{
			ai.castIcons[n + d] = Tex(decisions[d] + "Icon");
			ai.DecisionCastIconIndex[d] = n + d;
			ai.AbilityCastDelayPre[d] = 1;
			ai.AbilityCastDelayPost[d] = 1;
		}
		ai.ThinkDelayMin = thinkMin;
		ai.ThinkDelayMax = thinkMax;
		// What the challenge's difficulty adds: health, and quicker thinking.
		ai.AIDifficultyHealthModifier = 20;
		ai.castDelayModifierAdditive = -0.2f;
		return ai;
	}

	// Only the first spells are single casts, with these chances (adding to 1) and the adjustment
	// each pick adds to the next roll; the others are for combos, reactions and defence.
	static void Singles(WizardAIController ai, float[] chances, float[] adjustments = null)
	{
		ai.ProjectileComboExclusiveNumber = chances.Length - 1;
		for (int i = 0; i < ai.spellInstancePrefabs.Length; i++)
		{
			ai.ProjectileSingleCastPercentages[i] = i < chances.Length ? chances[i] : 0;
			if (adjustments != null && i < adjustments.Length) ai.ProjectileSingleCastAdjustments[i] = adjustments[i];
		}
	}

	// A combo: the spells it fires in turn, 0.4 s apart, announced 1.8 s ahead with its own icon
	// and followed by 1.5 s of rest, picked with the given chance among the combos (adding to 1).
	static void Combo(WizardAIController ai, string name, float chance, params int[] spells)
	{
		ai.castIcons = Append(ai.castIcons, Tex(name + "Icon"));
		ai.ProjectileComboCastIconIndex = Append(ai.ProjectileComboCastIconIndex, ai.castIcons.Length - 1);
		ai.ProjectileComboCastPercentages = Append(ai.ProjectileComboCastPercentages, chance);
		ai.ProjectileComboLengths = Append(ai.ProjectileComboLengths, spells.Length);
		ai.ProjectileComboCastDelays = Append(ai.ProjectileComboCastDelays, 1.8f);
		ai.ProjectileComboPostDelays = Append(ai.ProjectileComboPostDelays, 1.5f);
		foreach (int s in spells)
		{
			ai.ProjectileComboStrings = Append(ai.ProjectileComboStrings, s);
			ai.ProjectileComboStringDelays = Append(ai.ProjectileComboStringDelays, 0.4f);
		}
	}

	// The chance of a combo at all: none on the first choice, then up by growth each choice, to max.
	static void ComboChance(WizardAIController ai, float growth, float max)
	{
		ai.ProjectileComboChancePercentage = 0;
		ai.ProjectileComboChanceGrowth = growth;
		ai.ProjectileComboChanceMaxmimum = max;
	}

	static T[] Append<T>(T[] a, T x)
	{
		a = a ?? new T[0];
		Array.Resize(ref a, a.Length + 1);
		a[a.Length - 1] = x;
		return a;
	}

	// A spell firing a basic damage projectile of the element: its mass in clashes, its damage
	// and its speed level (10 crosses the field in about 2 s); full strength until a buff.
	static GameObject Bolt(string name, int element, float mass, float damage, float speed = 10)
	{
		GameObject go = Instance(name, typeof(SpellInstanceProjectileBasicDamage),
			Projectile(name + "Projectile", typeof(ProjectileInteractiveControllerBasicDamage), element, mass, speed), damage);
		go.GetComponent<SpellInstance>().offensiveDamageModifier = 1;
		return go;
	}

	// A projectile that damages and stuns for the given seconds.
	static GameObject Stun(string name, int element, float mass, float damage, float seconds)
	{
		GameObject go = Instance(name, typeof(SpellInstanceProjectileSecondaryDuration),
			Projectile(name + "Projectile", typeof(ProjectileInteractiveControllerBasicDamageDisable), element, mass), seconds);
		SpellInstanceProjectileSecondaryDuration si = go.GetComponent<SpellInstanceProjectileSecondaryDuration>();
		si.baseDamageValue = damage;
		si.offensiveDamageModifier = 1;
		return go;
	}

	// The defensive decision's damage return: for the given seconds the damage taken adds up, then
	// goes back at the player, times the modifier, as a projectile of the element.
	static void Returns(GameObject e, int element, float modifier, float seconds)
	{
		WizardAIController ai = e.GetComponent<WizardAIController>();
		ai.DamageReturnModifier = modifier;
		ai.DamageReturnDuration = seconds;
		e.GetComponent<WizardHealthController>().damageReturnExecutionPrefab = Instance(e.name + "Return",
			typeof(SpellInstanceProjectileDamageReturn), Projectile(e.name + "ReturnProjectile", typeof(ProjectileInteractiveControllerBasicDamage), element, 50));
	}

	// The element counter: a passing projectile of one of the elements gives full weight, fading
	// over 4 s, and picks the answer; then it ignores projectiles for 3 s.
	static void Counters(GameObject e, params int[] elements)
	{
		WizardAIReactionTriggerElementCounter c = e.GetComponentInChildren<WizardAIReactionTriggerElementCounter>();
		c.reactionElements = elements;
		c.PercentageDegrade = 0.25f;
		c.ThinkCooldownTime = 3;
	}

	// The plain trigger: a passing projectile weighs 0.4 if of the element, 0.3 more if of at least
	// the mass, 0.2 more if of at least the speed, fading by 0.25 a second; then it ignores
	// projectiles for 3 s.
	static void Triggers(GameObject e, int element, float mass, float speed)
	{
		WizardAIReactionTrigger t = e.GetComponentInChildren<WizardAIReactionTrigger>();
		t.ReactionElement = element;
		t.ReactionMass = mass;
		t.ReactionSpeed = speed;
		t.ReactionElementWeight = 0.4f;
		t.ReactionMassWeight = 0.3f;
		t.ReactionSpeedWeight = 0.2f;
		t.PercentageDegrade = 0.25f;
		t.ThinkCooldownTime = 3;
	}
}
