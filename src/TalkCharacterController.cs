/*
 * Drives a child AnimationManager: it taunts on start and exposes stop, idle and defeat calls.
 */
using UnityEngine;

public class TalkCharacterController : MonoBehaviour {

	private AnimationManager am;

	void Start(){
		am = GetComponentInChildren<AnimationManager>();
		am.Taunt(1);
	}

	public void StopAnimation(){
		am.StopAllAnimations();
	}

	public void PlayIdle(){
		am.Idle();
	}

	public void PlayDefeat(){
		am.Defeat();
	}
}
