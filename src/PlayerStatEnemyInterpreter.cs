using UnityEngine;

/// <summary>
/// Base receiver for spell stats; subclasses decide what to do with them.
/// </summary>
public class PlayerStatEnemyInterpreter : MonoBehaviour {
	
	protected float spellAccuracy;
	protected float averageAccuracy;
	protected float spellCastTime;
	protected float averageCastTime;
	public bool isPaused;
	
	public virtual void Start () {
		isPaused = true;
	}
	
	public void SetSpellStats(float accuracy, float casttime){
		spellAccuracy = accuracy;
		spellCastTime = casttime;
		// This is a running halving blend, not a true mean, so older casts carry less weight.
		averageAccuracy = (averageAccuracy+accuracy)*0.5f;
		averageCastTime = (averageCastTime+casttime)*0.5f;
	}
	
	/// <summary>
	/// Called with the seconds per cast from PlayerStatReportBattle; this base version ignores
	/// it.
	/// </summary>
	public virtual void SetSpellStats(float casttime){
		
	}
}
