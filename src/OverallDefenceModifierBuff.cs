/*
 * Timed buff that raises the target's overall defence modifier and plays the keyword's self
 * effect; on expiry it subtracts the same amount and stops the effect.
 */
using UnityEngine;

	public class OverallDefenceModifierBuff : TimedBuff {
		
		private GameObject ATarget;
		private string KeyWord;
		public float OverallDefenceModifier {get;protected set;}
		
		public OverallDefenceModifierBuff(float overalldefencemodifier, float overalldefencemodifierduration, bool Stackable, GameObject target, string keyword) : base (overalldefencemodifierduration, Stackable, target) {
			OverallDefenceModifier = overalldefencemodifier;
			ATarget = target;
			KeyWord = keyword;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().overallDefenceModifier += OverallDefenceModifier;
			ATarget.GetComponent<SelfEffectsManager>().PlayEffect(KeyWord);
		}
		
		public override void detach() {
			// The null check skips cleanup for a target destroyed before the buff ran out.
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().overallDefenceModifier -= OverallDefenceModifier; ATarget.GetComponent<SelfEffectsManager>().StopEffect(KeyWord); }
		}
	}
