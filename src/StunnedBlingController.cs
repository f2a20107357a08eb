/*
 * Shows a stun indicator. PlayStunAnim reveals the model and plays the intro, and Update replays
 * the wiggle whenever a clip ends. After StopStunAnim's outro finishes, the model is hidden and
 * playback stops.
 */
using UnityEngine;

public class StunnedBlingController : MonoBehaviour {

	private Animation anim;
	private bool isPlaying;
	private bool outro;

	private string[] animationStates = new string[]{"intro", "wiggle", "outro"};

	private Renderer childmodel;

	void Start () {
		anim = GetComponentInChildren<Animation>();
		transform.LookAt(Camera.main.transform.position);
		childmodel = GetComponentInChildren<Renderer>();
		childmodel.enabled = false;
	}

	void Update () {
		if(isPlaying && !anim.isPlaying){
			if(!outro){
				anim.Play(animationStates[1]);
			}else{
				childmodel.enabled = false;
				anim.Stop();
				isPlaying = false;
			}
		}
	}

	public void PlayStunAnim(){
        // Calls made while the indicator is already playing are ignored, so the intro cannot
        // restart mid-stun.
        if (!isPlaying)
        {
			childmodel.enabled = true;
            anim.Play(animationStates[0]);
            isPlaying = true;
			outro = false;
        }
	}
	
    public void StopStunAnim()
    {
        anim.Play(animationStates[2]);
		outro = true;
    }
}
