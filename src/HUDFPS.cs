using UnityEngine;

public class HUDFPS : MonoBehaviour 
{
	
	
	
	// Attach this to a GUIText to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.
	
	public bool turnOn = false;
	
	public float updateInterval = 0.5f;
	
	private float accum = 0f;
	private int   frames = 0;
	private float timeleft;
	
	void Start()
	{
		if( !guiText )
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval; 	
		
		// The check above runs first, so objects without a GUIText stay active but disabled.
		gameObject.SetActive(turnOn);
	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		// timeScale/deltaTime is the instantaneous frame rate, scaled by timeScale; averaging
		// these per frame yields mean FPS over the interval.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if(timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			
			float fps = accum/frames;
			guiText.text = System.String.Format("{0:F2} FPS",fps);
			
			// Below 10 red, below 30 yellow, otherwise green.
			if(fps < 10){
				guiText.material.color = Color.red;
			}else 
			if(fps < 30){
				guiText.material.color = Color.yellow;
			}else{
				guiText.material.color = Color.green;
			}
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
