/*
 * On an avatar hit, deals scaled damage, then adds an OverallAttackModifierBuff to the target with
 * the scaled SecondaryValue unchanged in sign, SecondaryDuration, Stackable and KeyWord.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageAttackDown : ProjectileInteractiveController {
	
	public bool Stackable = false;
	public string KeyWord;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
		BuffManager buffman = GameReferee.GetManager<BuffManager>();
		buffman.AddBuff(new OverallAttackModifierBuff(SecondaryValue * SecondaryValueModifier,
			SecondaryDuration,Stackable,hit.gameObject,KeyWord));
	}
}
