using UnityEngine;


/// <summary>
/// Adds a ManaRegenBuff built from the fixed manaValue and the cast value; unlike its siblings it
/// passes no keyword.
/// </summary>
public class TargetHandlerManaOverTime : TargetHandler
{
	public float manaValue = 5;	
	
	public bool Stackable;
	
	public override void evaluatenode()
	{
		BuffManager Manager = GameReferee.GetManager<BuffManager>();
		Manager.AddBuff(new ManaRegenBuff(this.manaValue, this.abilityValueResult, this.Stackable, this.playerAvatar));
	}
}
