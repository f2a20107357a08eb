using System;
using UnityEngine;
using static Build;
using static Battle;

// The kinds of story level beyond one placed wizard (GameHandlerStory and the scripts beside it),
// entries of Enemies.Story: waves from the EnemyList with the talking doll, the runners' spawners,
// the golem, the boss.

// A level whose enemies come from the GameHandler's EnemyList, each in smoke at the enemy's spot
// once the last has died. The talking doll taunts there until the first comes; on a wave level
// (isWaveLevel, the runners) it comes back in smoke after the last wave, before the closing lines.
// The waves are runners' spawners or golems: a wizard spawned here would never fight, as its
// Start (WizardHealthController.ZeroValues) pauses and disables it again after SpawnEnemy has
// woken it; and a golem comes alone, as the handler takes any object tagged Runner for it.
public class Waves : Foe
{
	readonly bool waveLevel;
	readonly Foe[] waves;

	public Waves(bool waveLevel, params Foe[] waves) : base("Waves", null, null, null, null)
	{
		this.waveLevel = waveLevel;
		this.waves = waves;
	}

	public override void Stage(GameLogicController glc, GameObject handler)
	{
		glc.isWaveLevel = waveLevel;
		GameHandlerStory gh = handler.GetComponent<GameHandlerStory>();
		int n = waves.Length;
		gh.EnemyList = Array.ConvertAll(waves, w => w.Prefab());
		gh.SpawnLocation = new[] { EnemySpot };
		gh.SpawnRotation = new[] { new Vector3(0, 270, 0) };
		gh.SpawnLocationParticles = new[] { EnemySpot };
		gh.spawnParticleChoice = new bool[n];
		for (int i = 0; i < n; i++) gh.spawnParticleChoice[i] = true;
		gh.SpawnParticleIndexer = new int[n];
		GameObject smoke = Build.Prefab("SpawnParticles");
		Add<ParticleSystem>(smoke).isPlaying = true;
		Add<DestroyAfterTimeout>(smoke).timeout = 2;
		gh.SpawnParticles = new[] { smoke };
		// The doll stands where the enemies come (talkCharacterPropIndex 0: SpawnLocation[0]).
		GameObject doll = Obj("TalkingDoll", null, EnemySpot, "TalkingDoll");
		doll.transform.rotation = Quaternion.Euler(0, 270, 0);
		Add<TalkCharacterController>(doll);
		GameObject model = Obj("Model", doll, Vector3.zero);
		Look(model, "TalkingDoll");
		Anim(model, "idle", "cast", "selfCast", "stun", "hit", "victory", "defeat", "channel", "taunt");
		Add<AnimationManager>(model);
		// Behind the enemy's spot: what the player casts between waves, or past a runner, ends here.
		Box(Obj("OOB", null, new Vector3(8.5f, -1, 0), "OOB"), new Vector3(1, 3, 3), true);
	}
}

// A wave of runners: a spawner (WaveSpawnerHealth, WizardAIControllerWave) whose child sends the
// runners, in the given order of kinds (0 a Husk, 1 an Emberling), walking at the player; it dies
// when the last has been sent and finishSpawnDelay has passed. A runner dies to a projectile of an
// element it lists (Husk fire, Emberling water or frost), a projectile of another element only dies
// on it; a runner that reaches the player hurts it and stays.
public class Runners : Foe
{
	readonly int[] order;

	public Runners(params int[] order) : base("Runners", typeof(WizardAIControllerWave), null, null, null)
	{
		this.order = order;
		Health = typeof(WaveSpawnerHealth);
		Interpreter = typeof(PlayerStatEnemyInterpreterWaveSpawner);
	}

	protected override GameObject Make(bool prefab)
	{
		GameObject root = prefab ? Build.Prefab(Name, "Enemy") : Obj(Name, null, EnemySpot, "Enemy");
		WizardHealthController whc = (WizardHealthController)root.AddComponent(Health);
		whc.MaxHealth = whc.StartHealth = MaxHealth;
		((WizardAIController)root.AddComponent(Brain)).spellInstancePrefabs = new GameObject[0];
		root.AddComponent(Interpreter);
		RunningWaveSpawnerScript spawner = Add<RunningWaveSpawnerScript>(Obj("Spawner", root, Vector3.zero));
		spawner.waveEnemies = new[] { Runner("Husk", 1), Runner("Emberling", 2, 4) };
		spawner.waveIndexer = order;
		spawner.waveTimeDelay = 2.5f;
		spawner.finishSpawnDelay = 6;
		spawner.moveTime = 10;
		return root;
	}

	static GameObject Runner(string name, params int[] killedBy)
	{
		GameObject go = Build.Prefab(name, "Runner");
		RunnerControllerScript rc = Add<RunnerControllerScript>(go);
		rc.damage = 15;
		rc.damageElement = killedBy;
		rc.attackPlayerSound = Clip("attackPlayerSound");
		rc.deathSound = Clip("deathSound");
		rc.spellCollisionSound = new[] { Clip("spellCollisionSound") };
		Add<Rigidbody>(go);
		Sphere(go, 0.5f, true);
		Add<AudioSource>(go);
		GameObject model = Obj("Model", go, Vector3.zero);
		Look(model, name);
		Anim(model, "idle", "run", "walk", "attack", "die");
		rc.glowPlane = Obj("Glow", go, Vector3.zero);
		Look(rc.glowPlane, "glowPlane");
		return go;
	}
}

// The golem (tag Runner): it stands a while, then walks at the player in steps; touching the player
// kills it. Its element (0 fire, 1 water, 2 earth, 3 frost: its body, crystals and glow materials)
// takes a projectile of the same element as a heal, is hurt by two others (fire: water and earth;
// water: earth and frost; earth: water and frost; frost: fire), and after each hurt it stops,
// then picks another element. Its health counts hits.
public class Golem : Foe
{
	public Golem() : base("Golem", typeof(WizardAIControllerGolem), null, null, null)
	{
		Health = typeof(WizardHealthControllerGolem);
		MaxHealth = 5;
	}

	protected override GameObject Make(bool prefab)
	{
		GameObject g = prefab ? Build.Prefab(Name, "Runner") : Obj(Name, null, EnemySpot, "Runner");
		GolemControllerScript gc = Add<GolemControllerScript>(g);
		gc.moveSpeed = 1;
		gc.moveWindUp = 0.5f;
		gc.moveTime = 1.5f;
		gc.hitTime = 1;
		gc.takeHitSound = Clip("takeHitSound");
		gc.changeElementSound = Clip("changeElementSound");
		gc.attackPlayerSound = Clip("attackPlayerSound");
		gc.deathSound = Clip("deathSound");
		gc.spellCollisionSound = Clip("spellCollisionSound");
		WizardHealthController whc = (WizardHealthController)g.AddComponent(Health);
		whc.MaxHealth = whc.StartHealth = MaxHealth;
		((WizardAIController)g.AddComponent(Brain)).spellInstancePrefabs = new GameObject[0];
		Add<Rigidbody>(g);
		Add<AudioSource>(g);
		Sphere(g, 1f, true);
		GameObject model = Obj("Model", g, Vector3.zero);
		Animation anim = Anim(model, "idle", "move", "hit", "attack", "death");
		// Halfway through the morph the art repaints the golem in its next element.
		anim.AddClip("morph_event", 1f, new AnimationEvent { time = 0.5f, functionName = "switchElement" });
		GolemElementChanger gec = Add<GolemElementChanger>(model);
		gec.morphEffects = new GameObject[4];
		gec.body = Part(model, "Body");
		gec.crystals = Part(model, "Crystals");
		gec.glow = Part(model, "Glow");
		gec.bodyMats = Mats("bodyMats");
		gec.crystalMats = Mats("crystalMats");
		gec.glowMats = Mats("glowMats");
		return g;
	}

	static GameObject Part(GameObject model, string name)
	{
		GameObject go = Obj(name, model, Vector3.zero);
		Add<Renderer>(go);
		return go;
	}

	static Material[] Mats(string name)
	{
		Material[] m = new Material[4];
		for (int i = 0; i < 4; i++) m[i] = Mat(name + i);
		return m;
	}
}

// The boss: a placed wizard whose death plays its sound, then its defeat, and 4 s later its spirit's
// final animation and the book's effect; the closing lines wait 5 s for it.
public class Boss : Foe
{
	public Boss(string name, Type brain, Type decisions, Type reaction, Action<GameObject> arm) : base(name, brain, decisions, reaction, arm)
	{
		Health = typeof(WizardHealthControllerBoss);
	}

	public override void Stage(GameLogicController glc, GameObject handler)
	{
		base.Stage(glc, handler);
		glc.postStoryDelayTime = 5;
	}

	protected override GameObject Make(bool prefab)
	{
		GameObject e = base.Make(prefab);
		Add<AudioSource>(e).clip = Clip("deathSound");
		// The boss's model is its spirit: the defeat that the death plays stops the back effects
		// and plays the death effect halfway, then the spirit's final.
		GameObject spirit = e.GetComponentInChildren<AnimationManager>().gameObject;
		spirit.name = "Spirit";
		Animation anim = spirit.animation;
		anim.AddClip("defeat", 1f, new AnimationEvent { time = 0.5f, functionName = "DisableBackEffects" }, new AnimationEvent { time = 0.5f, functionName = "TriggerDeathEffects" });
		anim.AddClip("final", 1f);
		SpiritEffectsManager sem = Add<SpiritEffectsManager>(spirit);
		sem.backEffects = Effect(spirit, "BackEffects", true);
		sem.deathEffect = Effect(spirit, "DeathEffect", false);
		sem.postDeathBookEffect = Effect(spirit, "PostDeathBookEffect", false);
		return e;
	}

	static GameObject Effect(GameObject spirit, string name, bool playing)
	{
		GameObject go = Obj(name, spirit, Vector3.zero);
		Add<ParticleSystem>(go).isPlaying = playing;
		return go;
	}
}
