/*
 * Timed buff that adds a fixed amount to the target's AI think delay modifier on its health
 * controller while active, and subtracts the same amount when it ends, so stacked copies add up
 * and unwind exactly.
 */
using UnityEngine;

	public class AIThinkDelayModifierBuff : TimedBuff {
		
		private GameObject ATarget;
		public float AIThinkDelayModifier {get;protected set;}
		
		public AIThinkDelayModifierBuff(float aithinkdelaymodifier, float aithinkdelayduration, bool Stackable, GameObject target) : base (aithinkdelayduration, Stackable, target) {
			AIThinkDelayModifier = aithinkdelaymodifier;
			ATarget = target;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().AIThinkDelayModifier += AIThinkDelayModifier;
		}
		
		public override void detach() {
			// Skipped when the target is already destroyed, since Unity's destroyed objects
			// compare equal to null.
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().AIThinkDelayModifier -= AIThinkDelayModifier; }
		}
	}
