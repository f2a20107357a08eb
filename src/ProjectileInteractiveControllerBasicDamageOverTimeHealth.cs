/*
 * On an avatar hit outside GodMode, deals scaled damage and adds a negative HealthRegenBuff scaled
 * by the target's overallDefenceModifier and DamageVector, with KeyWord and Stackable.
 */
using UnityEngine;

public class ProjectileInteractiveControllerBasicDamageOverTimeHealth : ProjectileInteractiveController {
	
	public bool Stackable = false;
	public string KeyWord;
	
	public override void ResolveAvatarHit(Collider hit)
	{
		WizardHealthController hisscript = hit.GetComponent<WizardHealthController>();
		if (!hisscript.GodMode)
		{
			hisscript.takeProjectileDamage(DamageValue * DamageValueModifier);
			BuffManager buffman = GameReferee.GetManager<BuffManager>();
			buffman.AddBuff(new HealthRegenBuff(-SecondaryValue * SecondaryValueModifier * hisscript.overallDefenceModifier * hisscript.DamageVector,
				SecondaryDuration,Stackable,hit.gameObject,KeyWord));
		}
	}
}
