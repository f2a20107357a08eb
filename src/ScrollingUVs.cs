/*
 * Scrolls one named texture on one of this renderer's materials by uvAnimationRate each second.
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour 
{
    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);
        // The offset keeps growing while the renderer is disabled, so the scroll continues from
        // its time-based position when the renderer is enabled again.
        if (renderer.enabled)
        {
            renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
