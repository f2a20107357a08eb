using UnityEngine;

// attachable to any object (parent: StoryMenuController)
[AddComponentMenu ("Menu/Story Menu Level")]
public class StoryMenuLevel : MonoBehaviour
{
	/// <summary>
	/// Data for one story level: its text, images, scene index and lock state.
	/// </summary>
	public string levelText;
	public Texture2D levelImage;
	public Texture2D thumbLevelImage;
	public int levelIndex;
	public bool locked = true;
}
