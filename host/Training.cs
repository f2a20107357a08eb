using System;
using UnityEngine;
using static Build;
using static Battle;

// Scenes 24..28: the training levels. The spell book first (every spell open above scene 23),
// then one dummy whose stats tab sits at the bottom right: 24 a dummy that never falls, wards
// itself (WizardAIControllerTrainingDummy); 25..27 the coached dummies, each beaten by its
// objective; 28 an auto turret that shoots at the player, with its own controls at the left.
public static partial class Scenes
{
	static bool training = Register(24, 28, Training);

	// The coached dummies' objectives; 24 and 28 have none, as the dummy's own lines (last hit,
	// damage over time) take the objective's place in the tab.
	static readonly string[] trainingObjectives = {
		null,
		"Land three hits within five seconds.",
		"Hit the dummy with all four elements.",
		"Land three combos: send a Fireball after a slow Ripple.",
		null };

	static void Training(int n)
	{
		Camera();
		GameHandlerTraining gh = Handler<GameHandlerTraining>(true);
		gh.trainingTextBackdrop = Hud("trainingTextBackdrop", 256, 256);
		GameRef(2, gh.gameObject, SpellBook(Spells()));
		Referee();
		Player();
		ProjectileContainer();
		Type[] dummies = { typeof(TrainingDummyHealth), typeof(CoachedDummyHealth1), typeof(CoachedDummyHealth2), typeof(CoachedDummyHealth3) };
		GameObject dummy = n == 28 ? Turret() : Wizard("Dummy", "Enemy", EnemySpot, 270f, dummies[n - 24], false);
		// CoachedDummyHealth1's ZeroValues only seeds its hit times: its health is the inspector's.
		dummy.GetComponent<WizardHealthController>().health = 100f;
		TrainingDummyHealth tdh = dummy.GetComponent<TrainingDummyHealth>();
		if (tdh != null) tdh.guiSkin = Skin("TrainingDummySkin");
		PlayerStatEnemyInterpreterTraining pseit = Add<PlayerStatEnemyInterpreterTraining>(dummy);
		pseit.guiSkin = Skin("TrainingTabSkin");
		pseit.levelObjective = trainingObjectives[n - 24];
		if (n == 24) TrainingDummyBrain(dummy);
	}

	// It runs by itself (the training handler never starts it or gives its spell a handler): it
	// channels a bolt that never leaves and now and then wards itself.
	static void TrainingDummyBrain(GameObject dummy)
	{
		WizardAIController ai = Add<WizardAIControllerTrainingDummy>(dummy);
		GameObject bolt = Projectile("DummyBoltProjectile", typeof(ProjectileInteractiveControllerBasicDamage), 2, 20);
		SingleCasts(ai, Instance("DummyBolt", typeof(SpellInstanceProjectileBasicDamage), bolt, 10));
		ai.ProjectileWardValue = 20f;
		WizardAIDecisionMaker waidm = Add<WizardAIDecisionMaker>(dummy);
		waidm.DefensiveGrowth = 0.5f;
		waidm.DefensiveWeighting = 1f;
	}

	// The auto turret: it shoots the chosen gun's bolt every think rate. It has no collider, as
	// its bolts start two units ahead of it and fly back through it; so it faces away from the
	// player and turns each bolt round.
	static GameObject Turret()
	{
		GameObject turret = Obj("Turret", null, EnemySpot, "Enemy");
		turret.transform.rotation = Quaternion.Euler(0, 90f, 0);
		Look(turret, "Turret");
		WizardHealthController whc = Add<TrainingDummyHealth>(turret);
		whc.MaxHealth = whc.StartHealth = 100f;
		Add<WizardAIDecisionMaker>(turret);
		WizardAIControllerAutoTurret ai = Add<WizardAIControllerAutoTurret>(turret);
		ai.EnemySingleProjectiles = new[] {
			TurretBolt("TurretFireBolt", 1, 40, 5), TurretBolt("TurretFrostBolt", 4, 20, 10), TurretBolt("TurretHeavyBolt", 3, 90, 20) };
		ai.ProjectileSingleCastDelay = new float[] { 1f, 1f, 2f };
		return turret;
	}

	static GameObject TurretBolt(string name, int element, float mass, float damage)
	{
		GameObject go = Projectile(name, typeof(ProjectileInteractiveControllerBasicDamage), element, mass);
		go.GetComponent<ProjectileInteractiveController>().DamageValue = damage;
		return go;
	}
}
