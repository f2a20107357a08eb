using UnityEngine;
using static Build;
using static Battle;

// Scene 23: the challenge. The spell book (the coach's spells locked by the best score), then
// enemies summoned one after another from ChallengeEnemies(), never one of the last five again,
// the kill count in a tab at the bottom right; a fizzle costs a token or 30 health; at the
// player's death the rating and the count, Retry and the main menu.
public static partial class Scenes
{
	static bool challenge = Register(23, 23, Challenge);

	static void Challenge(int n)
	{
		Camera();
		GameHandlerChallenge gh = Handler<GameHandlerChallenge>();
		gh.challengeTextBackdrop = Hud("challengeTextBackdrop", 256, 256);
		gh.EnemyList = ChallengeEnemies();
		gh.SpawnLocation = new[] { EnemySpot };
		gh.SpawnRotation = new[] { new Vector3(0, 270f, 0) };
		gh.SpawnLocationParticles = new[] { EnemySpot };
		gh.SpawnParticleIndexer = new int[gh.EnemyList.Length];
		gh.SpawnParticles = new[] { Prefab("SummonSmoke") };
		Add<ParticleSystem>(gh.SpawnParticles[0]);
		Look(gh.SpawnParticles[0], "SummonSmoke");
		Add<DestroyAfterTimeout>(gh.SpawnParticles[0]).timeout = 2f;
		gh.StartingDifficulty = 1;
		GameObject[] pages = Spells();
		GameLogicController glc = GameRef(2, gh.gameObject, SpellBook(pages[0], pages[1], CoachPage(5, 10)));
		PlayerStatReportUnlockChallenge report = Add<PlayerStatReportUnlockChallenge>(glc.gameObject);
		report.postStatUnlockPrefab = Prefab("postStatUnlockPrefab");
		Add<PostStatUnlockChallengeScript>(report.postStatUnlockPrefab).guiSkin = Skin("UnlockSkin");
		report.postStatChallengeHeaderPrefab = Prefab("postStatChallengeHeaderPrefab");
		Add<PostStatUnlockChallengeScript>(report.postStatChallengeHeaderPrefab).guiSkin = Skin("UnlockSkin");
		report.challengeSpellUnlockScore = new[] { 1, 5, 10 };
		report.milestoneText = new[] { "Apprentice", "Adept", "Master" };
		report.defaultText = "Novice";
		Referee();
		Player();
		ProjectileContainer();
	}

	// The challenge's enemies: prefabs with the base brain, each casting its own bolts.
	static GameObject[] ChallengeEnemies()
	{
		GameObject ward = ChallengeEnemy("WardAdept", 3, 25, 30);
		WizardAIDecisionMaker waidm = ward.GetComponent<WizardAIDecisionMaker>();
		waidm.DefensiveGrowth = 0.2f;
		waidm.DefensiveWeighting = 0.5f;
		ward.GetComponent<WizardAIController>().ProjectileWardValue = 25f;
		return new[] {
			ChallengeEnemy("FireAdept", 1, 60, 15), ChallengeEnemy("WaterAdept", 2, 40, 10), ChallengeEnemy("EarthAdept", 3, 90, 20),
			ChallengeEnemy("FrostAdept", 4, 30, 12), ChallengeEnemy("StormAdept", 1, 30, 8, 4, 30, 8), ward };
	}

	// An enemy prefab casting a bolt for each (element, mass, damage) triple; a harder challenge
	// gives it more health and a quicker mind.
	static GameObject ChallengeEnemy(string name, params int[] bolts)
	{
		GameObject e = Wizard(name, "Enemy", EnemySpot, 270f, typeof(WizardHealthController), false, true);
		WizardAIController ai = Add<WizardAIController>(e);
		Add<WizardAIDecisionMaker>(e);
		Add<PlayerStatEnemyInterpreter>(e);
		GameObject[] spells = new GameObject[bolts.Length / 3];
		for (int i = 0; i < spells.Length; i++)
		{
			string bolt = name + "Bolt" + (i == 0 ? "" : "" + i);
			GameObject projectile = Projectile(bolt + "Projectile", typeof(ProjectileInteractiveControllerBasicDamage), bolts[3 * i], bolts[3 * i + 1]);
			spells[i] = Instance(bolt, typeof(SpellInstanceProjectileBasicDamage), projectile, bolts[3 * i + 2]);
		}
		SingleCasts(ai, spells);
		ai.AIDifficultyHealthModifier = 20f;
		ai.castDelayModifierAdditive = -0.5f;
		return e;
	}
}
