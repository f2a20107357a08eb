/*
 * Timed buff that stuns the target by adding a stun token, unless the target is in god mode.
 */
using UnityEngine;

	public class DisableBuff : TimedBuff {
		
		private GameObject ATarget;
		private bool Disabled;
		
		public DisableBuff(float dummyvalue, float disableduration, bool Stackable, GameObject target) : base (disableduration, Stackable, target) {
			ATarget = target;
		}
		
		public override void attach() {
			WizardHealthController WHC = ATarget.GetComponent<WizardHealthController>();
			// Disabled records whether a token was added, so detach removes only a token this buff
			// placed.
			if(!WHC.GodMode) { Disabled = true; WHC.AddStunToken(); } else { Disabled = false; }
		}
		
		public override void detach() {
			if(Disabled&&ATarget != null) { ATarget.GetComponent<WizardHealthController>().RemoveStunToken(); }
		}
	}
