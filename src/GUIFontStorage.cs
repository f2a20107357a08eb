using UnityEngine;

/// <summary>
/// GUI font storage.
/// </summary>
public class GUIFontStorage : MonoBehaviour
{
	/// <value>The font sizes.</value>
	public Font[] fontSizes;
	
	/// <value>The minimum size of the font.</value>
    public int minFontSize;
	
	/// <value>The max size of the font.</value>
    public int maxFontSize;
	
	/// <value>The increment value.</value>
    public int incrementValue;
	
	/// <value>The threshold bias.</value>
    public float thresholdBias;

	/// <value>The initial offset.</value>
    private int initialOffset;
	
	public GUIFontStorage()
	{
    }

	/// <summary>
	/// Awake this instance.
	/// </summary>
    private void Awake()
    {
        // Integer division gives the index offset of minFontSize; incrementValue must be nonzero.
        initialOffset = minFontSize / incrementValue;
    }

	/// <summary>
	/// Gets the font size.
	/// </summary>
	/// <returns>The font size.</returns>
	/// <param name="pixelsize">Pixelsize.</param>
    public Font GetFontSize(float pixelsize)
    {
        int desiredFloorValue = Mathf.FloorToInt(pixelsize + thresholdBias);

        if (desiredFloorValue < minFontSize)
        {
            return fontSizes[0];
        }
        else if (desiredFloorValue > maxFontSize)
        {
            return fontSizes[fontSizes.Length - 1];
        }

        // Assumes fontSizes ascends from minFontSize in steps of incrementValue; e.g. min 10, step
        // 2, size 15.6 with bias 0.5 gives 16/2 - 5 = index 3.
        int index = (desiredFloorValue / incrementValue) - initialOffset;

        return fontSizes[index];
    }
}
