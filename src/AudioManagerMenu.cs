using System.Collections;
using UnityEngine;

/// <summary>
/// Audio manager menu.
/// </summary>
public class AudioManagerMenu : MonoBehaviour 
{
	/// <value>The button click sound.</value>
	public AudioClip buttonClickSound;
	
	/// <value>The button slide sound.</value>
	public AudioClip buttonSlideSound;

	/// <summary>
	/// Plays the button click.
	/// </summary>
	public void PlayButtonClick()
	{
		/// <value>The button sound effect.</value>
		GameObject buttonClickSFX = new GameObject("ButtonClickSound");
		
		// Click and slide sounds always play together, each on its own temporary object.
		buttonClickSFX.AddComponent<AudioSource>();
		
		buttonClickSFX.audio.rolloffMode = AudioRolloffMode.Linear;
		buttonClickSFX.audio.loop = false;
		
		buttonClickSFX.audio.PlayOneShot(buttonClickSound);
		
		// Removed once the clip has had time to finish playing.
		Destroy(buttonClickSFX.gameObject, buttonClickSound.length);


		/// <value>The button slide sound effect.</value>
		GameObject buttonSlideSFX = new GameObject("ButtonSlideSound");
		
		buttonSlideSFX.AddComponent<AudioSource>();
		
		buttonSlideSFX.audio.rolloffMode = AudioRolloffMode.Linear;
		buttonSlideSFX.audio.loop = false;
		
		buttonSlideSFX.audio.PlayOneShot(buttonSlideSound);
		
		Destroy(buttonSlideSFX.gameObject, buttonSlideSound.length);

	}

	/// <summary>
	/// Fades the audio out.
	/// </summary>
	public void FadeAudioOut()
	{
		StartCoroutine(FadeOut());
	}
	
	/// <summary>
	/// Fades the audio out coroutine.
	/// </summary>
	private IEnumerator FadeOut()
	{
		// Lerp by deltaTime only shrinks the volume by a fraction each frame and never reaches
		// zero, hence the 0.05 cutoff; from 1.0 at 60 fps this takes about 3 seconds.
		while(audio.volume > 0.05f)
		{
			audio.volume = Mathf.Lerp(audio.volume, 0, Time.deltaTime);
			yield return 0;
		}
		
		audio.volume = 0;
	}
}
