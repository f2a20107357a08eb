/*
 * On an avatar hit, deals scaled damage, then adds an OverallDefenceModifierBuff with the scaled
 * SecondaryValue negated: 0.2 with modifier 1 passes -0.2.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageDefenceDown : ProjectileInteractiveController {
	
	public bool Stackable = false;
	public string KeyWord;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
		BuffManager buffman = GameReferee.GetManager<BuffManager>();
		buffman.AddBuff(new OverallDefenceModifierBuff(-SecondaryValue * SecondaryValueModifier,
			SecondaryDuration,Stackable,hit.gameObject, KeyWord));
	}
}
