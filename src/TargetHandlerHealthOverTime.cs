/*
 * Adds a HealthRegenBuff built from the fixed healValue and the cast's ability value, with the
 * stack flag and keyword.
 */
using UnityEngine;

public class TargetHandlerHealthOverTime : TargetHandler
{
	public float healValue = 5;	
	
	public bool Stackable;
	public string KeyWord;
	
	public override void evaluatenode()
	{
		BuffManager Manager = GameReferee.GetManager<BuffManager>();
		Manager.AddBuff(new HealthRegenBuff(this.healValue, this.abilityValueResult, this.Stackable, this.playerAvatar, this.KeyWord));
	}
}
