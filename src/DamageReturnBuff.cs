/*
 * Timed buff that enables damage return on the target's health controller with the given modifier
 * and plays the keyword's self effect. When it ends it calls actDamageReturn and stops the effect.
 */
using UnityEngine;

	public class DamageReturnBuff : TimedBuff {
		
		private GameObject ATarget;
		private string KeyWord;
		public float DamageReturnModifier {get;protected set;}
		
		public DamageReturnBuff(float damagereturnmodifier, float damagereturnmodifierduration, bool Stackable, GameObject target, string keyword) : base (damagereturnmodifierduration, Stackable, target) {
			DamageReturnModifier = damagereturnmodifier;
			ATarget = target;
			KeyWord = keyword;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().enableDamageReturn(DamageReturnModifier);
			ATarget.GetComponent<SelfEffectsManager>().PlayEffect(KeyWord);
		}
		
		public override void detach() {
			// Skipped if the target has been destroyed.
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().actDamageReturn(); ATarget.GetComponent<SelfEffectsManager>().StopEffect(KeyWord); }
		}
	}
