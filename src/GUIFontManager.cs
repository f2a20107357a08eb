using UnityEngine;

/// <summary>
/// GUI font manager class.
/// </summary>
public class GUIFontManager : MonoBehaviour
{
	/// <value>The GUI font storage prefab.</value>
	public GameObject guiFontStoragePrefab;
	
	/// <value>The GUI font storage.</value>
    private GUIFontStorage guifs;

    private void Awake()
    {
        // Storage exists only after this Awake, so GetFontSize must not be called earlier;
        // parenting ties its lifetime to this manager.
        GameObject guifsObj = (GameObject)Instantiate(guiFontStoragePrefab, this.transform.position, this.transform.rotation);
        guifsObj.transform.parent = this.transform;

        guifs = guifsObj.GetComponent<GUIFontStorage>();
    }

	/// <summary>
	/// Gets the font size.
	/// </summary>
	/// <returns>The font size.</returns>
	/// <param name="pixelSize">Pixel size.</param>
    public Font GetFontSize(float pixelSize)
    {
        return guifs.GetFontSize(pixelSize);
    }
}
