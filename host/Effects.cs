using UnityEngine;
using static Build;

// The effect and decoration scripts, each added with its inspector values to the prefab or object
// that its fields and names say it belongs to; the scene and prefab builders call these.
public static class Fx
{
	// A projectile's trail, mirrored on the enemy's side and when a ripple turns it back
	// (FlipEffect, broadcast DoABarrelRoll), and its hit effect (RaiseDied makes it).
	public static void Projectile(GameObject projectile)
	{
		GameObject trail = Obj("Trail", projectile, new Vector3(0, 0, -0.4f));
		Look(trail, "Trail");
		Emitter(trail, true);
		Add<ParticleAnimator>(trail).force = new Vector3(-1, 0.5f, 0);
		FlipEffect flip = Add<FlipEffect>(trail);
		flip.flipScale = new Vector3(-1, 1, 1);
		flip.flipForce = new Vector3(-1, 1, 1);
		flip.flipParticleStartRotation = 180;
		projectile.GetComponent<ProjectileInteractiveController>().ProjectileHitEffect = Hit();
	}

	// A flash that fades out, sparks that shrink and stop, smoke that starts late; all gone after
	// a second.
	static GameObject Hit()
	{
		GameObject hit = Prefab("ProjectileHitEffect");
		Look(hit, "ProjectileHitEffect");
		Add<ScaleOnSpawn>(hit);
		Add<DestroyAfterTimeout>(hit).timeout = 1;
		GameObject flash = Obj("Flash", hit, Vector3.zero);
		Add<Light>(flash).intensity = 2;
		LightTools light = Add<LightTools>(flash);
		light.lightFade = light.destroyOnFade = true;
		light.fadeTime = 0.5f;
		GameObject sparks = Obj("Sparks", hit, Vector3.zero);
		Emitter(sparks, true);
		Add<ParticleScaler>(sparks).particleLocalScale = 0.95f;
		ParticleTools tools = Add<ParticleTools>(sparks);
		tools.fade = true;
		tools.fadeOffAfter = 0.3f;
		tools.fadeTime = 0.3f;
		GameObject smoke = Obj("Smoke", hit, Vector3.zero);
		Emitter(smoke, false);
		Add<ParticleDelay>(smoke).emissionDelay = 0.2f;
		return hit;
	}

	// A legacy emitter, emitting or not as the inspector leaves it.
	static void Emitter(GameObject go, bool emit)
	{
		ParticleEmitter pe = Add<ParticleEmitter>(go);
		pe.emit = emit;
		pe.minEmission = 10;
		pe.maxEmission = 20;
	}

	// A spell instance's cast particles and smoke (SpellEffects), which the caster's
	// AnimationManager plays for their duration as the spell goes off; frost's cast particles
	// also show a frost that fades and shards that shatter.
	public static void Cast(GameObject visualCastEffects, bool frost)
	{
		SpellEffects se = visualCastEffects.GetComponent<SpellEffects>();
		se.castEffect = frost ? Frost() : Legacy<ParticleHandlerLegacy>("castEffect", 0.5f);
		se.smoke = Legacy<ParticleHandlerLegacy>("smoke", 1);
	}

	static GameObject Legacy<T>(string name, float duration) where T : ParticleHandlerLegacy
	{
		GameObject go = Prefab(name);
		Add<T>(go).duration = duration;
		Emitter(Obj("Particles", go, Vector3.zero), false);
		return go;
	}

	static GameObject Frost()
	{
		GameObject go = Legacy<ParticleHandlerLegacyIce>("castEffect", 0.6f);
		GameObject shards = Obj("Shards", go, Vector3.zero);
		Emitter(shards, false);
		Add<ParticleAnimator>(shards).force = new Vector3(0, -0.5f, 0);
		IceParticleShatter shatter = Add<IceParticleShatter>(shards);
		shatter.delay = 0.3f;
		shatter.shatterForce = new Vector3(3, 1, 0);
		shatter.randomForce = new Vector3(1, 1, 1);
		GameObject frost = Obj("Frost", go, Vector3.zero);
		Renderer r = Look(frost, "Frost");
		r.sharedMaterials[0].SetColor("_TintColor", new Color(1, 1, 1, 0.8f));
		r.enabled = false;
		Add<FadeMaterial>(frost).fadeSpeed = 0.02f;
		return go;
	}

	// The Boulder's stars when it breaks a cast, rising and turning until they go
	// (ProjectileEffects, Rotator), and its dust that keeps to the ground under it (StickToGround).
	public static void Boulder(ProjectileInteractiveControllerBasicDamageInterrupt stone)
	{
		ProjectileEffects stars = Add<ProjectileEffects>(stone.concussionEffects);
		stars.speed = new Vector3(0, 0.02f, 0);
		stars.lifeTime = 1.5f;
		Add<Rotator>(stone.concussionEffects).rotateAmount = new Vector3(0, 180, 0);
		GameObject dust = Obj("Dust", stone.gameObject, Vector3.zero);
		Look(dust, "Dust");
		Add<StickToGround>(dust).groundHeight = -2;
	}

	// The beam's line from its start to its edge (IceBeamSpawn) and motes drawn to the edge
	// (ParticleGoal); both show only while the beam is on.
	public static void Beam(SpellInstanceBeam beam)
	{
		GameObject line = Obj("Line", beam.beamLineSpawnObject, Vector3.zero);
		Add<LineRenderer>(line).sharedMaterials = new[] { Mat("IceBeam") };
		Add<IceBeamSpawn>(line).targetPoint = beam.beamEdgeObject;
		GameObject motes = Obj("Motes", beam.beamLineSpawnObject, Vector3.zero);
		Add<ParticleSystem>(motes).isPlaying = true;
		ParticleGoal goal = Add<ParticleGoal>(motes);
		goal.go = beam.beamEdgeObject;
		goal.attractSpeed = 2;
		goal.attractWeight = 0.5f;
	}

	// The elemental's aura, hidden by the TurnOff its death broadcasts (TurnOffEffectPlane), and its
	// rocks, whose base TurnOffEffect does nothing.
	public static void Elemental(GameObject e)
	{
		GameObject aura = Obj("Aura", e, Vector3.zero);
		Look(aura, "Aura");
		Add<TurnOffEffectPlane>(aura);
		GameObject rocks = Obj("Rocks", e, new Vector3(0, -0.8f, 0));
		Look(rocks, "Rocks");
		Add<TurnOffEffect>(rocks);
	}

	// The token above the player's target, turned to the camera, with a material for each element
	// (PlayerSpellTokenController).
	public static void Target(GameObject enemy)
	{
		GameObject token = Obj("SpellToken", enemy, new Vector3(0, 2.5f, 0));
		PlayerSpellTokenController c = Add<PlayerSpellTokenController>(token);
		c.elementMaterials = new Material[4];
		for (int i = 0; i < 4; i++) c.elementMaterials[i] = Mat("elementMaterials" + i);
		Look(Obj("Plane", token, Vector3.zero), "SpellToken");
	}

	// The clips the token's TokenAnimator plays: idle, and ready when its cooldown is over.
	public static void Token(GameObject token)
	{
		Anim(token.GetComponent<TokenAnimator>().mainEffect, "idle", "ready");
	}

	// A token of the radial resource bar in the view's bottom left corner (RadialResourceController,
	// clips empty to quarter), moved in on a squarish screen (AspectRatioMove).
	public static void Hud(GameObject cam)
	{
		GameObject radial = Obj("RadialResource", cam, new Vector3(-5.5f, -3.5f, 8));
		Anim(radial, "empty", "full", "half", "third", "quarter");
		Add<RadialResourceController>(radial).referencePoint = Obj("ReferencePoint", radial, new Vector3(0, 1, 0));
		Look(Obj("Token", radial, Vector3.zero), "RadialResource");
		Add<AspectRatioMove>(radial);
	}

	// The menu's backdrop: one of seven level sets at random, the seventh not on a squarish screen
	// (RandomSet).
	public static void Backdrop()
	{
		RandomSet rs = Add<RandomSet>(Obj("Backdrop"));
		rs.sets = new GameObject[7];
		for (int i = 0; i < 7; i++) rs.sets[i] = LevelSet("LevelSet" + i);
	}

	// A level set: a sky whose texture scrolls, turning clouds, a spinning crystal, a rocking
	// banner and a pulsing orb.
	static GameObject LevelSet(string name)
	{
		GameObject set = Prefab(name);
		GameObject sky = Obj("Sky", set, new Vector3(0, 0, 40));
		Look(sky, name);
		Add<ScrollingUVs>(sky).uvAnimationRate = new Vector2(0.05f, 0);
		GameObject clouds = Obj("Clouds", set, new Vector3(0, 6, 30));
		Look(clouds, "Clouds");
		Add<Rotator>(clouds).rotateAmount = new Vector3(0, 0, 5);
		GameObject crystal = Obj("Crystal", set, new Vector3(-8, 2, 15));
		Look(crystal, "Crystal");
		Add<ObjectRotator>(crystal).rotMult = 30;
		GameObject banner = Obj("Banner", set, new Vector3(8, 3, 15));
		Look(banner, "Banner");
		Add<rotaterange>(banner);
		GameObject orb = Obj("Orb", set, new Vector3(0, 5, 20));
		Look(orb, "Orb");
		ScalePulsator pulse = Add<ScalePulsator>(orb);
		pulse.minScale = 0.8f;
		pulse.maxScale = 1.2f;
		pulse.scaleRate = 0.2f;
		return set;
	}
}
