/*
 * Builds small battle scenes in code through RuleScene and checks one projectile's flight, damage
 * and pooling, then how two pairs of element projectiles resolve head-on meetings.
 */
using UnityEngine;
using Xunit;
using static RuleScene;

public class ProjectileTests
{
	[Fact]
	public void ACastProjectileFliesHitsTheEnemyForItsDamageAndDiesBackIntoThePool()
	{
		SpellInstanceProjectileBasicDamage spell = null;
		WizardHealthController enemy = null;
		Load(() =>
		{
			Container();
			spell = Caster("Caster", new Vector3(-3, 0, 0), 90, Projectile("Element1", 10));
			enemy = Wizard("Enemy", "Enemy", new Vector3(1, 0, 0));
		});
		// SetValuesProjectile(10, 1.5) gives 15 damage, and SpeedLevel 10 flies 2 units a second
		// along +x, the caster's yaw of 90.
		spell.SetValuesProjectile(10, 1.5f);
		spell.ExecuteSpell();
		ProjectileInteractiveController p = Assert.Single(Projectiles());
		Assert.Equal(15, p.DamageValue);
		Near(new Vector3(2, 0, 0), p.rigidbody.velocity);
		Run(0.5f);
		// Half a second from x -3 at 2 units a second puts it at -2, with the enemy still at 50.
		Assert.InRange(p.transform.position.x, -2.05f, -1.95f);
		Assert.Equal(50, enemy.health);
		// By 2 s it has covered the 3.2 units to touch the enemy at x 1 (spheres of 0.5 and 0.3),
		// taking 15 off its 50.
		Run(1.5f);
		Assert.Equal(35, enemy.health);
		Assert.False(p.gameObject.activeSelf);
		// A dead projectile is parked at z 30000 inside the container, and the next cast takes
		// that same instance back to the caster.
		Assert.Equal(30000, p.transform.position.z);
		spell.ExecuteSpell();
		Assert.Same(p, Assert.Single(Projectiles()));
		Assert.True(p.gameObject.activeSelf);
		Near(new Vector3(-3, 0, 0), p.transform.position);
	}

	[Fact]
	public void HeadOnTheHeavierElementSurvivesWithItsMassReducedOnlyPastTheThreshold()
	{
		SpellInstanceProjectileBasicDamage[] aki = new SpellInstanceProjectileBasicDamage[2], enemy = new SpellInstanceProjectileBasicDamage[2];
		Load(() =>
		{
			Referee();
			Container();
			for (int i = 0; i < 2; i++)
			{
				// Fire, weighted 1.2 against water, meets water head on: 100 * 1.2 - 40 beats the
				// threshold of 30, 70 * 1.2 - 60 does not. The second pair meets a second later, as
				// the manager takes one pair a step.
				ProjectileInteractiveController fire = Projectile("Element1", i == 0 ? 100 : 70);
				fire.VSElement2 = 1.2f;
				aki[i] = Caster("Aki" + i, new Vector3(-3 - 2 * i, i * 5, 0), 90, fire);
				enemy[i] = Caster("Enemy" + i, new Vector3(3 + 2 * i, i * 5, 0), 270, Projectile("Element2", i == 0 ? 40 : 60));
			}
		});
		for (int i = 0; i < 2; i++)
		{
			aki[i].ExecuteSpell();
			enemy[i].ExecuteSpell();
		}
		Run(3.5f);
		// Container children come in cast order: Aki0's fire, Enemy0's water, then the second
		// pair.
		ProjectileInteractiveController[] p = Projectiles().ToArray();
		Assert.True(p[0].gameObject.activeSelf);
		// The survivor keeps 100 × 1.2 − 40 = 80, divided back by its 1.2 weight: 66.67.
		Assert.Equal(80 / 1.2f, p[0].ProjectileMass, 3);
		Assert.Equal(0.7f, p[0].transform.localScale.x, 3);
		Assert.True(p[0].transform.position.x > 1);
		Assert.False(p[1].gameObject.activeSelf);
		Assert.False(p[2].gameObject.activeSelf);
		Assert.False(p[3].gameObject.activeSelf);
	}
}
