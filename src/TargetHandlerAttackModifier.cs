/*
 * When a cast succeeds, adds an OverallAttackModifierBuff to the player through the BuffManager,
 * built from the cast's ability value and abilityDuration.
 */
using UnityEngine;

public class TargetHandlerAttackModifier : TargetHandler
{
	public float abilityDuration = 5;
	
	public bool Stackable;
	public string KeyWord;
	
	public override void evaluatenode()
	{
		BuffManager Manager = GameReferee.GetManager<BuffManager>();
		Manager.AddBuff(new OverallAttackModifierBuff(this.abilityValueResult, this.abilityDuration, this.Stackable, this.playerAvatar, this.KeyWord));
	}
}
