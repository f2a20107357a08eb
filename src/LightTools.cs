/*
 * When lightFade is set, fades the attached light from its starting intensity over about fadeTime
 * seconds in timeSteps steps. It then sets the intensity to 0 and destroys the object if
 * destroyOnFade is set.
 */
using UnityEngine;
using System.Collections;

public class LightTools : MonoBehaviour {
	
	public bool lightFade;
	public bool destroyOnFade;

	private Light attachedLight;
	public float fadeTime = 3;
	public float timeSteps = 0.1f;
	// Use this for initialization
	void Start () {
		attachedLight = GetComponent<Light>();
		if(lightFade){
			StartCoroutine(LightFader());
		}
	}
	
	IEnumerator LightFader(){
		bool isFading = true;
		float initialIntensity = attachedLight.intensity;
		while(isFading){
			// Each step removes initialIntensity·timeSteps/fadeTime; 3 intensity, 3 s and 0.1 s
			// steps remove 0.1 per step. The fade stops once intensity drops below 0.2, a little
			// before fadeTime.
			attachedLight.intensity -= (initialIntensity/fadeTime * timeSteps);
			yield return new WaitForSeconds (timeSteps);
			if(attachedLight.intensity < 0.2f){
				attachedLight.intensity = 0;
				
				isFading = false;
				if(destroyOnFade){
					Destroy (gameObject);
				}
				
			}
		}
	}
}
