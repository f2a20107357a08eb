using UnityEngine;

// attachable to buttons objects under main menu
[AddComponentMenu ("Menu/Menu Button")]
public class MenuButton : MonoBehaviour
{
	public Camera mainCam;
	public bool canClickMe;
	public bool locked;

	public Material[] buttonMaterials;

	// Use this for initialization
	public virtual void Start ()
	{
		// Start overwrites any camera set in the Inspector with the main camera.
		mainCam = Camera.mainCamera;
		canClickMe = true;
	}
	
	// Update is called once per frame
	protected virtual void Update ()
	{

	}

	public virtual void OnClick ()
	{

	}

	public void PlayButtonSound ()
	{
		GameObject.FindGameObjectWithTag ("Music").GetComponent<AudioManagerMenu> ().PlayButtonClick ();
	}

	/// <summary>
	/// Base buttons never answer a back press; only subclasses that override this do.
	/// </summary>
	public virtual bool OnScreenCheck (Rect bounds)
	{
		return false;
	}

	public virtual void SetLock (bool sw)
	{
		// Material slot 0 is the locked look and slot 1 the unlocked look; the array needs at
		// least two entries.
		int matIndex = 1;
		if (sw)
			matIndex = 0;

		renderer.material = buttonMaterials [matIndex];
		locked = sw;
	}

	public void EnableButton (bool sw)
	{
		canClickMe = sw;
	}
}
