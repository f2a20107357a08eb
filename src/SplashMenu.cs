/*
 * Shows each material in splashImages on screenObject in turn, then loads a scene. Each image
 * stays for waitDelay seconds or until a mouse click, and then the camera fades out. Once
 * CameraFade reports full alpha, Update advances to the next image and fades back in. After the
 * last image it loads instructionSceneIndex when the saved FirstEverRun value is 0, and
 * menuSceneIndex otherwise.
 */
using UnityEngine;
using System.Collections;

public class SplashMenu : MonoBehaviour 
{
    public GameObject screenObject;
    public Material[] splashImages;
    private int splashCounter;
    private bool firstRunEver;
    public int menuSceneIndex;
    public int instructionSceneIndex;
    private bool switchBG;
    public float waitDelay = 5f;
    private string firstEverRunKey = "FirstEverRun";
    private CameraFade cf;

    void Awake()
    {
        cf = Camera.mainCamera.GetComponent<CameraFade>();
        if (!PlayerPrefs.HasKey(firstEverRunKey))
        {
            PlayerPrefs.SetInt(firstEverRunKey, 0);
        }
        if (PlayerPrefs.GetInt(firstEverRunKey) == 0)
        {
            firstRunEver = true;
        }
    }

	// Use this for initialization
	void Start () 
    {
        splashCounter = 0;
        // splashImages needs at least one entry, because index 0 is read here.
        SwitchSplashImage();
	}

    void SwitchSplashImage()
    {
        screenObject.renderer.material = splashImages[splashCounter];
        switchBG = false;
        // The coroutine is started by name so that Update can stop it by name when the player
        // clicks.
        StartCoroutine("WaitTime");
    }
	
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(waitDelay);
        DoFade(1);
    }

    void DoFade(int s)
    {
        if (s == 0)
        {
            cf.fadeIn();
        }
        else
        {
            cf.fadeOut();
            switchBG = true;
        }
    }

	// Update is called once per frame
	void Update () 
    {
	    if ((!switchBG) && (Input.GetMouseButtonDown(0)))
        {
            StopCoroutine("WaitTime");
            // Any argument other than 0 fades out, so 10 takes the fade-out branch.
            DoFade(10);
        }
        // The comparison is exact, so the advance waits until the fade reports an alpha of exactly
        // 1.
        if (switchBG && cf.GetAlpha() == 1.0f)
        {
            splashCounter++;
            if (splashCounter < splashImages.Length)
            {
                SwitchSplashImage();
                DoFade(0);
            }
            else if (firstRunEver)
            {
                Application.LoadLevel(instructionSceneIndex);
            }
            else
            {
                Application.LoadLevel(menuSceneIndex);
            }
        }
	}

    public void GUIEnable()
    {
        DoFade(0);
    }
}
