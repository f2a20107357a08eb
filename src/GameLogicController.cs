/*
 * Drives a level through numbered game states: intro delay and story music, pre-battle story,
 * spell loadout and player controller spawn, the battle handler with battle music, post-battle
 * story, and victory. Start creates the background music under the camera and enters
 * StartingGameState. Later transitions come from MoveGameStateFoward, which steps from
 * currentGameState, or GoToGamestate, which jumps to any state. The firsttimeload flag, cleared by
 * the game handlers, decides whether re-entering the loadout state runs the loadout setup or only
 * restores the audio.
 */
using UnityEngine;
using System.Collections;

public class GameLogicController : MonoBehaviour {
    /**
     * Game state is divided into these parts:
     * 0. Play init music and animations, 
     * 1. Level pre battle 
     * 2. Spellbook and battle setup
     * 3. Battle
     * 4. Post story
     * 5. Victory
     */
    public int StartingGameState;
    public int currentGameState;
    public GameObject SpellBookHandlerPrefab;
    public GameObject GameHandlerPrefab;
    public GameObject PlayerControllerMousePrefab;
    public GameObject PlayerControllerTouchPrefab;
    public GameObject backgroundMusicPrefab;
    public bool isWaveLevel;

    private GameObject GHP;
    private GameObject playerControlGameObject;
    private GameObject playerGameObject;
    private GameObject bgmGameObject;
    private AudioManager audiomanagerscript;
    private bool storystart;
    /// <summary>
    /// True until a game handler clears it; it tells state 2 whether this is the level's first
    /// loadout or a return after a battle.
    /// </summary>
    private bool firsttimeload = true;
    public float postStoryDelayTime = 1.0f;

    private CameraFade cf;

    void Awake() {
        this.cf = Camera.main.GetComponent<CameraFade>();
        // The fade-in starts in Awake, before Start builds the music and enters the first state.
        this.cf.fadeIn();
    }

    void Start() {
        playerGameObject = GameObject.FindGameObjectWithTag("Player");

        // Instantiate background music.
        bgmGameObject = Instantiate(backgroundMusicPrefab, Camera.main.transform.position,
                                                                     transform.rotation) as GameObject;
        // Parented to the camera so the music object moves with it.
        bgmGameObject.transform.parent = Camera.main.transform;
        audiomanagerscript = bgmGameObject.GetComponent<AudioManager>();

        GameState(StartingGameState);
        currentGameState = StartingGameState;
    }

    private bool PlatformCheck() {
        // iPhone and Android get the touch controller; every other platform gets the mouse one.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android) {
            return false;
        }
        return true;
    }

    public bool GetFirstLoad() {
        return firsttimeload;
    }

    public void SetFirstLoad(bool desired) {
        firsttimeload = desired;
    }

    private void GameState(int gamestate) {
        // Set before the switch so that a MoveGameStateFoward call triggered from a state steps
        // from this state.
        currentGameState = gamestate;
        switch (gamestate) {
            case 0: // Initialisation Music and animations and delay
                // After a 2-second wait, state 0 moves on to state 1 by itself.
                StartCoroutine(PreStoryDelay());
                AudioPlayStoryMusic();
                storystart = true;
                break;
            case 1: // Play prestory
                GetComponent<StoryChapterReader>().StartPre();

                break;
            case 2: // Setup battle, especially spell loadouts
                GameObject SBH = Instantiate(SpellBookHandlerPrefab, new Vector3(0.0f, 0.0f, 0.0f),
                                Quaternion.Euler(0.0f, 0.0f, 0.0f)) as GameObject;

                // On the first loadout, story music plays here only if state 0 did not already
                // start it; on later visits the volume lowered in state 4 is restored first.
                if (firsttimeload) {
                    SBH.GetComponent<LoadoutManager>().CalledStart();
                    if (!storystart) {
                        AudioPlayStoryMusic();
                    }
                } else {
                    AudioRestoreVolume();
                    AudioPlayStoryMusic();
                }
                // Spawn appropriate controller. Touch or mouse based
                SpawnPlayerController(PlatformCheck());

                break;

            case 3: // Search for enemies, livingness checks while battle
                // Keeps the spawned handler so that state 5 can call its GameOverWin.
                GHP = Instantiate(GameHandlerPrefab, Vector3.zero,
                                        Quaternion.Euler(0.0f, 0.0f, 0.0f)) as GameObject;

                AudioPlayBattleMusic();

                break;
            case 4: // PostStory, battle has finished.

                // Needs a player controller spawned in state 2; the post story starts after
                // postStoryDelayTime while the music is turned down.
                playerControlGameObject.GetComponent<AbilityUIHandler>().CleanupAll();

                StartCoroutine(PostStoryDelay());

                AudioLowerVolume();
                break;
            case 5: // Victory!

                AudioRestoreVolume();

                playerGameObject.GetComponentInChildren<AnimationManager>().Victory();

                // Only applies GameOverWin when a battle handler was spawned in state 3.
                if (GHP != null) {
                    GHP.GetComponent<GameHandler>().GameOverWin();
                }
                break;
            case 6: // Taking a break from this wonderous land

                break;


            default:

                break;

        }
    }

    public void SpawnPlayerController(bool ispc) {
        if (ispc) {
            playerControlGameObject = Instantiate(PlayerControllerMousePrefab,
                new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(0.0f, 0.0f, 0.0f)) as GameObject;
        } else {
            playerControlGameObject = Instantiate(PlayerControllerTouchPrefab,
                new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(0.0f, 0.0f, 0.0f)) as GameObject;
        }
        // The new controller's shake pattern starts paused.
        playerControlGameObject.GetComponent<AbilityPatternShake>().SetPause(true);
    }

    public void MoveGameStateFoward() {
        // Always steps one past currentGameState; for example, from 3 it goes to 4.
        GameState(currentGameState + 1);
    }

    public void GoToGamestate(int gamestate) {
        
        GameState(gamestate);
    }

    IEnumerator PostStoryDelay() {
        yield return new WaitForSeconds(postStoryDelayTime);
        GetComponent<StoryChapterReader>().StartPost();
    }

    IEnumerator PreStoryDelay() {
        yield return new WaitForSeconds(2.0f);
        MoveGameStateFoward();
    }


    public void AudioPlayStoryMusic() {
        audiomanagerscript.StoryMusic();
    }

    public void AudioPlayBattleMusic() {
        audiomanagerscript.BattleMusic();
    }

    public void AudioLowerVolume() {
        audiomanagerscript.LowVolume();
    }

    public void AudioRestoreVolume() {
        audiomanagerscript.RestoreVolume();
    }

    public void AudioPlayDefeatMusic() {
        audiomanagerscript.DefeatMusic();
    }
    
}
