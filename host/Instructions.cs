using UnityEngine;
using static Build;

// Scene 30: the instruction pages, 25 units apart along x (the camera's page step), page i seen
// from (25i, 0, -10). Page 4 holds the tracing pattern (Node0..Node3 on z 0, where the faux
// player controller's rays run), pages 5 and 6 the spell spawners firing at each other.
public static partial class Scenes
{
	static bool instructions = Register(30, 30, Instructions);

	static void Instructions(int n)
	{
		GameObject cam = MainCamera(new Vector3(0, 0, -10));
		CameraMenuMoverInstructions mover = Add<CameraMenuMoverInstructions>(cam);
		mover.maxSpeed = 40f;
		mover.minSpeed = 10f;
		Add<CameraShake>(cam);
		Fade(cam);

		GameObject boomBox = Obj("BoomBox");
		Add<AudioSource>(boomBox);
		Add<AudioManagerMenu>(boomBox);

		GameObject referee = Obj("GameReferee");
		Add<GameReferee>(referee);
		Add<BuffManager>(referee);
		Add<ProjectileCollisionManager>(referee).spellCollisionSound = Clip("spellCollisionSound");
		GameObject container = Obj("ProjectileContainer", null, "ProjectileContainer");
		Add<ProjectileContainerHandler>(container);
		// The beam's and the repeat spawner's channel animation.
		GameObject model = Obj("EnemyModel", Obj("Enemy", null, "Enemy"));
		Anim(model, "idle", "cast", "selfCast", "stun", "hit", "victory", "defeat", "channel", "taunt");
		Add<AnimationManager>(model);

		GameObject root = Obj("Instructions");
		InstructionController ic = Add<InstructionController>(root);
		ic.guiskin = new GUISkin();
		ic.boomBox = boomBox;
		ic.pixelThreshold = 100f;
		ic.lastPage = 7;
		ic.mainMenuTexture = Tex("mainMenuTexture");
		ic.menuSceneIndex = 29;
		ic.projectileContainerObj = container;
		GameObject pages = Obj("Pages", root);
		ic.submenuObject = pages;
		GameObject[] page = new GameObject[8];
		for (int i = 0; i < page.Length; i++)
		{
			page[i] = Obj("Page" + i, pages, new Vector3(25 * i, 0, 2));
			Look(page[i], "page" + i);
		}

		// Page 4: trace Node0 (the start point) to Node3, a Z.
		GameObject pattern = Obj("Pattern", page[4], new Vector3(0, 0, -2));
		TargetHandlerInstruction thi = Add<TargetHandlerInstruction>(pattern);
		thi.cameraPageWP = Obj("Waypoint", page[4], new Vector3(0, 0, -12));
		thi.SingleCompletionEffect = Prefab("SingleCompletionEffect");
		Add<ParticleSystem>(thi.SingleCompletionEffect);
		Vector3[] nodes = { new Vector3(-3, 2, 0), new Vector3(3, 2, 0), new Vector3(-3, -2, 0), new Vector3(3, -2, 0) };
		for (int i = 0; i < nodes.Length; i++)
		{
			GameObject node = Obj("Node" + i, pattern, nodes[i]);
			node.layer = 8;
			node.transform.localScale = Vector3.one * 0.2f;
			Sphere(node, 0.5f, true);
			Look(node, "node");
			NodeControllerInstruction nci = Add<NodeControllerInstruction>(node);
			nci.NodeNumber = i;
			nci.isStartPoint = i == 0;
			nci.isMajorNode = i == 0 || i == nodes.Length - 1;
		}
		GameObject plane = Obj("PatternPlane", pattern, new Vector3(0, 0, 1));
		Look(plane, "PatternPlane").sharedMaterials[0].SetColor("_TintColor", new Color(1, 1, 1, 0.8f));
		Add<RegisterPlaneToTargetHandlerScriptInstruction>(plane);
		ic.fauxAbility = pattern;
		GameObject faux = Obj("FauxPlayerController", root);
		Add<PlayerControllerInstruction>(faux).mockAbility = pattern;
		ic.fauxPlayerController = faux;

		// Pages 5 and 6: two lanes each, spawner1 on the left facing right, spawner2 facing left.
		GameObject buff = Prefab("SpellBuffEffect");
		Add<ParticleHandlerShuriken>(buff);
		GameObject even = Bolt("Element1Bolt", "Element1", 50f, buff);
		GameObject strong = Bolt("Element2Bolt", "Element2", 50f, buff);
		strong.GetComponent<ProjectileInteractiveController>().VSElement3 = 2f;
		GameObject weak = Bolt("Element3Bolt", "Element3", 50f, buff);
		weak.GetComponent<ProjectileInteractiveController>().VSElement2 = 0.5f;
		GameObject small = Bolt("Element4Bolt", "Element4", 20f, buff);
		GameObject heavy = Bolt("HeavyBolt", "Element1", 100f, buff);

		// Equal bolts cancel.
		SpellSpawnerSimultaneous s1 = Add<SpellSpawnerSimultaneous>(Obj("ClashEqual", page[5], new Vector3(0, 2, -2)));
		s1.spawnPeriod1 = s1.spawnPeriod2 = 4f;
		s1.spawner1 = Shooter(s1.gameObject, true, even);
		s1.spawner2 = Shooter(s1.gameObject, false, even);
		Bounds(s1.gameObject, true, true);
		ic.spawnerHandler1 = s1.gameObject;
		// The stronger element wins the clash and flies on.
		SpellSpawnerOffset s2 = Add<SpellSpawnerOffset>(Obj("ClashElements", page[5], new Vector3(0, -2, -2)));
		s2.postPeriod1 = 0.5f;
		s2.postPeriod2 = 4f;
		s2.spawner1 = Shooter(s2.gameObject, true, strong);
		s2.spawner2 = Shooter(s2.gameObject, false, weak);
		Bounds(s2.gameObject, true, true);
		ic.spawnerHandler2 = s2.gameObject;

		// A beam drains the bolts flying into it (nothing else may stand in its ray: it takes any
		// other hit for a projectile).
		SpellSpawnerOffset s3 = Add<SpellSpawnerOffset>(Obj("BeamLane", page[6], new Vector3(0, 2, -2)));
		s3.postPeriod1 = 0.5f;
		s3.postPeriod2 = 4f;
		SpellInstanceBeam beam = Battle.Beam(Caster<SpellInstanceBeam>(s3.gameObject, true));
		s3.spawner1 = beam.gameObject;
		s3.spawner2 = Shooter(s3.gameObject, false, small);
		Bounds(s3.gameObject, true, false);
		ic.spawnerHandler3 = s3.gameObject;
		// A heavy bolt ploughs through a volley of small ones.
		SpellSpawnerSimultaneous s4 = Add<SpellSpawnerSimultaneous>(Obj("VolleyLane", page[6], new Vector3(0, -2, -2)));
		s4.spawnPeriod1 = s4.spawnPeriod2 = 5f;
		SpellInstanceRepeatSpawner volley = Caster<SpellInstanceRepeatSpawner>(s4.gameObject, true);
		volley.projectilePrefab = small;
		volley.projectileCastEffect = Prefab("projectileCastEffect");
		Add<ParticleSystem>(volley.projectileCastEffect);
		volley.projectileQuantity = 3;
		volley.timeDelay = 0.5f;
		s4.spawner1 = volley.gameObject;
		s4.spawner2 = Shooter(s4.gameObject, false, heavy);
		Bounds(s4.gameObject, true, true);
		ic.spawnerHandler4 = s4.gameObject;
	}

	// A projectile prefab: element tag, trigger, rigidbody, even against every element.
	static GameObject Bolt(string name, string element, float mass, GameObject buff)
	{
		GameObject bolt = Prefab(name, element);
		Add<Rigidbody>(bolt);
		Sphere(bolt, 0.3f, true);
		Look(bolt, name);
		ProjectileInteractiveController p = Add<ProjectileInteractiveControllerBasicDamage>(bolt);
		p.ProjectileMass = mass;
		p.SpeedLevel = 10f;
		p.VSElement1 = p.VSElement2 = p.VSElement3 = p.VSElement4 = 1f;
		p.SpellBuffEffect = buff;
		p.spellCastSound = Clip("spellCastSound");
		return bolt;
	}

	// The lane's left caster faces +x; the right one is turned past 180 degrees, so it faces -x
	// and its projectiles fly the other way.
	static T Caster<T>(GameObject lane, bool left) where T : SpellInstance
	{
		GameObject go = Obj(left ? "spawner1" : "spawner2", lane, new Vector3(left ? -6 : 6, 0, 0));
		go.transform.rotation = Quaternion.Euler(0, left ? 90 : 270, 0);
		return Add<T>(go);
	}

	static GameObject Shooter(GameObject lane, bool left, GameObject projectile)
	{
		SpellInstanceProjectileBasicDamage si = Caster<SpellInstanceProjectileBasicDamage>(lane, left);
		si.projectile = projectile;
		return si.gameObject;
	}

	// OOB boxes just beyond the lane's ends catch the projectiles that get through.
	static void Bounds(GameObject lane, bool left, bool right)
	{
		if (left) Box(Obj("OOBLeft", lane, new Vector3(-7.5f, 0, 0), "OOB"), new Vector3(1, 1.5f, 2), true);
		if (right) Box(Obj("OOBRight", lane, new Vector3(7.5f, 0, 0), "OOB"), new Vector3(1, 1.5f, 2), true);
	}
}
