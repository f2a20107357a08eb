/*
 * Timed buff that overwrites the target's damage vector with the negative absorb percentage (0.5
 * gives -0.5) and sets it to 1 when the buff ends, unless the target is destroyed.
 */
using UnityEngine;

	public class AbsorbDamageBuff : TimedBuff {
		
		private GameObject ATarget;
		public float AbsorbPercentage {get;protected set;}
		
		public AbsorbDamageBuff(float percentagevalue, float onduration, bool Stackable, GameObject target) : base (onduration, Stackable, target) {
			ATarget = target;
			AbsorbPercentage = percentagevalue;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().DamageVector = -1 * AbsorbPercentage;
		}
		
		public override void detach() {
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().DamageVector = 1; }
		}
	}
