/*
 * Adds an OverallDefenceModifierBuff with the ability value negated, so a better cast passes a
 * more negative value.
 */
using UnityEngine;

public class TargetHandlerDefenceModifier : TargetHandler
{
	public float abilityDuration = 5;
	
	public bool Stackable;
	public string KeyWord;
	
	public override void evaluatenode()
	{
		BuffManager Manager = GameReferee.GetManager<BuffManager>();
		Manager.AddBuff(new OverallDefenceModifierBuff(-this.abilityValueResult, this.abilityDuration, this.Stackable, this.playerAvatar, this.KeyWord));
	}
}
