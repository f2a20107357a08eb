/*
 * Plays one music clip per game phase on the attached audio source and controls its volume.
 * Looping phases swap the source clip, while victory and defeat play as one-shots over a stopped
 * source.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour {
	
	public AudioClip storyMusic;
	public AudioClip spellBookMusic;
	public AudioClip battleMusic;
	public AudioClip victoryMusic;
	public AudioClip defeatMusic;
	
	public float fadeRate = 0.5f;
	
	private float holdingVolume;
	private float lowVolumeModifier = 0.3f;
	
	// Use this for initialization
	void Start () {
		// The volume at start is the level RestoreVolume returns to.
		holdingVolume = audio.volume;
	}
	
	public void StoryMusic() {
		audio.Stop();
		audio.clip = storyMusic;
		audio.Play();
	}
	
	public void SpellBookMusic() {
		audio.Stop();
		audio.clip = spellBookMusic;
		audio.Play();
	}
	
	public void BattleMusic() {
		audio.Stop();
		audio.clip = battleMusic;
		audio.Play();
	}
	
	public void VictoryMusic() {
		audio.Stop();
		
		audio.PlayOneShot(victoryMusic);
	}
	
	public void DefeatMusic() {
		audio.Stop();
		
		audio.PlayOneShot(defeatMusic);
	}
	
	public void LowVolume() {
		// Multiplies rather than sets, so two calls leave 0.09 of the volume.
		audio.volume *= lowVolumeModifier;
	}
	
	public void RestoreVolume() {
		audio.volume = holdingVolume;
	}
	
	public void FadeAudioOut() {
    	StartCoroutine(FadeOut());
	}
	
	IEnumerator FadeOut () {
		while(audio.volume > 0.05f) {
			// Each frame moves the volume a deltaTime fraction toward zero, a gradual decay; below
			// 0.05 the loop ends and the volume snaps to silence.
			audio.volume = Mathf.Lerp(audio.volume, 0, Time.deltaTime);
			yield return 0;
		}
		audio.volume = 0;
	}
}
