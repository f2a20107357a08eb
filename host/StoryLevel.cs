using UnityEngine;
using static Build;
using static Battle;

// Scenes 1..22: a story level. The chapter's lines before the battle, the spell book, the battle
// against the level's enemy placed in the scene or its waves (host/LevelKinds.cs), the chapter's
// lines after it, then the victory screen.
public static partial class Scenes
{
	static bool storyLevels = Register(1, 22, StoryLevel);

	static void StoryLevel(int n)
	{
		Camera();
		GameObject handler = Host.demo ? Handler<GameHandlerDemo>().gameObject : StoryHandler();
		GameLogicController glc = GameRef(0, handler, SpellBook(Spells()));
		GameObject gameRef = glc.gameObject;
		StoryChapterReader reader = Add<StoryChapterReader>(gameRef);
		reader.XMLFileNamePre = string.Format("Chapter{0:00}pre", n);
		reader.XMLFileNamePost = string.Format("Chapter{0:00}post", n);
		reader.languagePrefix = "";
		reader.guiSkin = Skin("StorySkin");
		reader.buttonSound = Clip("buttonSound");
		reader.storyTextBackdrop = Hud("storyTextBackdrop", 1024, 400);
		reader.akiPortraitGT = Hud("akiPortraitGT", 128, 128);
		reader.enemyPortraitGT = Hud("enemyPortraitGT", 128, 128);
		reader.skipDialogueTexture = Tex("skipDialogueTexture");
		reader.akiDialogueColour = new Color(0.4f, 0.8f, 1f, 1f);
		reader.enemyDialogueColour = new Color(1f, 0.5f, 0.4f, 1f);
		PlayerStatReportUnlock unlock = Add<PlayerStatReportUnlock>(gameRef);
		unlock.postStatUnlockPrefab = Prefab("postStatUnlockPrefab");
		Add<PostStatUnlockScript>(unlock.postStatUnlockPrefab).guiSkin = Skin("UnlockSkin");
		StoryUnlock(unlock, glc.SpellBookHandlerPrefab, n);
		Referee();
		Player();
		ProjectileContainer();
		// The demo's handler fights one placed enemy: a level of waves gets the first level's.
		(Host.demo && Enemies.Story[n - 1] is Waves ? Enemies.Story[0] : Enemies.Story[n - 1]).Stage(glc, handler);
	}

	// The level's first clear opens the book entry whose story lock is the level's number: its icon
	// and name; a level that opens none has no icon, so no unlock is reported.
	static void StoryUnlock(PlayerStatReportUnlock unlock, GameObject book, int n)
	{
		foreach (GameObject page in book.GetComponent<BookManager>().PageList)
			foreach (GameObject entry in page.GetComponent<PageManager>().EntriesList)
			{
				EntryManager em = entry.GetComponent<EntryManager>();
				if (!em.challengeLocked && em.unlockedLevel == n)
				{
					unlock.storySpellUnlockIcon = em.AbilityIcon;
					unlock.storySpellUnlockName = em.AssociatedAbility.name;
				}
			}
	}

	// The story's handler; with --demo a GameHandlerDemo takes its place (one fight, then victory).
	static GameObject StoryHandler()
	{
		GameHandlerStory gh = Handler<GameHandlerStory>();
		gh.EnemyList = new GameObject[0];
		return gh.gameObject;
	}
}
