using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Build;

// Small scenes built in code for the battle rule tests: the referee, wizards, casters and their
// projectiles, each with only what the scripts dereference.
public static class RuleScene
{
	public const float Frame = 1f / 60f;

	// A fresh engine, the scene built by build (Awake after it is whole), and its first frame.
	public static void Load(Action build)
	{
		Engine.Reset();
		Engine.sceneBuilder = n => build();
		Engine.LoadScene(31);
		Run(Frame);
	}

	// Runs frames for the given time; no script may have thrown meanwhile.
	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Frame(Frame);
		Assert.DoesNotContain(Engine.output, line => line.Contains("Exception"));
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((actual - expected).magnitude < 0.01f, "expected " + expected + ", was " + actual);
	}

	// Presses the left button at p on one frame and releases it on the next.
	public static void Click(Vector3 p)
	{
		Input.SetMouse(p, true);
		Engine.Frame(Frame);
		Input.SetMouse(p, false);
		Run(Frame);
	}

	public static void Referee()
	{
		GameObject go = Obj("Referee");
		Add<GameReferee>(go);
		Add<BuffManager>(go);
		Add<ProjectileCollisionManager>(go).spellCollisionSound = Clip("spellCollisionSound");
	}

	// A wizard with its collider, animations and shield; StartHealth 50, no shields, mana rate 10.
	public static WizardHealthController Wizard(string name, string tag, Vector3 at)
	{
		GameObject go = Obj(name, null, at, tag);
		WizardHealthController whc = Add<WizardHealthController>(go);
		Sphere(go, 0.5f, false);
		GameObject anim = Obj("AnimationManager", go);
		Anim(anim, "idle", "cast", "selfCast", "stun", "hit", "victory", "defeat", "channel", "taunt");
		Add<AnimationManager>(anim);
		GameObject shield = Obj("ShieldHit", go);
		Look(shield, "ShieldHit");
		Add<ShieldHit>(shield);
		return whc;
	}

	public static void Container()
	{
		Add<ProjectileContainerHandler>(Obj("ProjectileContainer", null, "ProjectileContainer"));
	}

	// A basic damage projectile prefab of the given element tag: SpeedLevel 10 flies 2 units a second.
	public static ProjectileInteractiveController Projectile(string element, float mass)
	{
		GameObject go = Prefab("Projectile" + element, element);
		ProjectileInteractiveController p = Add<ProjectileInteractiveControllerBasicDamage>(go);
		Add<Rigidbody>(go);
		Sphere(go, 0.3f, true);
		p.ProjectileMass = mass;
		p.SpeedLevel = 10;
		p.VSElement1 = p.VSElement2 = p.VSElement3 = p.VSElement4 = 1;
		p.spellCastSound = Clip("spellCastSound");
		p.SpellBuffEffect = Prefab("SpellBuffEffect");
		Add<ParticleHandlerShuriken>(p.SpellBuffEffect);
		return p;
	}

	// A caster at a point, turned by yaw about y (90 faces +x, 270 faces -x), that casts the projectile.
	public static SpellInstanceProjectileBasicDamage Caster(string name, Vector3 at, float yaw, ProjectileInteractiveController projectile)
	{
		GameObject go = Obj(name, null, at);
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		SpellInstanceProjectileBasicDamage spell = Add<SpellInstanceProjectileBasicDamage>(go);
		spell.projectile = projectile.gameObject;
		return spell;
	}

	// The projectiles in the container, in flight or pooled.
	public static List<ProjectileInteractiveController> Projectiles()
	{
		List<ProjectileInteractiveController> found = new List<ProjectileInteractiveController>();
		foreach (Transform child in GameObject.FindWithTag("ProjectileContainer").transform)
			found.Add(child.GetComponent<ProjectileInteractiveController>());
		return found;
	}
}
