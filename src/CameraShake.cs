using UnityEngine;
using System.Collections;

/// <summary>
/// Jitters the camera around a stored rest position in 0.1 s steps while a shake is active.
/// </summary>
public class CameraShake : MonoBehaviour {
	
	bool isShaking;
	float shakeIntensity;
	Vector3 defaultPosition;
	float dur;
	
	public bool debugMode;
	float debugShakeInt;
	
	// Use this for initialization
	void Start () {
		debugShakeInt = 1f;
		defaultPosition = transform.position;
		StartCoroutine(ShakeCycle());
	}
	
	IEnumerator ShakeCycle(){
		while(true){
			while(isShaking){
				// Random.value is 0..1, so offsets are only positive on each axis, up to
				// shakeIntensity.
				transform.position = new Vector3(
					defaultPosition.x + Random.value*shakeIntensity,
					defaultPosition.y + Random.value*shakeIntensity,
					defaultPosition.z + Random.value*shakeIntensity);
				yield return new WaitForSeconds(0.1f);
				
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void DoCameraShake(float duration, float intensity){
		// Overlapping calls add intensity but do not extend the duration of the shake already
		// running, nor take its jittered position as the rest position.
		shakeIntensity += intensity;
		if(!isShaking){
			defaultPosition = transform.position;
			dur = duration;
			isShaking = true;
			
			StartCoroutine(ShakeCam(duration));
		}
	}
	
	IEnumerator ShakeCam(float duration){
	
		yield return new WaitForSeconds(duration);
		
		isShaking = false;
		// Snaps back to the position captured by the DoCameraShake call that started the shake and
		// clears the accumulated intensity.
		transform.position = defaultPosition;
		shakeIntensity = 0;
	}
	
	void OnGUI(){
		if(debugMode){
			GUI.Box(new Rect(10,100,100,30),"" + debugShakeInt);
			
			if(GUI.Button (new Rect(10,10,100,30),"SHAKE IT BABY")){
				DoCameraShake(2f,debugShakeInt);
			}
			
			
			if(GUI.Button (new Rect(10,40,100,30),"+")){
				debugShakeInt += 0.1f;
			}
			
			if(GUI.Button (new Rect(10,70,100,30),"-")){
				debugShakeInt -= 0.1f;
			}
		}
	}
}
