/*
 * Timed buff that raises the target's offensive damage modifier and plays the keyword's self
 * effect; on expiry it subtracts the same amount and stops the effect.
 */
using UnityEngine;

	public class OverallAttackModifierBuff : TimedBuff {
		
		private GameObject ATarget;
		private string KeyWord;
		public float OverallAttackModifier {get;protected set;}
		
		public OverallAttackModifierBuff(float overallattackmodifier, float overallattackmodifierduration, bool Stackable, GameObject target, string keyword) : base (overallattackmodifierduration, Stackable, target) {
			OverallAttackModifier = overallattackmodifier;
			ATarget = target;
			KeyWord = keyword;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().offensiveDamageModifier += OverallAttackModifier;
			ATarget.GetComponent<SelfEffectsManager>().PlayEffect(KeyWord);
		}
		
		public override void detach() {
			// The null check skips cleanup for a target destroyed before the buff ran out.
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().offensiveDamageModifier -= OverallAttackModifier; ATarget.GetComponent<SelfEffectsManager>().StopEffect(KeyWord); }
		}
	}
