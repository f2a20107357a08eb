/*
 * Runs an endless challenge mode in which enemies are spawned one after another, and the score is
 * how many have been beaten before the player dies. AdditionalStart builds the score display, sets
 * the count to -1 and calls ResolveEnemyDeath(null), so the first spawn goes through the same
 * PostDeath coroutine as every later one. PostDeath picks a random enemy that is not among the
 * last five picks, plays smoke, spawns the enemy, bumps the score, and activates the enemy's AI
 * and vulnerability only after further delays. The shared gameActive flag is set by OneStart and
 * cleared by ResolvePlayerDeath; it stops pending spawns from waking an enemy once the run is
 * over. ResolvePlayerDeath then runs ChallengeEnd, which saves the best score and lays out the
 * end-of-run buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameHandlerChallenge : GameHandler {

    /// <summary>
    /// EnemyList, SpawnParticleIndexer and, when they have more than one entry, SpawnLocation,
    /// SpawnRotation and SpawnLocationParticles are all indexed by the same enemy number.
    /// </summary>
    public GameObject[] EnemyList;
    public Vector3[] SpawnLocation;
    public Vector3[] SpawnRotation;
    public Vector3[] SpawnLocationParticles;
    public int[] SpawnParticleIndexer;
    public GameObject[] SpawnParticles;
    public float DeathDelay = 2.0f;
    public float SmokeSummonDelay = 0.7f;
    public float SummoningSicknessDelay = 2.0f;
    public float SpawnGodModeTimeOffset = 1.5f;
    public int StartingDifficulty = 1;
    private int currentDifficulty;

    /// <summary>
    /// Starts at -1 so that the first spawn brings it to 0; after that it counts enemies beaten and
    /// is the score.
    /// </summary>
    private int enemyCount;
    private string challengeLevelKey = "ChallengeLevelScore";

    private ProjectileContainerHandler pch;

    private bool showScore;
    /// <summary>
    /// Ring buffer of the last five enemy numbers picked; a number in it cannot be picked again, so
    /// an enemy reappears only after five other spawns.
    /// </summary>
    private List<int> enemyBin = new List<int>() { 50, 50, 50, 50, 50 }; // 50 is more than the total number of enemies!
    /// <summary>
    /// Next slot of enemyBin to overwrite; it cycles 0 to 4.
    /// </summary>
    private int binIndexer = 0;

    // Score display
    public GUITexture challengeTextBackdrop;
    private GUITexture challengeBackdropGT;
    private Rect challengeBackdropRect;
    private Rect challengeTextRect;
    private GUIStyle guiStyleChallenge;
    private string challengeScoreString;
    
    private string challengeTabSizeKey = "ChallengeTabSize";
    private string smallAspectRatioKey = "SmallAspectRatio";
    private bool isSmallAspect = false;

    public override void AdditionalStart() {
        // Set up challenge score display
        challengeBackdropGT = Instantiate(challengeTextBackdrop, new Vector3(0.0f, 0.0f, -1.0f), transform.rotation) as GUITexture;
        challengeBackdropGT.transform.parent = transform;
        GUIScalingScript guiss = new GUIScalingScript();
        float tabsize = PlayerPrefs.GetFloat(challengeTabSizeKey);
        // The backdrop height comes from the stored tab-size preference, scaled by
        // GUIScalingScript, and the x is then set so the backdrop touches the right edge of the
        // screen.
        challengeBackdropRect = guiss.ScalingAspectRatioHeight(new Rect(0f, 0f, 0.2f, tabsize), challengeBackdropGT.pixelInset);
        challengeBackdropRect.x = Screen.width - challengeBackdropRect.width;
        challengeBackdropGT.pixelInset = challengeBackdropRect;
        // The text box is half the backdrop's width and height and is centred on it; for a
        // 600-pixel-high screen and a 100-pixel backdrop the text is 50 high with y = 600 - 50 -
        // 25 = 525, so its centre sits 50 pixels above the bottom edge.
        challengeTextRect = new Rect(0.0f, 0.0f, challengeBackdropRect.width * 0.5f, challengeBackdropRect.height * 0.5f);
        challengeTextRect.x = (challengeBackdropRect.x + (challengeBackdropRect.width * 0.5f)) - (challengeTextRect.width * 0.5f);
        challengeTextRect.y = (Screen.height - challengeBackdropRect.height * 0.5f) - (challengeTextRect.height * 0.5f);
        this.guiStyleChallenge = this.guiSkin.box;
        // The font is chosen to fill 90% of the text box height.
        this.guiStyleChallenge.font = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GUIFontManager>().GetFontSize(challengeTextRect.height * 0.9f);
        this.UpdateDisplayScore(0);
        showScore = true;

        currentDifficulty = StartingDifficulty;
        // Set to -1 because the ResolveEnemyDeath call below raises it to 0 when it spawns the
        // opening enemy.
        enemyCount = -1;
        // Passing null spawns the first enemy without destroying anything; the coroutine waits
        // DeathDelay first.
        ResolveEnemyDeath(null);

        GameObject countdownGo = Instantiate(CountDownPrefab, transform.position, transform.rotation) as GameObject;
        countdownGo.transform.parent = transform;

        pch = GameObject.FindGameObjectWithTag("ProjectileContainer").GetComponent<ProjectileContainerHandler>();

        GetComponent<PlayerStatReportBattle>().CalledStart();
        
        GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().SetFirstLoad(false);
        
        StartCoroutine(OneStart());
        // This flag is set after the first PostDeath has started, but PostDeath reads it only
        // after its DeathDelay wait, so the first spawn still sees it.
        if (PlayerPrefs.GetInt(smallAspectRatioKey) > 0) {
            this.isSmallAspect = true;
        }
    }
    
    /// <summary>
    /// Turns on player input and sets gameActive only after the countdown delay; until then
    /// PostDeath leaves a spawned enemy disabled and in god mode.
    /// </summary>
    IEnumerator OneStart() {

        yield return new WaitForSeconds(StartDelayTime);
        playerwhc.isDisabled = false;
        pc.isDisabled = false;
        gameActive = true;
    }


    public override void ResolveEnemyDeath(GameObject deadavatar) {
        playerwhc.GoToIdle();
        StartCoroutine(PostDeath(deadavatar));
    }

    /// <summary>
    /// Timeline per spawn: DeathDelay, then smoke, then SmokeSummonDelay, then the swap and score
    /// update, then SummoningSicknessDelay before the AI starts, then SpawnGodModeTimeOffset before
    /// the enemy can be damaged.
    /// </summary>
    IEnumerator PostDeath(GameObject deadavatar) {
        yield return new WaitForSeconds(DeathDelay);

        // Find an enemy to spawn that isn't in the bin, 
        // particle effects are expected to have no variants.
        bool ready = false;
        int EnemyNo = 0;
        while (!ready) {
            // Unity's Random.value can return exactly 1, so the index is clamped; with 8 enemies,
            // 1.0 gives floor(8) = 8, which becomes 7.
            EnemyNo = Mathf.Min(Mathf.FloorToInt(Random.value * EnemyList.Length), EnemyList.Length - 1);
            if (!enemyBin.Contains(EnemyNo)) {
                // Records the pick over the oldest entry, so after picks 3, 1, 6, 0, 2 the next
                // pick overwrites the slot holding 3.
                enemyBin[binIndexer] = EnemyNo;
                binIndexer = (binIndexer + 1) % enemyBin.Count;
                ready = true;
            }
        }

        Vector3 spawnpos;
        // A single entry is shared by every enemy; otherwise there is one particle position per
        // enemy number.
        if (SpawnLocationParticles.Length > 1) {
            spawnpos = SpawnLocationParticles[EnemyNo];
        } else {
            spawnpos = SpawnLocationParticles[0];
        }
        if (isSmallAspect) {
            // On small aspect ratios the smoke is shifted one unit left along x.
            spawnpos.x--;
        }

        Instantiate(SpawnParticles[SpawnParticleIndexer[EnemyNo]], spawnpos, transform.rotation);

        yield return new WaitForSeconds(SmokeSummonDelay);

        // Resolve the enemy death / reset the scene
        if (deadavatar != null) {
            Destroy(deadavatar.gameObject);
        }

        SpawnEnemy(EnemyNo);
        // Incremented after the new enemy appears, so each completed PostDeath adds one to the
        // displayed score.
        enemyCount++;
        this.UpdateDisplayScore(enemyCount);

        // Projectiles left in the scene are cleared before the fresh enemy becomes active.
        pch.ClearProjectiles(false, false);

        yield return new WaitForSeconds(SummoningSicknessDelay);

        // Skipped if the player died during the waits, which leaves the new enemy disabled.
        if (gameActive) {
            enemywhc.isDisabled = false;
            enemywhc.isPaused = false;

            EnemyAvatar.GetComponent<WizardAIController>().BattleStart();
            EnemyAvatar.GetComponent<WizardAIController>().SetSpellCastIcon(spellcasticon, gameObject);
        }

        yield return new WaitForSeconds(SpawnGodModeTimeOffset);
        if (gameActive) {
            enemywhc.GodMode = false;
        }
    }

    /// <summary>
    /// Places the enemy, stores it as the current EnemyAvatar, enemy health controller and AI, and
    /// leaves it in god mode until PostDeath clears that.
    /// </summary>
    private void SpawnEnemy(int EnemyNo) {
        Vector3 location;
        Vector3 rotation;
        if (SpawnLocation.Length > 1) {
            location = SpawnLocation[EnemyNo];
            rotation = SpawnRotation[EnemyNo];
        } else {
            location = SpawnLocation[0];
            rotation = SpawnRotation[0];
        }

        GameObject newEnemy = Instantiate(EnemyList[EnemyNo], location, Quaternion.Euler(rotation)) as GameObject;
        EnemyAvatar = newEnemy;

        enemywhc = EnemyAvatar.GetComponent<WizardHealthController>();
        waic = newEnemy.GetComponent<WizardAIController>();
        enemywhc.GodMode = true;
        if (EnemyAvatar.GetComponent<WizardAIController>() != null) {
            // Difficulty is applied only when the spawned prefab has an AI controller; the
            // summoning delay is passed along with it.
            EnemyAvatar.GetComponent<WizardAIController>().ApplyAIDifficulty(currentDifficulty, SummoningSicknessDelay);
        }

        // Turns the enemy to face the player after the prefab's spawn rotation has been applied.
        EnemyAvatar.transform.LookAt(PlayerAvatar.transform.position);
        ShowEnemyHealth = true;
    }

    protected override void OnGUI() {
        base.OnGUI();
        // The retry button is only drawn once ChallengeEnd has turned on the menu buttons;
        // pressing it reloads the current scene.
        if (showMenuButtons && WeWin && GUI.Button(retryButtonRect, RetryTexture)) {
            Application.LoadLevel(Application.loadedLevel);
        }
        if (showScore) {
            GUI.Box(challengeTextRect, challengeScoreString, guiStyleChallenge);
        }
    }

    /// <summary>
    /// Hides the score before the base transition, then destroys the live enemy and this handler.
    /// </summary>
    public override void MoveGameToSpellSelect() {
        showScore = false;
        base.MoveGameToSpellSelect();
        Destroy(EnemyAvatar.gameObject);
        Destroy(gameObject);
    }

    protected override void LoadMainMenu() {
        showScore = false;
        base.LoadMainMenu();
    }

    protected override void ResetEnemy() {
        Destroy(EnemyAvatar.gameObject);
    }

    /// <summary>
    /// Ends the run: gameActive is cleared so pending PostDeath steps do not activate the enemy,
    /// the enemy is frozen in god mode, buffs are stripped from both avatars, and WeWin is set so
    /// that OnGUI can show the retry button.
    /// </summary>
    public override void ResolvePlayerDeath(GameObject gameref) {
        if (waic != null) {
            waic.BattleEnd(true);
        }

        gameActive = false;
        DestroyAttachedProjectiles(false);
        this.isPlayerDead = true;

        GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>().DisableWand();

        // Disable health controllers and stop all attached movement scripts
        enemywhc.isDisabled = true;
        enemywhc.GodMode = true;

        BuffManager bm = GameReferee.GetManager<BuffManager>();
        bm.RemoveAvatarBuffs(PlayerAvatar);
        bm.RemoveAvatarBuffs(EnemyAvatar);

        this.pauseTitleTexture = null;
        WeWin = true;
        StartCoroutine(ChallengeEnd());
    }

    /// <summary>
    /// Runs the end sequence: defeat music, a 3-second wait, a camera fade-out and removal of the
    /// score display, then button layout, score saving, stat and unlock reports, and the round-time
    /// text.
    /// </summary>
    IEnumerator ChallengeEnd() {
        GameObject.FindGameObjectWithTag("Music").GetComponent<AudioManager>().DefeatMusic();
        yield return new WaitForSeconds(3f);

        Camera.main.GetComponent<CameraFade>().FadeOut(0.6f, 5);
        showScore = false;
        Destroy(challengeBackdropGT.gameObject);

        yield return new WaitForSeconds(1.6666666f);
        // Shrinks the next-level button to 85% and anchors it near the bottom-right; on a 1000x600
        // screen a 200x100 rect becomes 170x85 at x = 980 - 170 = 810 and y = 570 - 85 = 485.
        nextLevelRect.height *= 0.85f;
        nextLevelRect.width *= 0.85f;
        nextLevelRect.y = Screen.height * 0.95f - nextLevelRect.height;
        nextLevelRect.x = Screen.width * 0.98f - nextLevelRect.width;
        retryButtonRect = nextLevelRect;
        // The retry button takes the same size and height, centred at 56% of the screen width: 560
        // - 85 = 475 in that example.
        retryButtonRect.x = Screen.width * 0.56f - retryButtonRect.width * 0.5f;

        UpdateScore();
        GetComponent<PlayerStatReportBattle>().ReportStats();

        PlayerStatReportUnlock psru = GameObject.FindGameObjectWithTag("GameRef").GetComponent<PlayerStatReportUnlock>();
        psru.AssignScore(enemyCount);
        psru.ReportUnlock(nextLevelRect);

        roundTime = GetComponent<PlayerStatReportBattle>().ReportTime();
        
        showMenuButtons = true;
        PauseMenuBackground.enabled = false;
        // Shows minutes and seconds with two digits each, so 125 seconds reads "02 : 05".
        this.roundTimeString = string.Format("Round Time:  {0:00} : {1:00}",
                    Mathf.Floor(roundTime / 60f), Mathf.Floor(roundTime % 60f));
    }

    private void UpdateScore() {
        // Only raises the stored best; a missing key reads as 0, so a score of 0 writes nothing.
        if (this.enemyCount > PlayerPrefs.GetInt(challengeLevelKey)) {
            PlayerPrefs.SetInt(challengeLevelKey, this.enemyCount);
        }
    }

    private void UpdateDisplayScore(int score) {
        // Clamps negatives, such as the starting count of -1, to 0.
        if (score < 1) {
            score = 0;
        }
        this.challengeScoreString = string.Format("{0}", score);
    }

}
