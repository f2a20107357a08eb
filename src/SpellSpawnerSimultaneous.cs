/*
 * Fires two SpellInstance spawners on independent timers while active, each repeating at its own
 * period.
 */
using UnityEngine;

public class SpellSpawnerSimultaneous : MonoBehaviour {

	private bool isActive;
	public GameObject spawner1;
	private SpellInstance si1;
	public GameObject spawner2;
	private SpellInstance si2;
	public float spawnPeriod1;
	public float spawnPeriod2;
	public float initialDelay = 2f;
	private float spawnAccumulator1;
	private float spawnAccumulator2;
	
	// Use this for initialization
	void Start () {
		si1 = spawner1.GetComponent<SpellInstance>();
		si2 = spawner2.GetComponent<SpellInstance>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			spawnAccumulator1 -= Time.deltaTime;
			spawnAccumulator2 -= Time.deltaTime;
			// The two timers are checked separately, so both spawners can fire in the same frame;
			// time left below zero is dropped, so gaps run slightly over the period.
			if(spawnAccumulator1 < 0f){
				si1.ExecuteSpell();
				spawnAccumulator1 = spawnPeriod1;
			}
			if(spawnAccumulator2 < 0f){
				si2.ExecuteSpell();
				spawnAccumulator2 = spawnPeriod2;
			}
		}
	}
		
	public void SetActive(bool sw){
		isActive = sw;
		if(sw){
			// Both timers restart at initialDelay, so the first shots of the two spawners come
			// together.
			spawnAccumulator1 = spawnAccumulator2 = initialDelay;
		}
	}
}
