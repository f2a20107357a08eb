/*
 * Stretches the GUITexture to cover the whole screen at start.
 */
using UnityEngine;

[AddComponentMenu("Menu/LoadScreen")]
public class BlackScreen : MonoBehaviour {
	void Start () {
		GetComponent<GUITexture>().pixelInset = new Rect(0f,0f,Screen.width,Screen.height);
	}
}
