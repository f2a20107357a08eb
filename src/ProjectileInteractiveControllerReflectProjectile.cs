/*
 * When it dies against a projectile, scales that projectile's velocity and Speed by
 * SecondaryValue·SecondaryValueModifier, keeping a magnitude of at least 0.3. A negative factor
 * also turns the other projectile 180° and marks it rotated, so its ResetCharacteristics turns it
 * back.
 */
using UnityEngine;

public class ProjectileInteractiveControllerReflectProjectile : ProjectileInteractiveController {
	
	public override void AntiMagicDeath()
	{
		if (CollidedProjectile != null)
		{
			float speedchange = SecondaryValue * SecondaryValueModifier;
			// The sign test uses SecondaryValue alone, and Mathf.Sign(0) is 1. For example,
			// SecondaryValue -1 with modifier 0.5 gives -0.5, which flips the target and halves
			// its speed.
			if (Mathf.Sign(SecondaryValue) > 0.0f)
			{
				speedchange = Mathf.Max(speedchange,0.3f);
			}
			else {
				speedchange = Mathf.Min(speedchange,-0.3f);
			}
			if (speedchange < 0)
			{
				CollidedProjectile.transform.Rotate(Vector3.up*180.0f);
				CollidedProjectile.BroadcastMessage("DoABarrelRoll", SendMessageOptions.DontRequireReceiver);
				CollidedProjectile.GetComponent<ProjectileInteractiveController>().SetRotated(true);
			}

			CollidedProjectile.rigidbody.velocity *= speedchange;
			CollidedProjectile.GetComponent<ProjectileInteractiveController>().Speed *= speedchange;
			CollidedProjectile = null;
		}
		base.AntiMagicDeath();
	}
}
