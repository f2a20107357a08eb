/*
 * Runs the training level: a base battle against a training dummy, with a right-anchored stats
 * backdrop whose screen rect is shared with the dummy's stats and health components. When the
 * dummy dies it records the round time, moves the game to its victory state and pauses those
 * components. The scene index is stored as training progress, and a custom return to the menu
 * pauses the stats before the menu scene is loaded.
 */
using UnityEngine;
using System.Collections;

public class GameHandlerTraining : GameHandler {
    // Score display
    public GUITexture trainingTextBackdrop;
    private Rect trainingBackdropRect;
    private PlayerStatEnemyInterpreterTraining pseit;
    private TrainingDummyHealth tdh;

    private string trainingTabSizeKey = "TrainingTabSize";

    public override void AdditionalStart() {

        // The first-load flag is cleared before the base start runs.
        GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().SetFirstLoad(false);
        base.AdditionalStart();

        GUITexture trainingBackdropGT = Instantiate(trainingTextBackdrop, 
            new Vector3(0.0f, 0.0f, -1.0f), transform.rotation) as GUITexture;

        trainingBackdropGT.transform.parent = transform;
        // Registered with the handler's HUD list together with the other attached GUI elements.
        hudElements.Add(trainingBackdropGT);
        GUIScalingScript guiss = new GUIScalingScript();
        float tabsize = PlayerPrefs.GetFloat(trainingTabSizeKey);
        // Height comes from the stored training tab size; x is set so the backdrop touches the
        // right edge of the screen.
        trainingBackdropRect = guiss.ScalingAspectRatioHeight(new Rect(0f, 0f, 0.2f, tabsize), trainingBackdropGT.pixelInset);
        trainingBackdropRect.x = Screen.width - trainingBackdropRect.width;
        trainingBackdropGT.pixelInset = trainingBackdropRect;

        // Either component may be missing from the enemy, so each one only gets the rect if
        // present.
        pseit = this.EnemyAvatar.GetComponent<PlayerStatEnemyInterpreterTraining>();
        if (pseit != null) {
            pseit.AssignDisplayRect(trainingBackdropRect);
        }
        tdh = this.EnemyAvatar.GetComponent<TrainingDummyHealth>();
        if (tdh != null) {
            tdh.AssignDisplayRect(trainingBackdropRect);
        }

        PlayerPrefs.SetInt("TrainingLevelIndex", Application.loadedLevel);
    }


    public override void ResolveEnemyDeath(GameObject deadavatar) {

        playerwhc.GoToIdle();

        roundTime = GetComponent<PlayerStatReportBattle>().ReportTime();

        // Game state 5 is the controller's victory state.
        GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().GoToGamestate(5);
        GameObject.FindGameObjectWithTag("PlayerController").GetComponent<AbilityUIHandler>().CleanupAll();

        // Pausing stops the dummy's stat and health displays from updating after the win.
        if (pseit != null) {
            pseit.isPaused = true;
        }
        if (tdh != null) {
            tdh.isPaused = true;
        }
        DestroyAttachedProjectiles();

        DestroyAttachedGUI();
    }

    public override void MoveGameToSpellSelect() {
        base.MoveGameToSpellSelect();
        if (enemywhc != null) {
            enemywhc.ZeroValues(false);
        }

        // Finds the object tagged Enemy and pauses its stat interpreter before this handler
        // destroys itself.
        GameObject.FindGameObjectWithTag("Enemy").GetComponent<PlayerStatEnemyInterpreter>().isPaused = true;

        Destroy(gameObject);
    }

    public override void MoveToNextLevel() {
        int nextLevelOffset = 0;

        if (canNextLevel) {
            nextLevelOffset += 1;
        }

        // Unlike story mode, the stored index is not capped.
        PlayerPrefs.SetInt("TrainingLevelIndex", Application.loadedLevel + nextLevelOffset);

        base.MoveToNextLevel();
    }

    protected override IEnumerator LoadMainMenuFade(float delay) {

        
        yield return new WaitForSeconds(delay);

        // Pauses the training stats and returns to the main menu.
        if (pseit != null) {
            pseit.isPaused = true;
        }
        // Turns off the camera fade and loads the menu scene after the delay.
        Camera.mainCamera.GetComponent<CameraFade>().TurnOff();
        Application.LoadLevel(menuSceneIndex);
    }
}
