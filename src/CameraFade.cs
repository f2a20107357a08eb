using UnityEngine;

/// <summary>
/// Draws a full-screen texture whose alpha is stepped each frame; alpha starts at 1, so the
/// scene begins covered and fades in.
/// </summary>
public class CameraFade : MonoBehaviour
{

	public float fadeSpeed = 0.3f;          
	public int drawDepth = -1000;          
	
	public Texture2D fadeOutTexture;		

	public GameObject loadScreenPrefab;
	public GameObject blackScreenPrefab;
	
	private float alpha = 1f;            
	private float fadeDir = -1; 
	private bool isFading;            
	
	private bool isOff;
	
	void Start(){
		alpha =1f;
		FadeIn(0.25f);
	}
	
	void OnGUI()
	{

		if(isFading)
		{
			// Advanced once a frame, on the repaint call (OnGUI can run several times a frame). At
			// fadeSpeed 0.3 a full fade takes about 3.3 s.
			if(Event.current.type == EventType.Repaint)
				alpha += fadeDir * fadeSpeed * Time.deltaTime;	
			
			alpha = Mathf.Clamp01(alpha);	
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = drawDepth;							
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

		}
		
		// After TurnOff, alpha is 0, so this draws the texture fully transparent.
		if(isOff)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = drawDepth;							
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);		
		
		}
	}
	
	
	public void fadeIn(){
		FadeIn(0.3f);
	}
	
	public void FadeIn(float fadevalue)
	{
		fadeSpeed = fadevalue;
		fadeDir = -1;    
		isFading = true;
	}
	
	public void fadeOut(){
		FadeOut(0.3f);
	}
	
	public void FadeOut(float fadevalue)
	{
		FadeOut(fadevalue, -1000);
	}
	
	
	/// <summary>
	/// Lower GUI.depth draws on top; -1000 puts the fade above ordinary GUI.
	/// </summary>
	public void FadeOut(float fadevalue, int depthvalue)
	{
		fadeSpeed = fadevalue;
		drawDepth = depthvalue; 
		
		
		fadeDir = 1;  	
		isFading = true;
	}
	
		
	public float GetAlpha()
	{
		return alpha;		
	}	
	
	/// <summary>
	/// Spawns the load and black screens at z 100 and 90 and stops fading.
	/// </summary>
	public void TurnOff(){
		
		Instantiate(loadScreenPrefab, new Vector3(0,0,100), transform.rotation);
		Instantiate(blackScreenPrefab, new Vector3(0,0,90), transform.rotation);
		
		isFading = false;
		isOff = true;
		alpha = 0f;
	}
}
