/*
 * Timed buff that raises the target's ability effect modifier by a set amount and plays the self
 * effect named by the keyword. When it ends it subtracts the same amount and stops that effect, so
 * stacked copies add up and unwind exactly.
 */
using UnityEngine;

	public class AbilityEffectModifierBuff : TimedBuff {
		
		private GameObject ATarget;
		private string KeyWord;
		public float AbilityEffectModifier {get;protected set;}
		
		public AbilityEffectModifierBuff(float abilityeffectmodifier, float abilityeffectduration, bool Stackable, GameObject target, string keyword) : base (abilityeffectduration, Stackable, target) {
			AbilityEffectModifier = abilityeffectmodifier;
			ATarget = target;
			KeyWord = keyword;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().abilityEffectModifier += AbilityEffectModifier;
			ATarget.GetComponent<SelfEffectsManager>().PlayEffect(KeyWord);
		}
		
		public override void detach() {
			// Skipped when the target object is already destroyed.
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().abilityEffectModifier -= AbilityEffectModifier; ATarget.GetComponent<SelfEffectsManager>().StopEffect(KeyWord); }
		}
	}
