/*
 * Tests WizardHealthController on a small scene built by Battle: a referee, a GameRef, a disabled
 * DeathReports handler and the player wizard Aki, who starts at 50 health with the given shields,
 * an accumulator cap of 100 and a damage-return prefab. The facts cover shield absorption, defence
 * and damage vectors, the damage-return sum, and dying exactly once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Build;
using static RuleScene;

// Records the deaths reported to it; disabled, as nothing else of a battle's handler is needed.
public class DeathReports : GameHandler
{
	public List<GameObject> players = new List<GameObject>();
	public override void ResolvePlayerDeath(GameObject gameref) { players.Add(gameref); }
}

public class WizardHealthTests
{
	/// <summary>
	/// Set inside the Load callback, so it is only usable after Battle returns.
	/// </summary>
	WizardHealthController aki;

	void Battle(float shields)
	{
		Load(() =>
		{
			Referee();
			Obj("GameRef", null, "GameRef");
			Add<DeathReports>(Obj("GameHandler", null, "GameHandler")).enabled = false;
			aki = Wizard("Aki", "Player", Vector3.zero);
			aki.StartingShields = shields;
			aki.ShieldAccumulatorMax = 100;
			aki.damageReturnExecutionPrefab = Prefab("DamageReturn");
			Add<SpellInstance>(aki.damageReturnExecutionPrefab);
		});
	}

	[Fact]
	public void ShieldsAbsorbFirstAndOnlyTheOverflowReachesHealth()
	{
		Battle(20);
		// From 20 shields a 15 hit leaves 5 and health stays 50; the next 15 uses those 5 and the
		// other 10 brings health to 40.
		aki.takeProjectileDamage(15);
		Assert.Equal(5, aki.ShieldAccumulator);
		Assert.Equal(50, aki.health);
		aki.takeProjectileDamage(15);
		Assert.Equal(0, aki.ShieldAccumulator);
		Assert.Equal(40, aki.health);
		aki.takeProjectileDamage(10);
		Assert.Equal(30, aki.health);
	}

	[Fact]
	public void DefenceScalesTheHitAndDamageVectorOnlyWhatReachesHealth()
	{
		Battle(10);
		aki.overallDefenceModifier = 2;
		aki.DamageVector = 0.5f;
		// Defence 2 makes the hit 20; 10 shields take part and the remaining 10 times DamageVector
		// 0.5 costs 5 health, then the next hit, with no shields left, costs 20 times 0.5, which
		// is 10.
		aki.takeProjectileDamage(10);
		Assert.Equal(0, aki.ShieldAccumulator);
		Assert.Equal(45, aki.health);
		aki.takeProjectileDamage(10);
		Assert.Equal(35, aki.health);
		// The absorb buff turns damage into healing: 10 * 2 * -0.5.
		GameReferee.GetManager<BuffManager>().AddBuff(new AbsorbDamageBuff(0.5f, 1, false, aki.gameObject));
		aki.takeProjectileDamage(10);
		Assert.Equal(45, aki.health);
		aki.GodMode = true;
		aki.takeProjectileDamage(10);
		Assert.Equal(45, aki.health);
	}

	[Fact]
	public void DamageReturnSumsEveryDamageTakenAndFiresIt()
	{
		Battle(5);
		aki.isPaused = false;
		aki.overallDefenceModifier = 1.5f;
		aki.offensiveDamageModifier = 1.5f;
		// Factor 2 with offensive 1.5 gives the spell's modifier of 3; the expected sum is the 10
		// hit times defence 1.5, shields included, plus the 4 and the drain, while the heal of 3
		// and the GodMode hit add nothing.
		aki.enableDamageReturn(2);
		aki.takeProjectileDamage(10);
		aki.addHealth(-4, true);
		aki.addHealth(3);
		float before = aki.health;
		aki.HealthRate = -10;
		Run(0.1f);
		float overTime = before - aki.health;
		Assert.True(overTime > 0);
		aki.HealthRate = 0;
		aki.GodMode = true;
		aki.takeProjectileDamage(10);
		aki.actDamageReturn();
		SpellInstance spell = GameObject.Find("DamageReturn(Clone)").GetComponent<SpellInstance>();
		Assert.Equal(15 + 4 + overTime, spell.abilityResult, 3);
		Assert.Equal(3, spell.offensiveDamageModifier);
	}

	[Fact]
	public void BelowOneHealthTheWizardDiesOnceAndReportsToTheGameHandler()
	{
		Battle(0);
		aki.isPaused = false;
		GameReferee.GetManager<BuffManager>().AddBuff(new ManaRegenBuff(5, 10, false, aki.gameObject));
		// With no shields, health 50 falls to 1 after the 49 hit and the wizard lives; the extra
		// 0.5 takes it below one and kills it.
		aki.takeProjectileDamage(49);
		Run(0.5f);
		Assert.False(aki.isDead);
		aki.takeProjectileDamage(0.5f);
		Run(0.5f);
		DeathReports handler = GameObject.Find("GameHandler").GetComponent<DeathReports>();
		Assert.True(aki.isDead);
		// The death is reported once, passing the GameRef object, and leaves the collider off,
		// GodMode on and the defeat animation playing.
		Assert.Equal(new[] { GameObject.Find("GameRef") }, handler.players);
		Assert.False(aki.collider.enabled);
		Assert.True(aki.GodMode);
		Assert.Equal(10, aki.manaRate);
		Assert.Equal("defeat", aki.GetComponentInChildren<Animation>().playing);
	}
}
