/*
 * Flips the child TextMesh between Easy and Hard on click; any text other than Easy becomes Easy.
 */
using UnityEngine;

[AddComponentMenu ("Menu/Difficulty Button")]
public class ToggleDiffButton : MenuButton
{
	public override void OnClick ()
	{
		if (canClickMe)
		{
			string diff =  GetComponentInChildren<TextMesh> ().text;			

			if (diff == "Easy")
			{
				GetComponentInChildren<TextMesh> ().text = "Hard";

			} else
			{
				GetComponentInChildren<TextMesh> ().text = "Easy";

			}
		}
	}

	
}
