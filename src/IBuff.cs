/*
 * Contract that BuffManager uses to attach, tick, expire and detach buffs.
 */
using UnityEngine;

	public interface IBuff {
		void attach();
		
		void detach();
		
		void update();
		
		float Duration {get;}
		
		bool Complete {get;}
		
		bool Stackable {get;}
		
		GameObject Target {get;}
	}
