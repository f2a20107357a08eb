/*
 * Runs a single demo battle against the enemy already in the scene and wins the game when that
 * enemy dies. Start, death and the return to spell select each hand off to the base handler and
 * then tidy up the enemy's AI and health state.
 */
using UnityEngine;

public class GameHandlerDemo : GameHandler {

    public override void AdditionalStart() {
        base.AdditionalStart();
        GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().SetFirstLoad(false);
        // The enemy's AI may be absent, so the spell-cast icon is only wired when an AI controller
        // exists.
        this.waic = this.EnemyAvatar.GetComponent<WizardAIController>();
        if (waic != null) {
            waic.SetSpellCastIcon(spellcasticon, gameObject);
        }
    }

    public override void ResolveEnemyDeath(GameObject deadavatar) {
        roundTime = GetComponent<PlayerStatReportBattle>().ReportTime();
        // Game state 5 is the controller's victory state.
        GameObject.FindGameObjectWithTag("GameRef").GetComponent<GameLogicController>().GoToGamestate(5);
        GameObject.FindGameObjectWithTag("PlayerController").GetComponent<AbilityUIHandler>().CleanupAll();

        if (waic != null) {
            waic.BattleEnd(false);
        }

        // Projectiles are destroyed before GameOverWin runs.
        DestroyAttachedProjectiles();
        GameOverWin();
    }

    public override void MoveGameToSpellSelect() {
        base.MoveGameToSpellSelect();
        // Resets the enemy's health values before this handler destroys itself.
        enemywhc.ZeroValues(false);

        if (waic != null) {
            waic.BattleEnd(false);
        }

        Destroy(gameObject);
    }
}
