/*
 * At load, shifts this object 0.8 units along its local x when the SmallAspectRatio preference is
 * positive.
 */
using UnityEngine;

public class AspectRatioMove : MonoBehaviour {
	
	string smallAspectRatioKey = "SmallAspectRatio";
	
	// Use this for initialization
	void Awake () {
		if(PlayerPrefs.GetInt(smallAspectRatioKey) > 0){
			transform.Translate(0.8f,0,0);
		}
	}
}
