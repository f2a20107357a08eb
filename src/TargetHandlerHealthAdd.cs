using UnityEngine;

/// <summary>
/// Heals the player by the cast value at once and plays the self effect named by KeyWord.
/// </summary>
public class TargetHandlerHealthAdd : TargetHandler
{
	public string KeyWord;
	
	public override void evaluatenode()
	{
		this.whc.addHealth(this.abilityValueResult);
		playerAvatar.GetComponentInChildren<SelfEffectsManager>().PlayEffect(this.KeyWord);
	}
}
