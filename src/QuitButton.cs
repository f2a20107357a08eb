/*
 * After the click animation, saves PlayerPrefs, fades picture and music, stops the music source
 * and quits.
 */
using UnityEngine;
using System.Collections;

// attachable to buttons objects under main menu (parent: MenuInterface)
[AddComponentMenu ("Menu/Quit Button")]
public class QuitButton : NavButton
{
	public GameObject boomBox;

	protected override void ExecuteBehaviour ()
	{
		PlayerPrefs.Save ();

		StartCoroutine (QuitGame ());
	}

	private IEnumerator QuitGame ()
	{

		Camera.main.GetComponent<CameraFade> ().FadeOut (1f);
		boomBox.GetComponent<AudioManagerMenu> ().FadeAudioOut ();

		
		// The 1.2 s wait outlasts the 1 s fade before sound is cut and the application quits.
		yield return new WaitForSeconds (1.2f);

		boomBox.audio.Stop ();
		Application.Quit ();
	}
}
