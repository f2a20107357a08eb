/*
 * Timed buff that sets the target's mana rate modifier to 0 while active and back to 1 when it
 * ends.
 */
using UnityEngine;

	public class StopRegenManaBuff : TimedBuff {
		
		private GameObject ATarget;
		public float StopRegenMana {get;protected set;}
		
		public StopRegenManaBuff(float dummyvalue, float stopduration, bool Stackable, GameObject target) : base (stopduration, Stackable, target) {
			ATarget = target;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().manaRateModifier = 0;
		}
		
		public override void detach() {
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().manaRateModifier = 1; }
		}
	}
