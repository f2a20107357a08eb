/*
 * Base for buffs that expire after a duration in seconds; subclasses supply attach and detach.
 */
using UnityEngine;

	public abstract class TimedBuff : IBuff {
		public float Duration {get;protected set;}
		public bool Complete {get;protected set;}
		public bool Stackable {get;protected set;}
		public GameObject Target {get;protected set;}
		
		
		public TimedBuff(float duration, bool stackable, GameObject target) {
			Duration = duration;
			Stackable = stackable;
			Target = target;
		}
		
		public void update() {
			// Counts down by the physics step, matching BuffManager's FixedUpdate calls; 1 second
			// at a 0.02 step completes after 50 calls, and a zero duration completes on the first.
			Duration -= Time.fixedDeltaTime;
			if(Duration <= 0) {
				Complete = true;
			}
		}
		
		public abstract void attach();
		
		public abstract void detach();
	}
