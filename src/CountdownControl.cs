/*
 * Plays this object's audio battleStartOffset seconds after Awake. DoCountdown replays the child's
 * goTime animation from its start.
 */
using UnityEngine;
using System.Collections;

public class CountdownControl : MonoBehaviour {
	
	private Animation anim;
	public float battleStartOffset;
	
	void Awake(){
		StartCoroutine(PlayGameStartChime());
	}
	
	// Use this for initialization
	void Start () {
		anim = GetComponentInChildren<Animation>();
		// Stopped and rewound at start, so goTime holds until DoCountdown plays it.
		anim.Stop();
		anim.Rewind("goTime");
	}
	
	public void DoCountdown(){
		anim.Rewind("goTime");
		anim.Play("goTime");
	}
	
	IEnumerator PlayGameStartChime(){
		yield return new WaitForSeconds(battleStartOffset);
		audio.Play();
	}
}
