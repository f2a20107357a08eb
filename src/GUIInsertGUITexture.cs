using UnityEngine;

/// <summary>
/// GUI insert GUI texture.
/// </summary>
public class GUIInsertGUITexture
{
	public GUIInsertGUITexture()
	{
		
	}

	/// <summary>
	/// Inserts the GUI texture.
	/// </summary>
	/// <returns>The created gameObject containing the GUI Texture.</returns>
	/// <param name="name">Name of the GUI object.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="pixinsert">Rectangle of the GUI texture to be developed.</param>
	/// <param name="texture">Texture to be inserted onto the rectangle.</param>
	public GameObject InsertGUITexture(string name, Transform parent, Rect pixinsert, Texture2D texture)
	{
		// Defaults to GUI level 0.
		return InsertGUITexture(name, parent, pixinsert, texture, 0);
	}
	
		/// <summary>
	/// Inserts the GUI texture.
	/// </summary>
	/// <returns>The created gameObject containing the GUI Texture.</returns>
	/// <param name="name">Name of the GUI object.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="pixinsert">Rectangle of the GUI texture to be developed.</param>
	/// <param name="texture">Texture to be inserted onto the rectangle.</param>
	public GameObject InsertGUITexture(string name, Transform parent, Rect pixinsert, Texture2D texture, float guilevel)
	{
		GameObject temp = new GameObject(name);
	
		temp.AddComponent("GUITexture");
		
		temp.transform.position = new Vector3(0,0,guilevel);
		// Zero x/y scale makes the on-screen size come only from the pixel inset; z sets draw
		// order, so guilevel controls layering.
		temp.transform.localScale = new Vector3(0,0,1);
	
		temp.guiTexture.pixelInset = pixinsert;
		
		// With no parent the object stays at the scene root.
		if(parent != null)		
		{
			temp.transform.parent = parent;
		}

		temp.guiTexture.texture = texture;

		return temp;
	}
}
