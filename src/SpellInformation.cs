/*
 * Holds one ability's display name, short description and draw pattern texture.
 */
using UnityEngine;

public class SpellInformation : MonoBehaviour {
	
	public string AbilityName;
	public string ShortText;
	public Texture2D DrawPattern;
	
}
