/*
 * When triggered, fades out the main camera and the menu audio, then loads the scene at
 * instructionSceneIndex.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Menu/Tut Button")]
public class TutorialButton : NavButton
{
    public GameObject waypoint;
    public bool isBackButton;
    public GameObject boomBox;
    public int instructionSceneIndex;

    protected override void ExecuteBehaviour()
    {
        {
            StartCoroutine(LoadInstructionScene());
        }
    }

    IEnumerator LoadInstructionScene()
    {
        Camera.main.GetComponent<CameraFade>().FadeOut(1f);
        boomBox.GetComponent<AudioManagerMenu>().FadeAudioOut();
        // Waits 1.2 seconds, a little longer than the 1f passed to FadeOut, before loading the
        // scene.
        yield return new WaitForSeconds(1.2f);
        Application.LoadLevel(instructionSceneIndex);

    }
}
