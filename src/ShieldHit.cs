/*
 * Flashes a shield effect when it is hit. At Start it registers with the root's
 * WizardHealthController and drops the tint to minimumOpacity. TakeHit restores the material's
 * original alpha, and Update then fades it back over 1/durationScale seconds.
 */
using UnityEngine;

public class ShieldHit : MonoBehaviour 
{
    private Color tint;
    private float baseAlpha;
    public bool isHit;

    public float lerrrrp;
    public float durationScale = 1f;
    public float minimumOpacity = 0.01f;

	// Use this for initialization
	void Start()
    {
        transform.root.GetComponent<WizardHealthController>().RegisterShieldEffect(gameObject);
        lerrrrp = 0f;
        isHit = false;
        // The tint is cached before its alpha is lowered, so baseAlpha keeps the material's
        // original value.
        tint = renderer.material.GetColor("_TintColor");
        baseAlpha = tint.a;
        renderer.material.SetColor("_TintColor", new Color(tint.r, tint.g, tint.b, minimumOpacity));
	}
	
    public void TakeHit()
    {
        isHit = true;
        renderer.material.SetColor("_TintColor", new Color(tint.r, tint.g, tint.b, baseAlpha));
        lerrrrp = 0f;
    }
    
	// Update is called once per frame
	void Update () 
    {
        if (isHit)
        {
            renderer.material.SetColor("_TintColor", new Color(tint.r, tint.g, tint.b, Mathf.Lerp(baseAlpha, minimumOpacity, lerrrrp)));
            // With durationScale 2, lerrrrp passes 1 after about half a second, and the fade
            // stops.
            lerrrrp += Time.deltaTime * durationScale;
            if (lerrrrp > 1f)
            {
                isHit = false;
            }
        }
	}
}
