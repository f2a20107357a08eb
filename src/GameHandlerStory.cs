/*
 * Runs a story battle that is either a single enemy already in the scene or a sequence of waves
 * taken from EnemyList. In wave mode each death moves enemyIndex on and starts PostDeath, which
 * destroys the dead enemy, optionally plays smoke, spawns the next one, and opens the AI and
 * vulnerability after delays. Once every wave is beaten, the battle is closed down and the game
 * controller is moved to its next state. A talking character is hidden when the first wave appears
 * and, on wave levels, brought back with smoke afterwards. The current scene index is stored as
 * the story progress.
 */
using UnityEngine;
using System.Collections;

public class GameHandlerStory : GameHandler {

    /// <summary>
    /// Per-wave arrays indexed by enemyIndex: EnemyList, spawnParticleChoice, SpawnParticleIndexer,
    /// and the location and rotation indexers when they have more than one entry.
    /// </summary>
    public GameObject[] EnemyList;
    private int enemyIndex = 0;
    /// <summary>
    /// Maps each wave to an entry of SpawnLocation; with one entry, SpawnLocation[0] is used for
    /// every wave.
    /// </summary>
    public int[] spawnLocationIndexer = new int[1];
    public Vector3[] SpawnLocation;
    public int[] spawnRotationIndexer = new int[1];
    public Vector3[] SpawnRotation;
    /// <summary>
    /// Per wave, whether smoke plays before that wave spawns.
    /// </summary>
    public bool[] spawnParticleChoice;
    public Vector3[] SpawnLocationParticles;
    public int[] SpawnParticleIndexer;
    public GameObject[] SpawnParticles;
    
    public float DeathDelay = 2.0f;
    public float SmokeSummonDelay = 0.7f;
    public float SummoningSicknessDelay = 2.0f;
    public float SpawnGodModeTimeOffset = 1.5f;

    public GameObject talkCharacter;
    public int talkCharacterPropIndex = 0;
    public int aIDifficultyLevel = 0;

    public bool playParticlesOnStart = true;
    private bool isWaveLevel;
    private bool firstLoad;

    public override void AdditionalStart() {
        GameLogicController glc = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>();
        // Read before SetFirstLoad(false) below, otherwise it would always come back false.
        firstLoad = glc.GetFirstLoad();
        isWaveLevel = glc.isWaveLevel;
        glc.SetFirstLoad(false);

        enemyIndex = 0;
        // Wave mode spawns enemy 0 after one second; with an empty list, the base start uses the
        // enemy already in the scene.
        if (EnemyList.Length > 0) {
            GameObject countdownGo = Instantiate(CountDownPrefab, transform.position, transform.rotation) as GameObject;
            countdownGo.transform.parent = transform;

            GetComponent<PlayerStatReportBattle>().CalledStart();
            StartCoroutine(PostDeath(null, 1f));

            gameActive = true;
        } else {
            base.AdditionalStart();
            this.waic = this.EnemyAvatar.GetComponent<WizardAIController>();
            if (waic != null) {
                waic.SetSpellCastIcon(spellcasticon, gameObject);
            }
        }

        // Saves this scene as the story progress on every start.
        PlayerPrefs.SetInt("StoryLevelIndex", Application.loadedLevel);
    }

    public override void ResolveEnemyDeath(GameObject deadavatar) {
        enemyIndex += 1;
        // With 3 waves, the third death raises enemyIndex to 3, which ends the battle instead of
        // spawning.
        if (enemyIndex >= EnemyList.Length) {
            roundTime = GetComponent<PlayerStatReportBattle>().ReportTime();
            if (waic != null) {
                waic.BattleEnd(false);
            }

            gameActive = false;
            DestroyAttachedProjectiles();

            DestroyAttachedGUI();

            // this is so I dont have to duplicate scripts for a no dialogue level
            if (isWaveLevel) {
                StartCoroutine(DialogueSubIn());
            }

            playerwhc.GoToIdle();

            GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs(PlayerAvatar);

            // Hands control to the controller's next state once the last wave is beaten.
            GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().MoveGameStateFoward();
        } else {
            playerwhc.GoToIdle();
            StartCoroutine(PostDeath(deadavatar, DeathDelay));
        }
    }

    /// <summary>
    /// Handles both the first spawn (deadavatar null, where it fetches the talking character) and
    /// later waves (where it disables the dead enemy's health first).
    /// </summary>
    IEnumerator PostDeath(GameObject deadavatar, float timedelay) {

        if (deadavatar != null) {
            deadavatar.GetComponent<WizardHealthController>().isDisabled = true;
        } else {
            // get talking character if available for later.
            talkCharacter = GameObject.FindGameObjectWithTag("TalkingDoll");
        }

        yield return new WaitForSeconds(timedelay);


        // spawn particles after delay in some cases.
        if (playParticlesOnStart && firstLoad ||
            this.spawnParticleChoice[enemyIndex]) {
            this.SpawnSmokeParticles();
            if (firstLoad) {
                firstLoad = false;
            }
            yield return new WaitForSeconds(SmokeSummonDelay);
        } 


        // Resolve the enemy death / reset the scene
        if (deadavatar != null) {
            Destroy(deadavatar.gameObject);
        } else {
            // On the first spawn the talking character is moved to z = 2000 rather than destroyed,
            // so DialogueSubIn can place it again later.
            talkCharacter.transform.position = new Vector3(0f, 0f, 2000f);
        }

        SpawnEnemy(enemyIndex);

        // Player input is re-enabled as soon as the enemy appears; the enemy's AI waits
        // SummoningSicknessDelay.
        playerwhc.isDisabled = false;
        pc.isDisabled = false;

        yield return new WaitForSeconds(SummoningSicknessDelay);

        // Registers this handler with the new enemy's health controller after the summoning delay.
        enemywhc.SetDamageReturnGameHandler(gameObject);

        if (waic != null) {
            waic.BattleStart();
        }

        yield return new WaitForSeconds(SpawnGodModeTimeOffset);
        enemywhc.GodMode = false;
    }

    /// <summary>
    /// The rotation indexer is only consulted when the location indexer has several entries; for
    /// example, locations {0, 2, 1} with a single rotation entry put wave 1 at SpawnLocation[2]
    /// with SpawnRotation[0].
    /// </summary>
    private void SpawnEnemy(int EnemyNo) {
        Vector3 spawnLocation;
        Vector3 spawnRotation;
        if (spawnLocationIndexer.Length > 1) {
            spawnLocation = SpawnLocation[spawnLocationIndexer[EnemyNo]];
            spawnRotation = SpawnRotation[spawnRotationIndexer.Length > 1 ? spawnRotationIndexer[EnemyNo] : 0];
        } else {
            spawnLocation = SpawnLocation[0];
            spawnRotation = SpawnRotation[0];
        }

        EnemyAvatar = Instantiate(EnemyList[EnemyNo], spawnLocation, Quaternion.Euler(spawnRotation)) as GameObject;
        enemywhc = EnemyAvatar.GetComponent<WizardHealthController>();
        waic = EnemyAvatar.GetComponent<WizardAIController>();
        if (waic != null) {
            waic.ApplyAIDifficulty(aIDifficultyLevel, SummoningSicknessDelay);
            waic.SetSpellCastIcon(spellcasticon, gameObject);
        }
        // Restarts battle stat tracking for each spawned wave.
        GetComponent<PlayerStatReportBattle>().CalledStart();

        enemywhc.GodMode = true;
        enemywhc.isPaused = false;
        enemywhc.isDisabled = false;

        EnemyAvatar.transform.LookAt(PlayerAvatar.transform.position);

        ShowEnemyHealth = true;
    }

    private void SpawnSmokeParticles() {
        SpawnSmokeParticles(enemyIndex);
    }

    private void SpawnSmokeParticles(int index) {
        Vector3 spawnpos;
        if (SpawnLocationParticles.Length > 1) {
            spawnpos = SpawnLocationParticles[index];
        } else {
            spawnpos = SpawnLocationParticles[0];
        }

        // An empty particle slot is allowed and simply plays nothing.
        if (SpawnParticles[SpawnParticleIndexer[index]] != null) {
            Instantiate(SpawnParticles[SpawnParticleIndexer[index]], spawnpos, transform.rotation);
        }
    }

    public override void MoveGameToSpellSelect() {
        base.MoveGameToSpellSelect();

        // An object tagged Runner is removed before leaving, if one exists.
        GameObject golem = GameObject.FindGameObjectWithTag("Runner");
        if (golem != null) {
            this.RemoveGolem(golem);
        }
        if (this.enemywhc != null) {
            this.enemywhc.ZeroValues(false);
        }
        if (this.waic != null) {
            waic.BattleEnd(false);
        }
        Destroy(gameObject);
    }

    public override void MoveToNextLevel() {
        int nextLevelOffset = 0;
        int currentLevel = Application.loadedLevel;

        if (canNextLevel) {
            nextLevelOffset += 1;
        }
        // Progress is capped at scene 24, so advancing from scene 24 still stores 24.
        PlayerPrefs.SetInt("StoryLevelIndex", Mathf.Min(currentLevel + nextLevelOffset, 24));

        base.MoveToNextLevel();
    }


    /// <summary>
    /// In wave mode the current wave's enemy is destroyed; otherwise the base reset applies.
    /// </summary>
    protected override void ResetEnemy() {
        if (EnemyList.Length > 0) {
            Destroy(EnemyAvatar.gameObject);
        } else {
            base.ResetEnemy();
        }
    }

    /// <summary>
    /// Switches the tracked health and the health display to another controller, such as that of a
    /// summoned golem.
    /// </summary>
    public void AssignGolemHealth(WizardHealthController whc) {
        this.enemywhc = whc;
        ShowEnemyHealth = true;
    }

    IEnumerator DialogueSubIn() {
        SpawnSmokeParticles(talkCharacterPropIndex);

        yield return new WaitForSeconds(SmokeSummonDelay);

        talkCharacter.GetComponent<TalkCharacterController>().PlayIdle();
        // The character reappears at the spawn location chosen by talkCharacterPropIndex after its
        // smoke delay.
        talkCharacter.transform.position = SpawnLocation[talkCharacterPropIndex];
    }

}
