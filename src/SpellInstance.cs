/*
 * Base component for one cast spell. A caller hands over the game handler and the caster's health
 * controller through SetGameHandler, sets abilityResult and offensiveDamageModifier, checks
 * CheckCast and then calls ExecuteSpell, which subclasses override. Projectiles are pooled.
 * SpawnProjectileFromTemplate reuses the last parked projectile, or else instantiates one under
 * the tagged container and subscribes to its Died event. OnProjectileDied parks the projectile
 * back in the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellInstance : MonoBehaviour {

	public GameObject visualCastEffects;			//** Placed in Unity Editor **//

	public float abilityResult;						//* Result of spell after enhancers have been factored in
	public float offensiveDamageModifier;

	private GameObject gameHandler;
	private GameHandler gh;
	private GameObject projectileContainer;
	protected WizardHealthController whc;

	private GameObject visualShockWave;
    private GameObject visualCastParticles;
   	private GameObject visualSmokeEffect;

	/// <summary>
	/// Holds inactive projectiles waiting for reuse; they are taken from the end, so the last one
	/// parked is the first reused.
	/// </summary>
	private List<GameObject> projectileCache = new List<GameObject>();
    private bool firstLoad = true;

    protected virtual void Start()
    {
		projectileContainer = GameObject.FindGameObjectWithTag("ProjectileContainer");
    }

    public void SetSpellEffects(Vector3 castparticleoffset, Vector3 smokeoffset){
			// Only the first call builds the effects. Offsets are local to the caster and are
			// turned into world points, and each effect is parented to the caster so it follows
			// it.
			if(firstLoad){
				SpellEffects spelleffects = visualCastEffects.GetComponent<SpellEffects>();
				visualShockWave = null;
				if(spelleffects.castEffect!=null){
					visualCastParticles = Instantiate(spelleffects.castEffect, transform.TransformPoint(castparticleoffset), transform.rotation) as GameObject;
					visualCastParticles.transform.parent = transform;
				}
				if(spelleffects.smoke!=null){
					visualSmokeEffect = Instantiate(spelleffects.smoke, transform.TransformPoint(smokeoffset), transform.rotation) as GameObject;
					visualSmokeEffect.transform.parent = transform;
				}
                firstLoad = false;
			}
	}

	private static System.Action<GameObject> bs;

	public void SetGameHandler(GameObject gamehandler, WizardHealthController whcscript){
		gameHandler = gamehandler;
		gh = gameHandler.GetComponent<GameHandler>();
		whc = whcscript;
	}
	
	public void SetValuesProjectile(float offensivedamagemodifier)
	{
		offensiveDamageModifier = offensivedamagemodifier;
	}

	public void SetValuesProjectile(float abilityresult, float offensivedamagemodifier)
	{
		abilityResult = abilityresult;
		offensiveDamageModifier = offensivedamagemodifier;
	}

	/// <summary>
	/// Returns false until SetGameHandler has run; after that, the game handler must be active and
	/// the health controller's own check must pass.
	/// </summary>
	public bool CheckCast(){
		if(gameHandler!=null&&whc!=null){
			return gh.GetActive()&&whc.CastCheck();
		}
		return false;
	}

	protected GameObject SpawnProjectileFromTemplate(GameObject template, Vector3 position, Quaternion rotation)
	{
		GameObject newObject = null;
		
		// The template is only used when the pool is empty, so a pooled projectile is handed out
		// whatever template is passed.
		if (projectileCache.Count == 0)
		{
			// No items in the cache. Creating a new one.
			newObject = Instantiate(template, transform.position, transform.rotation) as GameObject;
			ProjectileInteractiveController controller = newObject.GetComponent<ProjectileInteractiveController>();
            newObject.transform.parent = projectileContainer.transform;

            // A caster turned past 180 degrees on Y casts the other way, so the projectile is
            // flipped and starts with direction -1; otherwise it starts with 1.
            if (transform.eulerAngles.y > 180)
            {
                newObject.BroadcastMessage("DoABarrelRoll", SendMessageOptions.DontRequireReceiver);
                controller.startingDirection = -1;
            }
            else
            {
                controller.startingDirection = 1;
            }
			controller.CalledStart();
			if (controller != null)
			{
				// Subscribe to the Died event so we know when to add the item to the cache.
				controller.Died += OnProjectileDied;
			}
		}
		else
		{
			// A cached item exists so we'll use it instead of spawning a new one.
			int projectileIndex = projectileCache.Count - 1;
			newObject = projectileCache[projectileIndex];
			projectileCache.RemoveAt(projectileIndex);
			
			newObject.GetComponent<ProjectileInteractiveController>().ResetCharacteristics();
		}
		
		if (newObject != null)
		{
			// The projectile is created at the caster's pose, then takes the given pose relative
			// to the container it is parented to.
			newObject.transform.localPosition = position;
			newObject.transform.localRotation = rotation;
			newObject.active = true;
		}
		
		return newObject;
	}

    protected void OnProjectileDied(GameObject sender, ProjectileInteractiveController controller)
	{
		// Dead projectiles are moved to a fixed far point and switched off before they join the
		// pool.
		sender.transform.position = new Vector3(0, 0, 30000);
		sender.active = false;
		projectileCache.Add(sender);
	}
	
	public void ClearCache()
	{
		// Only pooled projectiles are destroyed; ones still live are not in the list.
		projectileCache.ForEach( (GameObject projectile) => { Destroy(projectile); } );
		projectileCache.Clear();
	}
	
	void OnDestroy()
	{
		ClearCache();
	}

	public void PlayShockwaveEffect()
    {
		if(visualShockWave != null)
		visualShockWave.GetComponent<ParticleHandlerLegacy>().StartParticles();
    }

    public void PlayCastParticleEffect()
    {
        if (visualCastParticles != null)
            visualCastParticles.GetComponent<ParticleHandlerLegacy>().StartParticles();
    }

    public void PlaySmokeEffect()
    {
        if (visualSmokeEffect != null)
            visualSmokeEffect.GetComponent<ParticleHandlerLegacy>().StartParticles();
    }

	public virtual void ExecuteSpell(){

	}
}
