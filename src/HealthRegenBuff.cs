/*
 * Timed buff that adds to the target's health rate and plays the keyword's self effect. When it
 * ends it subtracts the same amount and stops the effect, so stacked copies sum and unwind
 * exactly, and it is skipped for a destroyed target.
 */
using UnityEngine;

public class HealthRegenBuff : TimedBuff {
	
	private GameObject ATarget;
	private string KeyWord;
	public float HealthRegenModifier {get;protected set;}
	
	public HealthRegenBuff(float healthregenmodifier, float healthregenduration, bool Stackable, GameObject target, string keyword) : base (healthregenduration, Stackable, target) {
		HealthRegenModifier = healthregenmodifier;
		ATarget = target;
		KeyWord = keyword;
	}
	
	public override void attach() {
		ATarget.GetComponent<WizardHealthController>().HealthRate += HealthRegenModifier;
		ATarget.GetComponent<SelfEffectsManager>().PlayEffect(KeyWord);
	}
	
	public override void detach() {
		if(ATarget != null) { ATarget.GetComponent<WizardHealthController>().HealthRate -= HealthRegenModifier; ATarget.GetComponent<SelfEffectsManager>().StopEffect(KeyWord); }
	}
}
