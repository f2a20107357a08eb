/*
 * After a surviving clash, PostEvaluation restores the starting mass, speeds the projectile up by
 * SpeedPercentageAdditive and adds fixed deltas to its modifiers and duration. On an avatar hit it
 * does nothing in GodMode; otherwise it deals damage and, only when SecondaryDuration is positive,
 * adds a negative HealthRegenBuff scaled by the target's defence modifier.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageMerge : ProjectileInteractiveController {
	
	public float SpeedPercentageAdditive;
	public float DamageValueDeltaAdditive;
	public float SecondaryValueDeltaAdditive;
	public float SecondaryDurationDeltaAdditive;
	public bool stackable;
	public string KeyWord;
	
	public override void PostEvaluation()
	{
		ProjectileMass = startingMass;
		// A SpeedPercentageAdditive of 0.2 makes the projectile 20% faster.
		Speed = Speed * (1 + SpeedPercentageAdditive);
		// RefreshCharacteristics runs right after this hook and sets velocity again from |Speed|.
		rigidbody.velocity = transform.forward*Speed;
		DamageValueModifier += DamageValueDeltaAdditive;
		SecondaryValueModifier += SecondaryValueDeltaAdditive;
		SecondaryDuration += SecondaryDurationDeltaAdditive;
	}
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		if (!hisscript.GodMode)
		{
			hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
			if (SecondaryDuration > 0.0f)
			{
				BuffManager buffman = GameReferee.GetManager<BuffManager>();
				buffman.AddBuff(new HealthRegenBuff(-SecondaryValue * SecondaryValueModifier * hisscript.overallDefenceModifier,
					SecondaryDuration,stackable,hit.gameObject,KeyWord));
			}
		}
	}
}
