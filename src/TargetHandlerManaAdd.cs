/*
 * Adds the cast value to the player's mana through its health controller.
 */
using UnityEngine;

public class TargetHandlerManaAdd : TargetHandler
{
	public override void evaluatenode()
	{
		playerAvatar.GetComponent<WizardHealthController>().addMana(this.abilityValueResult);
	}
}
