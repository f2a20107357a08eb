/*
 * On start, registers the first ParticleSystem found in this object or its children, with its cast
 * sound, under EffectKeyName in the root's SelfEffectsManager, then stops it until it is
 * requested.
 */
using UnityEngine;

public class RegisterEffectScript : MonoBehaviour {
	
	public string EffectKeyName;
	public AudioClip spellCastSound;
	
	// Use this for initialization
	void Start () {
		ParticleSystem temppsman = gameObject.GetComponentInChildren<ParticleSystem>();
		transform.root.GetComponent<SelfEffectsManager>().AddEffect(EffectKeyName,temppsman,spellCastSound);
		temppsman.Stop();
	}
}
