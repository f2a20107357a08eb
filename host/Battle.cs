using System;
using UnityEngine;
using static Build;

// The parts of every battle scene (story, training, challenge, demo), each taking what the level
// kinds vary: the GameRef object with its prefabs, the referee, the two wizards, the projectile
// container, the spell book with its spells, the player controller and the GameHandler.
public static class Battle
{
	public static readonly Vector3 CameraSpot = new Vector3(0, 1.5f, -10);
	// The wizards stand below the origin, so their projectiles pass under the player controller
	// (made at the origin) and its Wand before the first trace moves it.
	public static readonly Vector3 PlayerSpot = new Vector3(-4, -1, 0);
	public static readonly Vector3 EnemySpot = new Vector3(4, -1, 0);
	// Where the patterns show: the wand follows the pointer PlayerController.zoffset (3.5) beyond
	// the camera's distance to z 0, so the nodes sit at z 3.5.
	public static readonly Vector3 PatternSpot = new Vector3(0, 1.8f, 3.5f);

	public static GameObject Camera()
	{
		GameObject cam = MainCamera(CameraSpot);
		Fade(cam);
		// The frame rate, a GUIText: it stands at its viewport point, the top left corner.
		GameObject fps = Obj("HUDFPS", cam, new Vector3(0.02f, 0.97f, 0) - CameraSpot);
		Add<GUIText>(fps);
		Add<HUDFPS>(fps).turnOn = true;
		Fx.Hud(cam);
		return cam;
	}

	// GameRef: the level's states from startingState on, with the prefabs the states make.
	public static GameLogicController GameRef(int startingState, GameObject gameHandlerPrefab, GameObject spellBookPrefab)
	{
		GameObject go = Obj("GameRef", null, "GameRef");
		GameLogicController glc = Add<GameLogicController>(go);
		glc.StartingGameState = startingState;
		glc.GameHandlerPrefab = gameHandlerPrefab;
		glc.SpellBookHandlerPrefab = spellBookPrefab;
		glc.PlayerControllerMousePrefab = Host.cheat ? CheatController() : MouseController();
		glc.PlayerControllerTouchPrefab = Host.cheat ? glc.PlayerControllerMousePrefab : Controller<PlayerControllerTouch>();
		glc.backgroundMusicPrefab = Music();
		Add<GUIFontManager>(go).guiFontStoragePrefab = FontStorage();
		return glc;
	}

	public static void Referee()
	{
		GameObject go = Obj("GameReferee");
		Add<GameReferee>(go);
		Add<BuffManager>(go);
		Add<ProjectileCollisionManager>(go).spellCollisionSound = Clip("spellCollisionSound");
	}

	public static void ProjectileContainer()
	{
		Add<ProjectileContainerHandler>(Obj("ProjectileContainer", null, Vector3.zero, "ProjectileContainer"));
	}

	public static GameObject Player()
	{
		GameObject p = Wizard("Player", "Player", PlayerSpot, 90f, typeof(WizardHealthControllerPlayer), true);
		WizardHealthControllerPlayer whc = p.GetComponent<WizardHealthControllerPlayer>();
		whc.stunnedOverlayPrefab = Prefab("stunnedOverlayPrefab");
		Add<StunnedBlingController>(whc.stunnedOverlayPrefab);
		Look(whc.stunnedOverlayPrefab, "stunnedOverlayPrefab");
		Anim(whc.stunnedOverlayPrefab, "intro", "wiggle", "outro");
		whc.stunnedOverlayVector = new Vector3(0, 2.5f, 2);
		whc.fizzleEffectPrefab = Effect("fizzleEffectPrefab");
		whc.awesomeEffectPrefab = Effect("awesomeEffectPrefab");
		whc.damageReturnExecutionPrefab = Catalogue.DamageReturn();
		PlayerSpellTokenHandler psth = Add<PlayerSpellTokenHandler>(Obj("Tokens", p, new Vector3(0, -1, 0)));
		psth.tokenCooldownSets = new float[] { 3, 3, 3, 3 };
		for (int i = 0; i < 4; i++) psth.visualTokens[i] = Token(psth.gameObject, i);
		return p;
	}

	// The enemy placed in the scene, facing the player, with its health controller, brain and
	// decision maker, the interpreter of the player's stats and its reaction trigger (inert unless
	// its decision maker weighs reactions).
	public static GameObject Enemy(string name, Type health, Type brain, Type decisions = null, Type interpreter = null, bool prefab = false, Type reaction = null)
	{
		GameObject e = Wizard(name, "Enemy", EnemySpot, 270f, health, false, prefab);
		e.AddComponent(brain);
		e.AddComponent(decisions ?? typeof(WizardAIDecisionMaker));
		e.AddComponent(interpreter ?? typeof(PlayerStatEnemyInterpreter));
		Catalogue.Reaction(e, reaction ?? typeof(WizardAIReactionTrigger));
		Fx.Target(e);
		return e;
	}

	// A beam's parts: a 3 s beam wearing down 40 mass a second, tagged so that the container's
	// clear switches it off.
	public static SpellInstanceBeam Beam(SpellInstanceBeam beam)
	{
		beam.tag = "RepeatSpawner";
		Add<AudioSource>(beam.gameObject);
		beam.beamEdgeObject = Obj("BeamEdge", beam.gameObject);
		Look(beam.beamEdgeObject, "beamEdgeObject");
		beam.beamLineSpawnObject = Obj("BeamLine", beam.gameObject);
		Look(beam.beamLineSpawnObject, "beamLineSpawnObject");
		beam.massDamagePerSec = 40f;
		beam.tickTime = 0.25f;
		beam.liveTime = 3f;
		return beam;
	}

	// An AI that only casts single spells, each as likely, announced with its own icon.
	public static void SingleCasts(WizardAIController ai, params GameObject[] spells)
	{
		int n = spells.Length;
		ai.spellInstancePrefabs = spells;
		ai.castIcons = new Texture2D[n];
		ai.EnemySingleCastIconIndex = new int[n];
		ai.ProjectileSingleCastPercentages = new float[n];
		ai.ProjectileSingleCastAdjustments = new float[n];
		ai.ProjectileSingleCastDelay = new float[n];
		ai.ProjectileSinglePostDelay = new float[n];
		for (int i = 0; i < n; i++)
		{
			ai.castIcons[i] = Tex(spells[i].name + "Icon");
			ai.EnemySingleCastIconIndex[i] = i;
			ai.ProjectileSingleCastPercentages[i] = 1f / n;
			ai.ProjectileSingleCastDelay[i] = 1.5f;
			ai.ProjectileSinglePostDelay[i] = 1f;
		}
		ai.DecisionCastIconIndex = new int[6];
	}

	public static GameObject Wizard(string name, string tag, Vector3 spot, float facing, Type health, bool isAki, bool prefab = false)
	{
		GameObject w = prefab ? Prefab(name, tag) : Obj(name, null, spot, tag);
		w.transform.rotation = Quaternion.Euler(0, facing, 0);
		WizardHealthController whc = (WizardHealthController)w.AddComponent(health);
		whc.MaxHealth = whc.StartHealth = 100f;
		whc.ShieldAccumulatorMax = 50f;
		whc.spellCastSoundShield = Clip("spellCastSoundShield");
		whc.stunnedBlingPrefab = Prefab("stunnedBlingPrefab");
		Look(whc.stunnedBlingPrefab, "stunnedBlingPrefab");
		Add<SelfEffectsManager>(w);
		Sphere(w, 1f, false);
		GameObject model = Obj("Model", w, Vector3.zero);
		Look(model, name);
		Add<AnimationManager>(model).isAki = isAki;
		Clips(model, "idle", "cast", "selfCast", "stun", "hit", "victory", "defeat");
		if (isAki) Clips(model, "miscast", "fidget", "ready");
		else Clips(model, "channel", "taunt");
		GameObject shield = Obj("Shield", w, Vector3.zero);
		Look(shield, "ShieldHit").sharedMaterials[0].SetColor("_TintColor", new Color(1, 1, 1, 0.8f));
		Add<ShieldHit>(shield);
		foreach (string key in new[] { "Poultice", "Purge", "Replenish", "Energise", "FortifySelf", "MindShock" })
		{
			GameObject fx = Obj(key, w, Vector3.zero);
			Add<ParticleSystem>(fx);
			RegisterEffectScript res = Add<RegisterEffectScript>(fx);
			res.EffectKeyName = key;
			res.spellCastSound = Clip(key);
		}
		Catalogue.Effects(w);
		return w;
	}

	// Adds clips to the object's Animation, made on the first call.
	static Animation Clips(GameObject go, params string[] clips)
	{
		Animation a = go.GetComponent<Animation>() ?? Add<Animation>(go);
		foreach (string clip in clips) a.AddClip(clip, 1f);
		return a;
	}

	static GameObject Token(GameObject holder, int i)
	{
		GameObject t = Obj("Token" + i, holder, new Vector3(0, 0, i * 0.6f));
		TokenAnimator ta = Add<TokenAnimator>(t);
		ta.gradientMaterials = new Material[4];
		ta.glowMaterials = new Material[4];
		ta.explodeColors = new Color[4];
		for (int e = 0; e < 4; e++)
		{
			ta.gradientMaterials[e] = Mat("gradientMaterials" + e);
			ta.glowMaterials[e] = Mat("glowMaterials" + e);
			ta.explodeColors[e] = new Color(1, 1, 1, 1);
		}
		ta.mainEffect = Obj("Main", t, Vector3.zero);
		Look(ta.mainEffect, "mainEffect");
		ta.glowEffect = Obj("Glow", t, Vector3.zero);
		Look(ta.glowEffect, "glowEffect");
		Add<ParticleSystem>(ta.glowEffect);
		Add<ParticleSystem>(ta.dustEffect = Obj("Dust", t, Vector3.zero));
		Add<ParticleSystem>(ta.explodeEffect = Obj("Explode", t, Vector3.zero));
		Fx.Token(t);
		return t;
	}

	// A ParticleHandlerShuriken prefab whose child shows while it plays.
	static GameObject Effect(string name)
	{
		GameObject go = Prefab(name);
		Add<ParticleHandlerShuriken>(go);
		GameObject sparks = Obj("Particles", go, Vector3.zero);
		Add<ParticleSystem>(sparks);
		Look(sparks, name);
		return go;
	}

	static GameObject Music()
	{
		GameObject go = Prefab("BackgroundMusic", "Music");
		Add<AudioSource>(go);
		AudioManager am = Add<AudioManager>(go);
		am.storyMusic = Clip("storyMusic", 60);
		am.spellBookMusic = Clip("spellBookMusic", 60);
		am.battleMusic = Clip("battleMusic", 60);
		am.victoryMusic = Clip("victoryMusic", 10);
		am.defeatMusic = Clip("defeatMusic", 10);
		return go;
	}

	static GameObject FontStorage()
	{
		GameObject go = Prefab("GUIFontStorage");
		GUIFontStorage fs = Add<GUIFontStorage>(go);
		fs.minFontSize = 8;
		fs.maxFontSize = 48;
		fs.incrementValue = 8;
		fs.fontSizes = new UnityEngine.Font[6];
		for (int i = 0; i < 6; i++) fs.fontSizes[i] = Font("fontSizes" + (8 + 8 * i));
		return go;
	}

	public static GUISkin Skin(string name)
	{
		GUISkin skin = new GUISkin();
		skin.name = name;
		return skin;
	}

	// A GUITexture prefab whose inspector inset gives the art's size.
	public static GUITexture Hud(string name, float width, float height)
	{
		GUITexture gt = GuiTexture(Prefab(name), name);
		gt.pixelInset = new Rect(0, 0, width, height);
		return gt;
	}

	// A player controller prefab of the given kind, with its radial and the patterns' shake.
	static GameObject Controller<T>() where T : PlayerController
	{
		GameObject go = Prefab(typeof(T).Name, "PlayerController");
		Add<T>(go);
		AbilityUIHandler auih = Add<AbilityUIHandler>(go);
		auih.IconSelectionBox = Hud("IconSelectionBox", 64, 64);
		auih.abilityVector = PatternSpot;
		Add<AbilityPatternShake>(go);
		return go;
	}

	static GameObject MouseController()
	{
		GameObject go = Controller<PlayerControllerMouse>();
		GameObject wand = Obj("Wand", go, Vector3.zero);
		Add<PlayerWandScript>(wand);
		Sphere(wand, 0.5f, true);
		Add<Rigidbody>(wand);
		return go;
	}

	// Picks and casts spells by itself (--cheat).
	static GameObject CheatController()
	{
		GameObject go = Controller<PlayerControllerCheat>();
		go.GetComponent<PlayerControllerCheat>().turnoncheat = true;
		return go;
	}

	// The GameHandler prefab of the given kind, with its HUD, countdown, pause screen and stats.
	public static T Handler<T>(bool training = false) where T : GameHandler
	{
		GameObject go = Prefab("GameHandler", "GameHandler");
		T gh = Add<T>(go);
		gh.guiSkin = Skin("GameHandlerSkin");
		gh.menuSceneIndex = 29;
		gh.setTraining = training;
		gh.CountDownPrefab = Prefab("CountDown");
		Add<CountdownControl>(gh.CountDownPrefab).battleStartOffset = 0.5f;
		Add<AudioSource>(gh.CountDownPrefab).clip = Clip("goTime");
		Anim(gh.CountDownPrefab, "goTime");
		gh.HealthBarBackground = Hud("HealthBarBackground", 1024, 160);
		gh.HealthBar = Hud("HealthBar", 256, 32);
		gh.ShieldBar = Hud("ShieldBar", 256, 16);
		gh.MenuButton = Hud("MenuButton", 128, 128);
		gh.ThumbRadialBackground = Hud("ThumbRadialBackground", 256, 256);
		gh.BlankGUITexture = Hud("BlankGUITexture", 64, 64);
		gh.BlankGUITexture.texture = null;
		gh.PauseMenuBackgroundPrefab = Hud("PauseMenuBackground", 512, 1024);
		gh.DefeatedTexture = Tex("Defeated");
		gh.VictoryTexture = Tex("Victory");
		gh.PausedTexture = Tex("Paused");
		gh.ResumeTexture = Tex("Resume");
		gh.SpellSelectTexture = Tex("SpellSelect");
		gh.MainMenuTexture = Tex("MainMenu");
		gh.RetryTexture = Tex("Retry");
		PlayerStatReportBattle psrb = Add<PlayerStatReportBattle>(go);
		psrb.isTraining = training;
		psrb.postGameStatReportPrefab = Prefab("postGameStatReportPrefab");
		Add<PostStatViewerScript>(psrb.postGameStatReportPrefab).guiSkin = Skin("PostStatSkin");
		psrb.postGameStatHeadingPrefab = Prefab("postGameStatHeadingPrefab");
		Add<PostStatHeadingScript>(psrb.postGameStatHeadingPrefab).guiSkin = Skin("PostStatSkin");
		return gh;
	}

	// The spell book prefab: four loadout slots and the given pages.
	public static GameObject SpellBook(params GameObject[] pages)
	{
		GameObject go = Prefab("SpellBook", "SpellBook");
		LoadoutManager lm = Add<LoadoutManager>(go);
		BookManager bm = Add<BookManager>(go);
		MoreInfoManager mim = Add<MoreInfoManager>(go);
		Add<AudioSource>(go).clip = Clip("buttonSound");
		lm.guiSkin = Skin("LoadoutSkin");
		lm.noSelectionWarning = "Drag at least one spell into your loadout.";
		lm.SpellList = new GameObject[4];
		lm.SpellListElement = new int[4];
		lm.SpellListText = new string[4];
		lm.SpellListIcon = new Texture2D[4];
		lm.SpellListInfo = new GameObject[4];
		lm.SpellListLoadPoint = new GameObject[4];
		lm.BlankBox = Tex("BlankBox");
		lm.spellDragPrefab = Prefab("SpellIconDrag", "SpellIconDrag");
		Add<SpellIconDragScript>(lm.spellDragPrefab);
		bm.MenuBackdrop = Hud("MenuBackdrop", 1024, 768);
		bm.PageList = pages;
		bm.menuBorderLeftPrefab = Hud("menuBorderLeftPrefab", 64, 768).gameObject;
		bm.menuBorderRightPrefab = Hud("menuBorderRightPrefab", 64, 768).gameObject;
		mim.displayGUISkin = Skin("MoreInfoSkin");
		return go;
	}

	public static GameObject Page(string name, params GameObject[] entries)
	{
		GameObject go = Prefab(name);
		Add<PageManager>(go).EntriesList = entries;
		return go;
	}

	// A book entry for a pattern prefab, locked until unlockedLevel story levels are cleared.
	public static GameObject Entry(GameObject pattern, int element, int unlockedLevel, string text)
	{
		GameObject go = Prefab(pattern.name + "Entry");
		EntryManager em = Add<EntryManager>(go);
		em.AbilityIcon = Tex(pattern.name + "Icon");
		em.LockedIcon = Tex("LockedIcon");
		em.selectionRing = Tex("selectionRing");
		em.AssociatedAbility = pattern;
		em.AssociatedElement = element;
		em.unlockedLevel = unlockedLevel;
		em.AssociatedInformation = Prefab(pattern.name + "Info");
		SpellInformation si = Add<SpellInformation>(em.AssociatedInformation);
		si.AbilityName = pattern.name;
		si.ShortText = text;
		si.DrawPattern = Tex(pattern.name + "Pattern");
		return go;
	}

	// A pattern prefab: the TargetHandler subclass and its sound at the root, then the nodes
	// Node0, Node1 ... on layer 8 at the given points (Node0 the start point; the first and the
	// last major), then the plane. The cast's strength runs from min to max, bonus for every node.
	public static T Pattern<T>(string name, int element, float min, float max, float bonus, params float[] xy) where T : TargetHandler
	{
		GameObject root = Prefab(name);
		T th = Add<T>(root);
		Add<AudioSource>(root);
		th.elementNo = element;
		th.abilityValueMin = min;
		th.abilityValueMax = max;
		th.abilityValueBonus = bonus;
		th.SpellAccuracyAdjustment = 1;
		th.spellFizzleSound = Clip("spellFizzleSound");
		th.SingleCompletionEffect = Prefab("NodeGlow");
		Add<ParticleSystem>(th.SingleCompletionEffect);
		Look(th.SingleCompletionEffect, "NodeGlow");
		int nodes = xy.Length / 2;
		for (int i = 0; i < nodes; i++)
		{
			GameObject node = Obj("Node" + i, root, new Vector3(xy[2 * i], xy[2 * i + 1], 0));
			node.layer = 8;
			Sphere(node, 0.4f, true);
			NodeController nc = Add<NodeController>(node);
			nc.isStartPoint = i == 0;
			nc.isMajorNode = i == 0 || i == nodes - 1;
		}
		GameObject plane = Obj("Plane", root, new Vector3(0, 0, 0.5f));
		Look(plane, name + "Plane").sharedMaterials[0].SetColor("_TintColor", new Color(1, 1, 1, 0.8f));
		Add<RegisterPlaneToTargetHandlerScript>(plane);
		return th;
	}

	// A SpellInstance prefab of the given kind firing the projectile (its projectile field).
	public static GameObject Instance(string name, Type kind, GameObject projectile, float abilityResult = 0f)
	{
		GameObject go = Prefab(name);
		SpellInstance si = (SpellInstance)go.AddComponent(kind);
		si.abilityResult = abilityResult;
		si.visualCastEffects = Prefab(name + "CastEffects");
		Add<SpellEffects>(si.visualCastEffects);
		kind.GetField("projectile").SetValue(si, projectile);
		Fx.Cast(si.visualCastEffects, projectile.CompareTag("Element4"));
		return go;
	}

	// A projectile prefab tagged with its element; SpeedLevel 10 crosses the field in about 2 s.
	public static GameObject Projectile(string name, Type kind, int element, float mass, float speedLevel = 10f)
	{
		GameObject go = Prefab(name, "Element" + element);
		ProjectileInteractiveController pic = (ProjectileInteractiveController)go.AddComponent(kind);
		Add<Rigidbody>(go);
		Sphere(go, 0.3f, true);
		Look(go, name);
		pic.ProjectileMass = mass;
		pic.SpeedLevel = speedLevel;
		pic.VSElement1 = pic.VSElement2 = pic.VSElement3 = pic.VSElement4 = 1f;
		pic.SpellBuffEffect = Prefab("SpellBuffEffect");
		Add<ParticleHandlerShuriken>(pic.SpellBuffEffect);
		pic.spellCastSound = Clip(name + "Cast");
		Fx.Projectile(go);
		return go;
	}

	// The spell book's pages of entries (host/Spells.cs).
	public static GameObject[] Spells()
	{
		return Catalogue.Pages();
	}
}
