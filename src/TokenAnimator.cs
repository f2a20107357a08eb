/*
 * Animates a cooldown token. ActivateCooldown plays the explode system and resets the progress
 * value lerper to 0. Update then raises lerper by rate each second while it scrolls the main
 * texture and brightens the glow particles. At 1 the token becomes ready, and every child
 * Animation crossfades to ready. TurnOn and TurnOff start or stop the effects and move the token
 * back to its start position or out to local z 4000.
 */
using UnityEngine;

//this handles the shader uv-translations on the gameobject material and the glow effect
public class TokenAnimator : MonoBehaviour 
{
    public int startElement;
    public Material[] gradientMaterials;
    public Material[] glowMaterials;
    public Color[] explodeColors;
    public GameObject explodeEffect;
    public GameObject overlayEffect;
    public GameObject mainEffect;
    public GameObject glowEffect;
    public GameObject dustEffect;
    public float rate = 0.5f;
    public float uvMin = -0.5f;
    private float lerper;
    private Vector3 startPosition;
    private Animation[] anim;
    private bool tokenReady;

    private ParticleSystem glow;
    private ParticleSystem dust;
    private ParticleSystem explode;
    
    void Awake()
    {
        // These are cached in Awake so that InitializeColor and TurnOff can use them before or
        // during Start.
        glow = glowEffect.GetComponent<ParticleSystem>();
        dust = dustEffect.GetComponent<ParticleSystem>();
        explode = explodeEffect.GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start () 
    {
        lerper = 0f;
        tokenReady = true;
        transform.LookAt(Camera.main.transform.position);
        // The start position is captured before TurnOff moves the token away, so that TurnOn can
        // restore it.
        startPosition = transform.localPosition;
        anim = GetComponentsInChildren<Animation>();
        // Each child Animation needs idle and ready clips, and ready on layer 1 overrides idle
        // once it is crossfaded in.
        for (int i = 0; i < anim.Length; i++)
        {
            anim[i]["idle"].layer = 0;
            anim[i]["ready"].layer = 1;

            anim[i].Play("idle");
        }
        TurnOff();
	}

    //Set the materials and colors
    public void InitializeColor(int type)
    {
        mainEffect.renderer.material = gradientMaterials[type];
        
        glowEffect.renderer.material = glowMaterials[type];
        
        explode.startColor = explodeColors[type];
    }

    // Update is called once per frame
    void Update()
    {
        //translate the uvs to achieve a viewing window effect, showing gradient for
        //amount of time until interactable
        if (tokenReady == false)
        {
            // The value is clamped at 1, so with rate 0.5 a cooldown started from 0 takes two
            // seconds.
            lerper = Mathf.Min(lerper + (rate * Time.deltaTime),1.0f);
            if (lerper >= 1.0f)
            {
                tokenReady = true;
                for (int a = 0; a < anim.Length; a++)
                {
                    anim[a].CrossFade("ready");
                }
            }
            // These lines still run on the completing frame, so the offset lands exactly on uvMin.
            // For example, uvMin -0.5 at lerper 0.6 gives an offset of -0.3.
            float uvx = lerper * uvMin;
            mainEffect.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, uvx));
            // The glow stays invisible for the first half of the cooldown, then its alpha climbs
            // from 0 to 0.5.
            float glowValue = lerper - 0.5f;
            if (glowValue < 0f)
            {
                glowValue = 0f;
            }
            glow.startColor = new Color(glow.startColor.r, glow.startColor.g, glow.startColor.b, glowValue);
        }
    }

    public void SetCooldownTime(float time)
    {
        // Converts a duration into a per-second rate: time 4 gives 0.25, so the cooldown lasts
        // four seconds.
        rate = 1f / time;
        // lerper 1 marks no cooldown in progress, and tokenReady is left unchanged.
        lerper = 1f;
    }

    //activate cooldown
    public void ActivateCooldown()
    {
        lerper = 0f;
        tokenReady = false;
        explode.Play();
    }

    //reset cooldown
    public void ResetCooldown()
    {
	    // Any value above 1 ends a running cooldown, because the next Update clamps it to 1 and
	    // marks the token ready.
	    lerper = 5f;	
    }

    public void TurnOn()
    {
        if (glow != null)
        {
            glow.Play();
        }
        if (dust != null)
        {
            dust.Play();
        }
        if (explode != null)
        {
            explode.Play();
        }
        transform.localPosition = startPosition;
    }

    public void TurnOff()
    {
        if (glow != null)
        {
            glow.Stop();
        }
        if (dust != null)
        {
            dust.Stop();
        }
        if (explode != null)
        {
            explode.Stop();
        }
        // Parks the token 4000 units out along local z, and TurnOn returns it to startPosition.
        transform.localPosition = new Vector3(0, 0f, 4000f);
    }
}
