/// <summary>
/// GUIComparing font to compared.
/// </summary>
public class GUICompareFont
{	
	
	/// <summary>
	/// Compares the font.
	/// </summary>
	/// <returns>The font.</returns>
	/// <param name="height">Height of the GUIText.</param>
	public float CompareFont(float height)
	{
		return CompareFont(height, 1);
	}
	
	/// <summary>
	/// Compares the font.
	/// </summary>
	/// <returns>The font.</returns>
	/// <param name="height">Height of the GUIText.</param>
	/// <param name="lines">Number of lines of text within the height.</param>
	public float CompareFont(float height, float lines)
	{
		// Pixel height per line, e.g. 60 over 3 lines gives 20; zero lines gives infinity.
		return height / lines;
	}	
}
