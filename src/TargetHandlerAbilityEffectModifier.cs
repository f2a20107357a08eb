/*
 * When a cast succeeds, adds an AbilityEffectModifierBuff to the player through the BuffManager,
 * built from the cast's ability value and abilityDuration.
 */
using UnityEngine;


public class TargetHandlerAbilityEffectModifier : TargetHandler
{
	
	public float abilityDuration = 5;
	
	public bool Stackable;
	public string KeyWord;

	public override void evaluatenode()
	{
		BuffManager Manager = GameReferee.GetManager<BuffManager>();
		Manager.AddBuff(new AbilityEffectModifierBuff(this.abilityValueResult, this.abilityDuration, this.Stackable, this.playerAvatar, this.KeyWord));
	}
}
