/*
 * An avatar hit deals scaled damage and interrupts the target. When this projectile dies in a
 * clash that is not same-direction, it also spawns a concussion effect and interrupts the
 * Enemy-tagged wizard.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageInterrupt : ProjectileInteractiveController {
	
	public bool Stackable = false;
	public GameObject concussionEffects;
	private Collider target;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
		hisscript.Interrupt();
	}
	
	public override void AntiMagicDeath()
	{
		// The flag comes from the last ResolveProjectileHit and stays false until a same-direction
		// clash, so an out-of-bounds death before any clash also takes this branch.
		if (!ComparedSpeedSameDirection)
		{
			Instantiate(concussionEffects,transform.position,transform.rotation*Quaternion.Euler(new Vector3(0,180.0f,0)));
			WizardHealthController wizardscript = GameObject.FindGameObjectWithTag("Enemy").GetComponent<WizardHealthController>();
			wizardscript.PlayHitAnimation();
			wizardscript.Interrupt();
		}
		base.AntiMagicDeath();
	}
}
