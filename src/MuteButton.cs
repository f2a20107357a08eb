/*
 * Toggles game sound between full volume and silence, saving the value under the gameVolume key
 * and applying it to AudioListener.volume. Start restores the saved value, defaulting to 1, and
 * every change shows muteEffect only at volume 0.
 */
using UnityEngine;

// attachable to buttons objects under submenus (parent: MenuInterface)
[AddComponentMenu ("Menu/Mute Button")]
public class MuteButton : MenuButton
{
	public GameObject muteEffect;
	private float baseVolume;

	public override void Start ()
	{
		base.Start ();


		if (!PlayerPrefs.HasKey ("gameVolume"))
			PlayerPrefs.SetFloat ("gameVolume", 1f);
		SetVolume (PlayerPrefs.GetFloat ("gameVolume"));
		CalcMute ();

		baseVolume = AudioListener.volume;

	}
	
	#region CORE LOOP
	
	public void ToggleMuteGame ()
	{
		print ("Toggling Mute");
		// Any nonzero saved value counts as sound on, so 0.5 is muted on the next toggle, and
		// unmuting always gives 1.
		if (PlayerPrefs.GetFloat ("gameVolume") == 0)
		{
			SetVolume (1f);
		} else
		{
			SetVolume (0f);
		}

	}

	private void SetVolume (float vol)
	{
		PlayerPrefs.SetFloat ("gameVolume", vol);
		AudioListener.volume = vol;
		CalcMute ();
	}

	private void CalcMute ()
	{
		if (PlayerPrefs.GetFloat ("gameVolume") == 0f)
		{
			muteEffect.active = true;
		} else
		{
			muteEffect.active = false;
		}

		
	}
	#endregion			


	public override void OnClick ()
	{

		if (canClickMe)
		{
			ToggleMuteGame ();
		}
	}

}
