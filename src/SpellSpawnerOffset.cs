/*
 * Fires two SpellInstance spawners in turn while active, pausing after each shot for that
 * spawner's own period before the other one fires.
 */
using UnityEngine;

public class SpellSpawnerOffset : MonoBehaviour {

	private bool isActive;
	public GameObject spawner1;
	private SpellInstance si1;
	public GameObject spawner2;
	private SpellInstance si2;
	public float postPeriod1;
	public float postPeriod2;
	public float initialDelay = 2f;
	private float spawnAccumulator;
	/// <summary>
	/// True means spawner1 fires next; UpdateTimer flips it after every shot.
	/// </summary>
	private bool flipflop;
	
	// Use this for initialization
	void Start () {
		si1 = spawner1.GetComponent<SpellInstance>();
		si2 = spawner2.GetComponent<SpellInstance>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			spawnAccumulator -= Time.deltaTime;
			if(spawnAccumulator < 0f){
				if(flipflop){
					si1.ExecuteSpell();
					// With initialDelay 2, postPeriod1 1 and postPeriod2 3, shots land near 2s
					// (spawner1), 3s (spawner2), then 6s (spawner1).
					UpdateTimer(postPeriod1);
				}else{
					si2.ExecuteSpell();
					UpdateTimer(postPeriod2);
				}
			}
		}
	}
	
	void UpdateTimer(float delay){
		spawnAccumulator = delay;
		flipflop = !flipflop;
	}
	
	public void SetActive(bool sw){
		isActive = sw;
		// Activating always restarts the order at spawner1 after initialDelay.
		if(sw){
			flipflop = true;
			spawnAccumulator = initialDelay;
		}
	}
}
