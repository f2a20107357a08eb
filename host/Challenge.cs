using System.Linq;
using UnityEngine;
using static Build;
using static Battle;

// Scene 23: the challenge. The spell book (Ray and Seal locked by the best score), then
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
		GameLogicController glc = GameRef(2, gh.gameObject, SpellBook(Spells()));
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

	// The challenge's enemies, as prefabs: the brains no story level uses (more than five, as the
	// no-repeat pick needs).
	static GameObject[] ChallengeEnemies()
	{
		return Enemies.ChallengeBrains.Select(f => f.Prefab()).ToArray();
	}
}
