using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

// The effect scripts of a battle (host/Effects.cs), seen through `show` on story level 1.
public class EffectTests
{
	const string Profile = "FirstEverRun int 1\nPatternScaleValue float 0.5\nNodeScaleValues float 1\n" +
		"SelectionRadialSize float 0.38\nMenuIngameButtonSize float 0.15\nSNCompleted int 0\nSN01 int 0\n";
	const string Fireball = "drag Fireball/Node0 Fireball/Node1 Fireball/Node2 Fireball/Node3 Fireball/Node4";
	const string Cast = "state Fireball(Clone)/FireballInstance(Clone)/";
	const string Hit = "state ProjectileHitEffect(Clone)/";

	static float Light(string shown)
	{
		return float.Parse(Regex.Match(shown, Regex.Escape(Hit) + @"Flash light (\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void ACastPlaysItsEffectsItsHitEffectFadesAndGoesItsTokenCoolsDownAndAFizzlePlays()
	{
		Game game = new Game(Profile);
		game.Run("load 1", "wait 2.5", "click 512,700", "wait 0.1", "drag 401,563 84,172", "click 900,128", "wait 3", "key Alpha1");
		// The cast particles emit for 0.5 s, the smoke for 1 s from 0.1 s on; the good trace's effect
		// comes after 0.5 s; the fire token's gradient slides while it cools down.
		string cast = game.Run(Fireball, "wait 0.2", "show");
		Assert.Contains(Cast + "castEffect(Clone)/Particles emitting", cast);
		Assert.Contains(Cast + "smoke(Clone)/Particles emitting", cast);
		Assert.Matches(@"Player/Tokens/Token0/Main turned \S+ uv 0,-0\.0\d\n", cast);
		string after = game.Run("wait 0.6", "show");
		Assert.Contains(Cast + "castEffect(Clone)/Particles still", after);
		Assert.Contains(Cast + "smoke(Clone)/Particles emitting", after);
		Assert.Contains("particles awesomeEffectPrefab(Clone)/Particles playing", after);
		Assert.Contains(Cast + "smoke(Clone)/Particles still", game.Run("wait 0.5", "show"));

		// The fireball hits Tessel at 2.5 s: a flash that fades, sparks at 0.95 of their size that stop,
		// smoke from 0.2 s on, and after a second nothing.
		string hit = game.Run("wait 1.3", "show");
		Assert.Contains("object ProjectileHitEffect(Clone) ProjectileHitEffect at", hit);
		Assert.Contains(Hit + "Sparks emitting size 0.95\n", hit);
		Assert.Contains(Hit + "Smoke still", hit);
		string fading = game.Run("wait 0.3", "show");
		Assert.True(Light(fading) < Light(hit));
		Assert.Contains(Hit + "Sparks still size 0.95\n", fading);
		Assert.Contains(Hit + "Smoke emitting", fading);

		// At 3 s the token is ready again.
		string ready = game.Run("wait 0.3", "show");
		Assert.Matches(@"Player/Tokens/Token0/Main turned \S+ uv 0,-0.5 anim ready\n", ready);
		Assert.DoesNotContain(Hit + "Flash", ready);
		Assert.DoesNotContain("ProjectileHitEffect", game.Run("wait 0.5", "show"));

		// Half a trace fizzles.
		Assert.Contains("particles fizzleEffectPrefab(Clone)/Particles playing", game.Run("drag Fireball/Node0 Fireball/Node1", "wait 0.5", "show"));
		Assert.DoesNotContain("Exception", game.Printed);
	}
}
