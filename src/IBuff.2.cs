using UnityEngine;

/// <summary>
/// A timed effect on a Target: attach starts it, update runs while active, detach ends it once
/// Complete.
/// </summary>
public interface IBuff 
{
	void attach();
	
	void update();
	
	void detach();
	
	bool Complete { get; }
	
	bool Stackable { get; }
	
	GameObject Target { get; }
}
