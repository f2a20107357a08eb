/*
 * Clears every buff on the player, plays the KeyWord self effect, resets mana and renews the spell
 * tokens.
 */
using UnityEngine;

public class TargetHandlerRemoveAllModifiers : TargetHandler
{
	public string KeyWord;

	public override void evaluatenode()
	{
		BuffManager Manager = GameReferee.GetManager<BuffManager>();
		Manager.RemoveAvatarBuffs(playerAvatar);
		playerAvatar.GetComponentInChildren<SelfEffectsManager>().PlayEffect(this.KeyWord);
		whc.ResetMana();

		// reset token count
		psth.RenewTokens();
	}
}
