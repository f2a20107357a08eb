using UnityEngine;

/// <summary>
/// GUI scaling script.
/// </summary>
public class GUIScalingScript
{
	
	/// <summary>
	/// Scales down the full rectangle according to the current screen size.
	/// </summary>
	/// <returns>Scaled down rectangle according to screen size.</returns>
	/// <param name="ScaledRect">Scaled to full scale.</param>
	public Rect ScaledRectAll(Rect ScaledRect)
	{
		// Input is in screen fractions: 0.5 width on a 1280-wide screen gives 640 pixels.
		ScaledRect.x *= Screen.width;
		ScaledRect.y *= Screen.height;
		
		ScaledRect.width *= Screen.width;
		ScaledRect.height *= Screen.height;
		
		return ScaledRect;
	}
	
	/// <summary>
	/// Scales down the partial full rectangle according to the current screen size.
	/// </summary>
	/// <returns>Scaled down rectangle according to screen size.</returns>
	/// <param name="ScaledRect">Scaled to full scale.</param>
	public Rect ScaledRectAllIgnorePosX(Rect ScaledRect)
	{
		// x passes through unscaled, so it can already be in pixels.
		ScaledRect.y *= Screen.height;
		
		ScaledRect.width *= Screen.width;
		ScaledRect.height *= Screen.height;
		
		return ScaledRect;
	}
	
	/// <summary>
	/// Scales down the given rectangle according to height.
	/// </summary>
	/// <returns>Scaled down rectangle according to height.</returns>
	/// <param name="ScaledRect">Scaled rectangle so that it maintains the aspect ratio of the screen.</param>
	public Rect ScaledRectHeight(Rect ScaledRect)
	{
		ScaledRect.x *= Screen.width;
		ScaledRect.y *= Screen.height;
		
		// Width uses height too, so both sides share one factor: 0.1 by 0.1 on 1280x720 gives
		// 72x72.
		ScaledRect.width *= Screen.height;
		ScaledRect.height *= Screen.height;
		
		return ScaledRect;
	}
	
	public Rect ScalingAspectRatioHeight(Rect DesiredRect, Rect CurrentRect)
	{
		// Height comes from the screen fraction, width keeps CurrentRect's aspect: 0.2 of 720
		// gives 144, so a 200x100 rect becomes 288 wide.
		float originalheight = DesiredRect.height * Screen.height;
		
		float ratio = originalheight / CurrentRect.height;
		
		float width = ratio * CurrentRect.width;
		
		return new Rect(DesiredRect.x * Screen.width, DesiredRect.y * Screen.height, width, originalheight);
	}
	
	/// <summary>
	/// Scales down the given rectangle according to width.
	/// </summary>
	/// <returns>Scaled down rectangle according to width.</returns>
	/// <param name="ScaledRect">Scaled rectangle so that it maintains the aspect ratio of the screen.</param>
	public Rect ScaledRectWidth(Rect ScaledRect)
	{

		ScaledRect.x *= Screen.width;
		ScaledRect.y *= Screen.height;
		
		ScaledRect.width *= Screen.width;
		ScaledRect.height *= Screen.width;
		
		return ScaledRect;		
	}
	
	
	public Rect ScaleUsingPixel(Rect ScaledRect)
	{
		
		// Values are pixels on an 800x480 reference layout; at 1600x960 everything doubles.
		ScaledRect.x *= (Screen.width / 800.0f);
		ScaledRect.y *= (Screen.height / 480.0f);
		
		ScaledRect.width *= (Screen.width / 800.0f);
		ScaledRect.height *= ((Screen.height) / 480.0f);
		
		return ScaledRect;
	}
}
