/*
 * Builds the spell book and a few shared battle objects. Pages calls one builder per page. Each
 * builder makes spell instances with Caster and projectiles with Bolt, wraps them in pattern
 * handlers through Cast (a handler pointing at a spell instance) or Self (a handler marked
 * SelfCastSpell), and passes each handler to Book for its page entry. Bolt takes each projectile's
 * four elemental weights from Weight. Effects, Reaction and DamageReturn stand apart from the
 * pages and build per-wizard effect objects, an enemy's reaction box and the player's
 * damage-return object.
 */
using UnityEngine;
using static Build;
using static Battle;

// The spell book's catalogue: four pages of entries, each a pattern prefab with the TargetHandler
// subclass its spell needs and the parts that handler names; the pattern shapes; the projectile
// kinds. Every entry's element is its pattern's elementNo.
public static class Catalogue
{
	// Pattern shapes: five node points each, Node0 the start point (the first and last major).
	static readonly float[] Wave = { -6, 2, -3, -2, 0, 2, 3, -2, 6, 2 };
	/// <summary>
	/// Each array is read as x, y pairs, so Trough's points are (-6,-2), (-3,2), (0,-2), (3,2),
	/// (6,-2): Wave mirrored across the x axis.
	/// </summary>
	static readonly float[] Trough = { -6, -2, -3, 2, 0, -2, 3, 2, 6, -2 };
	static readonly float[] Arch = { -4, -3, -4, 3, 0, 3, 4, 3, 4, -3 };
	static readonly float[] Diamond = { 0, 3, -3, 0, 0, -3, 3, 0, 0, 2 };
	static readonly float[] Line = { -6, 0, -3, 0, 0, 0, 3, 0, 6, 0 };
	static readonly float[] Vee = { -6, 3, -3, 0, 0, -3, 3, 0, 6, 3 };
	static readonly float[] Peak = { -6, -3, -3, 0, 0, 3, 3, 0, 6, -3 };
	static readonly float[] Zed = { -5, 3, 5, 3, 0, 0, -5, -3, 5, -3 };
	static readonly float[] Ess = { 5, 3, -5, 3, 0, 0, 5, -3, -5, -3 };
	static readonly float[] Cup = { -4, 3, -4, -3, 0, -3, 4, -3, 4, 3 };
	static readonly float[] Hook = { -5, 3, 5, 3, 5, -3, -5, -3, -5, 0 };
	static readonly float[] Stair = { -6, -3, -3, -3, -3, 0, 3, 0, 3, 3 };

	// The effect keys the spells name beyond the six the AI names too (Poultice, Purge, Replenish,
	// Energise, FortifySelf, MindShock); every wizard carries them.
	static readonly string[] Keys = { "Amplify", "Weaken", "Expose", "Burn" };

	/// <summary>
	/// For each of the four Keys, makes an object named after the key against the wizard at
	/// Vector3.zero, with a ParticleSystem and a RegisterEffectScript whose EffectKeyName and cast
	/// sound both use that key; a spell's KeyWord, such as Cinder's "Burn", names one of them.
	/// </summary>
	public static void Effects(GameObject wizard)
	{
		foreach (string key in Keys)
		{
			GameObject fx = Obj(key, wizard, Vector3.zero);
			Add<ParticleSystem>(fx);
			RegisterEffectScript res = Add<RegisterEffectScript>(fx);
			res.EffectKeyName = key;
			res.spellCastSound = Clip(key);
		}
	}

	// An inert reaction trigger in front of the enemy: the player's beam stops on it (it takes any
	// other hit but the player for a projectile) and drains what flies between.
	public static void Reaction(GameObject enemy, System.Type trigger)
	{
		// The trigger type is added through AddComponent(Type), so the caller picks the reaction
		// script; Box then gives the object a 4 by 4 by 0.5 box, 1.5 units ahead on z.
		GameObject go = Obj("Reaction", enemy, new Vector3(0, 0, 1.5f), "AIReaction");
		go.AddComponent(trigger);
		Box(go, new Vector3(4, 4, 0.5f), true);
	}

	// The player's damage return: what a Backlash summed goes straight at the enemy's health.
	public static GameObject DamageReturn()
	{
		// Same spell-instance type as the attack page's Sacrifice, but its projectile deals direct
		// health damage: element 1, mass 50, Bolt's default speed level 10.
		SpellInstanceProjectileDamageReturn si = Caster<SpellInstanceProjectileDamageReturn>("DamageReturnExecution");
		si.projectile = Bolt<ProjectileInteractiveControllerDirectDamageHealth>("DamageReturnProjectile", 1, 50).gameObject;
		return si.gameObject;
	}

	public static GameObject[] Pages()
	{
		return new[] { AttackPage(), DefencePage(), PowerPage(), HexPage() };
	}

	// Projectiles fired by a spell instance (TargetHandlerCastProjectile).
	static GameObject AttackPage()
	{
		// Each instance's projectile field takes a Bolt's game object; Bolt's second argument is
		// the element, its third the mass.
		SpellInstanceProjectileBasicDamage fire = Caster<SpellInstanceProjectileBasicDamage>("FireballInstance");
		fire.projectile = Bolt<ProjectileInteractiveControllerBasicDamage>("FireballProjectile", 1, 60).gameObject;
		SpellInstanceProjectileBasicDamage frost = Caster<SpellInstanceProjectileBasicDamage>("FrostShardInstance");
		frost.projectile = Bolt<ProjectileInteractiveControllerBasicDamage>("FrostShardProjectile", 4, 40).gameObject;
		Fx.Cast(frost.visualCastEffects, true);
		SpellInstanceProjectileModifyMass boulder = Caster<SpellInstanceProjectileModifyMass>("BoulderInstance");
		// Boulder's controller stays typed so its concussion effects can be made and set before
		// its game object goes into boulder.projectile; baseDamageValue and medianMassValue sit on
		// the instance, not on the projectile.
		ProjectileInteractiveControllerBasicDamageInterrupt stone = Bolt<ProjectileInteractiveControllerBasicDamageInterrupt>("BoulderProjectile", 3, 60);
		stone.concussionEffects = Prefab("concussionEffects");
		Look(stone.concussionEffects, "concussionEffects");
		Fx.Boulder(stone);
		boulder.projectile = stone.gameObject;
		boulder.baseDamageValue = 15;
		boulder.medianMassValue = 60;
		SpellInstanceProjectileSecondaryDuration cinder = Caster<SpellInstanceProjectileSecondaryDuration>("CinderInstance");
		cinder.projectile = Bolt<ProjectileInteractiveControllerBasicDamageOverTimeHealth>("CinderProjectile", 1, 30).gameObject;
		// projectile holds a GameObject, so the controller is fetched back to set KeyWord; "Burn"
		// is one of the Keys that Effects gives every wizard.
		cinder.projectile.GetComponent<ProjectileInteractiveControllerBasicDamageOverTimeHealth>().KeyWord = "Burn";
		cinder.baseDamageValue = 5;
		cinder.baseSecondaryValue = 4;
		SpellInstanceProjectileSecondaryEffect siphon = Caster<SpellInstanceProjectileSecondaryEffect>("SiphonInstance");
		siphon.projectile = Bolt<ProjectileInteractiveControllerManaBurnDamage>("SiphonProjectile", 2, 30).gameObject;
		siphon.baseDamageValue = 30;
		SpellInstanceProjectileSecondaryDurationDelta comet = Caster<SpellInstanceProjectileSecondaryDurationDelta>("CometInstance");
		ProjectileInteractiveControllerBasicDamageMerge tail = Bolt<ProjectileInteractiveControllerBasicDamageMerge>("CometProjectile", 1, 40);
		tail.SpeedPercentageAdditive = 0.5f;
		tail.DamageValueDeltaAdditive = 0.5f;
		tail.SecondaryDurationDeltaAdditive = 2;
		tail.SecondaryValue = 3;
		tail.KeyWord = "Burn";
		comet.projectile = tail.gameObject;
		comet.baseDamageValue = 20;
		SpellInstanceProjectileDamageModifierDelta ripple = Caster<SpellInstanceProjectileDamageModifierDelta>("RippleInstance");
		// The fourth Bolt argument lowers the speed level from the default 10 to 5; no other bolt
		// in the catalogue passes one.
		ripple.projectile = Bolt<ProjectileInteractiveControllerReflectProjectile>("RippleProjectile", 2, 10, 5).gameObject;
		SpellInstanceProjectileOverallModifierDelta spark = Caster<SpellInstanceProjectileOverallModifierDelta>("StaticInstance");
		spark.projectile = Bolt<ProjectileInteractiveControllerDirectDamageMana>("StaticProjectile", 4, 20).gameObject;
		spark.baseDamageValue = 20;
		SpellInstanceProjectileDamageReturn blood = Caster<SpellInstanceProjectileDamageReturn>("SacrificeInstance");
		blood.projectile = Bolt<ProjectileInteractiveControllerInstantDamage>("SacrificeProjectile", 3, 10).gameObject;
		// GetComponent with the base type finds the InstantDamage controller that Bolt added, so
		// DamageValue is set without naming the subclass.
		blood.projectile.GetComponent<ProjectileInteractiveController>().DamageValue = 10;
		// The second Book argument is the story lock. StoryUnlock in host/StoryLevel.cs reports an
		// entry when its lock equals the cleared level n, so FrostShard is reported after level 1,
		// Boulder after 2, Siphon after 3 and Comet after 4; lock 0 never equals an n of 1 or
		// more, so those entries are never reported.
		return Page("AttackPage",
			Book(Cast("Fireball", 1, 10, 20, 30, Wave, fire), 0, "A ball of fire that flies at the enemy."),
			Book(Cast("FrostShard", 4, 15, 25, 35, Trough, frost), 1, "A shard of ice, harder than the fireball."),
			Book(Cast("Boulder", 3, 40, 80, 100, Peak, boulder), 2, "A stone as heavy as the trace is good; it breaks the enemy's cast."),
			Book(Cast("Cinder", 1, 3, 5, 6, Vee, cinder), 0, "Burns the enemy for as many seconds as the trace is good."),
			Book(Cast("Siphon", 2, 0.3f, 0.5f, 0.6f, Line, siphon), 3, "Burns the enemy's mana, and health with it."),
			Book(Cast("Comet", 1, 0.2f, 0.4f, 0.5f, Zed, comet), 4, "Grows faster and stronger from every bolt it swallows."),
			Book(Cast("Ripple", 2, 0.2f, 0.4f, 0.5f, Cup, ripple), 0, "A slow ripple that slows what meets it and strengthens what outlasts it."),
			Book(Cast("Static", 4, 0.1f, 0.2f, 0.3f, Ess, spark), 0, "Drains the enemy's mana and charges what outlasts it."),
			Book(Cast("Sacrifice", 3, 1, 1, 1, Hook, blood), 0, "Costs you 10 health at once; a Backlash returns it."));
	}

	// Spells on the player (each SelfCastSpell).
	static GameObject DefencePage()
	{
		// Every defence entry is made with Self, so none carries a spell instance, and every one
		// has lock 0, so each is open with no level cleared.
		TargetHandlerShield ward = Self<TargetHandlerShield>("Ward", 3, 20, 40, 50, Arch);
		TargetHandlerHealthAdd poultice = Self<TargetHandlerHealthAdd>("Poultice", 2, 10, 20, 25, Diamond);
		poultice.KeyWord = "Poultice";
		TargetHandlerHealthOverTime regrowth = Self<TargetHandlerHealthOverTime>("Regrowth", 2, 4, 6, 8, Cup);
		regrowth.healValue = 4;
		regrowth.KeyWord = "Replenish";
		TargetHandlerManaAdd surge = Self<TargetHandlerManaAdd>("Surge", 4, 20, 30, 40, Line);
		TargetHandlerManaOverTime flow = Self<TargetHandlerManaOverTime>("Flow", 4, 3, 5, 6, Vee);
		flow.manaValue = 5;
		TargetHandlerDefenceModifier fortify = Self<TargetHandlerDefenceModifier>("Fortify", 3, 0.2f, 0.4f, 0.5f, Peak);
		fortify.abilityDuration = 6;
		fortify.KeyWord = "FortifySelf";
		TargetHandlerDamageReturn backlash = Self<TargetHandlerDamageReturn>("Backlash", 1, 1, 1.5f, 2, Zed);
		backlash.KeyWord = "MindShock";
		TargetHandlerRemoveAllModifiers cleanse = Self<TargetHandlerRemoveAllModifiers>("Cleanse", 2, 1, 1, 1, Ess);
		cleanse.KeyWord = "Purge";
		return Page("DefencePage",
			Book(ward, 0, "A ward that soaks up the next hits."),
			Book(poultice, 0, "Heals a little at once."),
			Book(regrowth, 0, "Heals 4 a second, for as many seconds as the trace is good."),
			Book(surge, 0, "Fills your mana at once."),
			Book(flow, 0, "Your mana runs 5 a second faster for a while."),
			Book(fortify, 0, "For 6 seconds every hit on you is smaller."),
			Book(backlash, 0, "For 5 seconds, sums the damage you take, then hurls it back."),
			Book(cleanse, 0, "Ends every effect on you, empties your mana and renews your tokens."));
	}

	// Channels and the modifiers of the next projectiles.
	static GameObject PowerPage()
	{
		// Ray and Volley below share lock 5, but Ray's is a challenge lock and StoryUnlock skips
		// challenge-locked entries, so clearing level 5 reports Volley alone.
		SpellInstanceBeam beam = Beam(Caster<SpellInstanceBeam>("RayInstance"));
		Fx.Beam(beam);
		SpellInstanceRepeatSpawner volley = Caster<SpellInstanceRepeatSpawner>("VolleyInstance");
		// The spawner holds the dart as projectilePrefab and fires projectileQuantity 3 of them,
		// timed by initialDelay 0.2 and timeDelay 0.5.
		ProjectileInteractiveControllerBasicDamageMana dart = Bolt<ProjectileInteractiveControllerBasicDamageMana>("VolleyProjectile", 1, 20);
		dart.manaDamage = 5;
		volley.projectilePrefab = dart.gameObject;
		volley.projectileCastEffect = Prefab("projectileCastEffect");
		Add<ParticleSystem>(volley.projectileCastEffect);
		volley.projectileQuantity = 3;
		volley.initialDelay = 0.2f;
		volley.timeDelay = 0.5f;
		SpellInstanceSelfCast still = Caster<SpellInstanceSelfCast>("MeditateInstance");
		TargetHandlerAttackModifier empower = Self<TargetHandlerAttackModifier>("Empower", 1, 0.2f, 0.4f, 0.5f, Arch);
		empower.abilityDuration = 6;
		empower.KeyWord = "Energise";
		TargetHandlerAttackSingleModifier charge = Self<TargetHandlerAttackSingleModifier>("Charge", 3, 0.5f, 1, 1.5f, Trough);
		TargetHandlerAbilityEffectModifier amplify = Self<TargetHandlerAbilityEffectModifier>("Amplify", 4, 0.5f, 1, 1.5f, Cup);
		amplify.abilityDuration = 6;
		amplify.KeyWord = "Amplify";
		return Page("PowerPage",
			Book(Cast("Ray", 4, 1, 1, 1, Line, beam), 5, "For 3 seconds a beam wears down the bolts in its way.", true),
			Book(Cast("Volley", 1, 4, 6, 8, Wave, volley), 5, "Three darts, half a second apart."),
			Book(Cast("Meditate", 2, 1, 1, 1, Diamond, still), 0, "A moment of stillness."),
			Book(empower, 0, "For 6 seconds your spells hit harder."),
			Book(charge, 0, "Your next hex hits harder."),
			Book(amplify, 0, "For 6 seconds your hexes last longer and cut deeper."));
	}

	// Hexes: projectiles the pattern makes itself (TargetHandlerInteractProjectile and its kin).
	static GameObject HexPage()
	{
		// Each hex handler is made with Self yet gets a projectile, which the handler fires
		// itself; controllers declared as the base ProjectileInteractiveController have only base
		// fields set.
		TargetHandlerInteractProjectile leech = Self<TargetHandlerInteractProjectile>("Leech", 4, 5, 8, 10, Wave);
		ProjectileInteractiveController drain = Bolt<ProjectileInteractiveControllerBasicDamageOverTimeMana>("LeechProjectile", 4, 30);
		drain.SecondaryValue = 5;
		drain.SecondaryDuration = 4;
		leech.projectile = drain.gameObject;
		TargetHandlerInteractProjectileDamageModifierDelta daze = Self<TargetHandlerInteractProjectileDamageModifierDelta>("Daze", 2, 0.1f, 0.2f, 0.3f, Vee);
		ProjectileInteractiveController slow = Bolt<ProjectileInteractiveControllerBasicDamageAIThinkDelay>("DazeProjectile", 2, 30);
		slow.DamageValue = 5;
		slow.SecondaryValue = 0.5f;
		slow.SecondaryDuration = 5;
		daze.projectile = slow.gameObject;
		TargetHandlerInteractProjectileModifyMass weaken = Self<TargetHandlerInteractProjectileModifyMass>("Weaken", 3, 20, 40, 50, Peak);
		ProjectileInteractiveControllerBasicDamageAttackDown down = Bolt<ProjectileInteractiveControllerBasicDamageAttackDown>("WeakenProjectile", 3, 30);
		down.SecondaryValue = -0.3f;
		down.SecondaryDuration = 5;
		down.KeyWord = "Weaken";
		weaken.projectile = down.gameObject;
		weaken.BaseDamageValue = 5;
		TargetHandlerInteractProjectileSecondaryDuration paralyse = Self<TargetHandlerInteractProjectileSecondaryDuration>("Paralyse", 1, 1, 2, 3, Zed);
		paralyse.projectile = Bolt<ProjectileInteractiveControllerBasicDamageDisable>("ParalyseProjectile", 1, 30).gameObject;
		paralyse.BaseDamageValue = 5;
		TargetHandlerInteractProjectileSecondaryEffect expose = Self<TargetHandlerInteractProjectileSecondaryEffect>("Expose", 2, -0.2f, -0.4f, -0.5f, Cup);
		ProjectileInteractiveControllerBasicDamageDefenceDown open = Bolt<ProjectileInteractiveControllerBasicDamageDefenceDown>("ExposeProjectile", 2, 30);
		open.SecondaryDuration = 5;
		open.KeyWord = "Expose";
		expose.projectile = open.gameObject;
		expose.BaseDamageValue = 5;
		TargetHandlerInteractProjectileSecondaryDurationDelta seal = Self<TargetHandlerInteractProjectileSecondaryDurationDelta>("Seal", 3, 0.2f, 0.4f, 0.5f, Stair);
		ProjectileInteractiveController stop = Bolt<ProjectileInteractiveControllerBasicDamageStopRegenMana>("SealProjectile", 3, 30);
		stop.DamageValue = 5;
		stop.SecondaryDuration = 5;
		seal.projectile = stop.gameObject;
		TargetHandlerInteractProjectileOverallModifierDelta whisper = Self<TargetHandlerInteractProjectileOverallModifierDelta>("Whisper", 4, 1, 1, 1, Hook);
		// Paralyse is reported after level 6; Seal's lock 10 is a challenge lock, so only the
		// challenge score opens it and StoryUnlock never reports it.
		return Page("HexPage",
			Book(leech, 0, "Drains the enemy's mana 5 a second for 4 seconds."),
			Book(daze, 0, "Slows the enemy's thinking for 5 seconds."),
			Book(weaken, 0, "A hex as heavy as the trace is good; the enemy's spells hit softer for 5 seconds."),
			Book(paralyse, 6, "Stuns the enemy for as many seconds as the trace is good."),
			Book(expose, 0, "For 5 seconds every hit on the enemy is bigger."),
			Book(seal, 10, "The enemy's mana stops for 5 seconds.", true),
			Book(whisper, 0, "Nothing comes of it."));
	}

	// A book entry locked until unlockedLevel story levels are cleared, or with challenge until the
	// challenge score reaches it.
	static GameObject Book(TargetHandler th, int unlockedLevel, string text, bool challenge = false)
	{
		GameObject entry = Entry(th.gameObject, th.elementNo, unlockedLevel, text);
		// Relies on Entry having put an EntryManager on the entry; StoryUnlock reads this flag to
		// leave challenge entries out.
		entry.GetComponent<EntryManager>().challengeLocked = challenge;
		return entry;
	}

	/// <summary>
	/// Element, the three values and the shape go to Pattern unchanged; the handler then points
	/// SpellExecutionObject at the instance's game object.
	/// </summary>
	static TargetHandlerCastProjectile Cast(string name, int element, float min, float max, float bonus, float[] shape, SpellInstance instance)
	{
		TargetHandlerCastProjectile th = Pattern<TargetHandlerCastProjectile>(name, element, min, max, bonus, shape);
		th.SpellExecutionObject = instance.gameObject;
		return th;
	}

	// A pattern whose handler acts at once, without the attack animation's spell instance.
	static T Self<T>(string name, int element, float min, float max, float bonus, float[] shape) where T : TargetHandler
	{
		// SelfCastSpell is set on whatever TargetHandler type T is; the hex handlers take this
		// path too, although they carry projectiles.
		T th = Pattern<T>(name, element, min, max, bonus, shape);
		th.SelfCastSpell = true;
		return th;
	}

	// A spell instance prefab with its (empty) cast effects.
	static T Caster<T>(string name) where T : SpellInstance
	{
		// The name is both the instance's prefab name and the stem of its cast effects:
		// "FireballInstance" gives "FireballInstanceCastEffects", which gets SpellEffects before
		// Fx.Cast is called with false.
		T si = Add<T>(Prefab(name));
		si.visualCastEffects = Prefab(name + "CastEffects");
		Add<SpellEffects>(si.visualCastEffects);
		Fx.Cast(si.visualCastEffects, false);
		return si;
	}

	// A projectile weighted 1.5 against the element after its own (1 beats 2, 2 beats 3, 3 beats 4,
	// 4 beats 1), 0.75 against the one before, 1 against the rest.
	static T Bolt<T>(string name, int element, float mass, float speedLevel = 10f) where T : ProjectileInteractiveController
	{
		// GetComponent<T> relies on Projectile adding a controller of the type passed, so the four
		// weights land on the component the caller then tunes.
		T p = Projectile(name, typeof(T), element, mass, speedLevel).GetComponent<T>();
		p.VSElement1 = Weight(element, 1);
		p.VSElement2 = Weight(element, 2);
		p.VSElement3 = Weight(element, 3);
		p.VSElement4 = Weight(element, 4);
		return p;
	}

	/// <summary>
	/// Elements form a ring from 1 to 4, with own % 4 + 1 as the next. Own 4 against 1: 4 % 4 + 1 =
	/// 1, giving 1.5. Own 1 against 4: 4 % 4 + 1 = 1 equals own, giving 0.75. Own 2 against 4
	/// matches neither test, and an element against itself never does, so both give 1.
	/// </summary>
	static float Weight(int own, int other)
	{
		if (other == own % 4 + 1) return 1.5f;
		if (own == other % 4 + 1) return 0.75f;
		return 1f;
	}
}
