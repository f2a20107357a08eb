/*
 * Adds the cast value to the single-attack modifier, which projectile casts apply and then reset
 * to 1.
 */
using UnityEngine;

public class TargetHandlerAttackSingleModifier : TargetHandler
{
	public override void evaluatenode()
	{
		whc.singleOffensiveDamageModifier += this.abilityValueResult;
	}
}
