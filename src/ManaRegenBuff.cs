/*
 * Timed buff that adds a fixed amount to the target's mana rate while active and subtracts the
 * same amount on expiry, so stacked copies sum and unwind exactly.
 */
using UnityEngine;

	public class ManaRegenBuff : TimedBuff {
		
		private GameObject ATarget;
		public float ManaRegenModifier {get;protected set;}
		
		public ManaRegenBuff(float manaregenmodifier, float manaregenduration, bool Stackable, GameObject target) : base (manaregenduration, Stackable, target) {
			ManaRegenModifier = manaregenmodifier;
			ATarget = target;
		}
		
		public override void attach() {
			ATarget.GetComponent<WizardHealthController>().manaRate += ManaRegenModifier;
		}
		
		public override void detach() {
			if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().manaRate -= ManaRegenModifier; }
		}
	}
