/*
 * Fades a material's _TintColor alpha while playing. StartFade resets the alpha to its starting
 * value and shows the renderer, and StopFade hides it.
 */
using UnityEngine;

public class FadeMaterial : MonoBehaviour {
	
	public float fadeSpeed = 0.1f;
	
	bool isPlaying;
	float startingAlpha;
	Color currentCol;
	
	// Use this for initialization
	void Start () {
		currentCol = renderer.material.GetColor("_TintColor");
		startingAlpha = currentCol.a;
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlaying){
			currentCol = renderer.material.GetColor("_TintColor");
			// Lowers alpha by fadeSpeed each frame, not each second; 0.1 takes alpha 1 to 0 in ten
			// frames, so the fade time depends on frame rate.
			renderer.material.SetColor("_TintColor", new Color(currentCol.r, currentCol.g, currentCol.b, currentCol.a - fadeSpeed));
		}
	}
	
	public void StartFade(){
		isPlaying = true;
		renderer.material.SetColor("_TintColor", new Color(currentCol.r, currentCol.g, currentCol.b, startingAlpha));
		renderer.enabled = true;
	}
	
	public void StopFade(){
		isPlaying = false;
		renderer.enabled = false;
	}
}
