/*
 * Timed buff that turns god mode on for the target and switches it off when the buff ends, unless
 * the target is already destroyed.
 */
using UnityEngine;

	public class GodModeOnBuff : TimedBuff {
		
		private GameObject ATarget;
		
		public GodModeOnBuff(float dummyvalue, float onduration, bool Stackable, GameObject target) : base (onduration, Stackable, target) {
			ATarget = target;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().GodMode = true;
		}
		
		public override void detach() {
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().GodMode = false; }
		}
	}
