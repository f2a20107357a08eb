/*
 * On start, builds cast and smoke effects as children of the caster. Each cast plays both effects
 * and fires one pooled projectile that deals abilityResult times offensiveDamageModifier.
 */
using UnityEngine;

public class SpellInstanceProjectileDamageReturn : SpellInstance {
	public GameObject projectile;
	public Vector3 castEffectOffset;
    public Vector3 smokeEffectOffset;

    protected override void Start()
    {
        base.Start();
        // The smoke effect sits at a fixed local offset, and the cast particles sit at the
        // caster's origin.
        SetSpellEffects(Vector3.zero, new Vector3(-.34f, -2.0f, -.845f));
    }

	public override void ExecuteSpell(){
		base.ExecuteSpell();
        PlayCastParticleEffect();
        PlaySmokeEffect();
		GameObject newProj = SpawnProjectileFromTemplate(projectile, transform.position, transform.rotation);
		if(newProj!=null){
			ProjectileInteractiveController newProjScript = newProj.GetComponent<ProjectileInteractiveController>();
			newProjScript.DamageValue = (abilityResult * offensiveDamageModifier);
		}
	}
}
