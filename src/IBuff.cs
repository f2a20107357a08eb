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
