/*
 * Dies as the base wizard does, then broadcasts TurnOff through its hierarchy.
 */
using UnityEngine;

public class WizardHealthControllerElemental : WizardHealthController {

  	public override void die ()
	{
		base.die();

		BroadcastMessage("TurnOff", SendMessageOptions.DontRequireReceiver);
	}
}
