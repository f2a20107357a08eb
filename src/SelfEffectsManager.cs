/*
 * Holds particle systems and optional sounds keyed by the same keyword, filled by AddEffect.
 * PlayEffect starts the particles and, when a clip exists, plays it once on a temporary object. An
 * unknown keyword throws KeyNotFoundException and a duplicate AddEffect throws ArgumentException.
 * StopAllEffects stops only the particles.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfEffectsManager : MonoBehaviour {
	
	private Dictionary<string,ParticleSystem> EffectDictParticle = new Dictionary<string,ParticleSystem>();
	private Dictionary<string,AudioClip> EffectDictSound = new Dictionary<string,AudioClip>();
	
	public void PlayEffect(string keyword)
	{
		EffectDictParticle[keyword].Play();
		AudioClip tempsound = EffectDictSound[keyword];
		if (tempsound != null)
		{
			GameObject tempsoundsource = new GameObject("SpellCastSound");
			tempsoundsource.AddComponent<AudioSource>();
			tempsoundsource.audio.rolloffMode = AudioRolloffMode.Linear;
			tempsoundsource.audio.PlayOneShot(tempsound);
			Destroy(tempsoundsource.gameObject,tempsound.length);
		}
	}
	
	public void StopEffect(string keyword)
	{
		EffectDictParticle[keyword].Stop();
	}
	
	public void AddEffect(string effectkeyname, ParticleSystem effectobject, AudioClip audiosound)
	{
		EffectDictParticle.Add(effectkeyname,effectobject);
		EffectDictSound.Add(effectkeyname,audiosound);
	}

	public void StopAllEffects()
	{
		foreach (ParticleSystem tempsys in EffectDictParticle.Values)
		{
			tempsys.Stop();
		}
	}
}
