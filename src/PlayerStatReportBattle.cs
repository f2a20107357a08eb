/*
 * Collects per-ability battle statistics and, outside training, sends the enemy interpreter a
 * casting rate every few seconds. The expected order is RegisterAbility for each ability, BuildDB
 * to size the arrays, then CalledStart to start timing and unpause the enemy interpreter. During
 * play, SetCurrentAbilityID selects the ability that SetSpellStats and AddMiscast record against.
 * ReportStats spawns a heading and one column per ability as children; RemoveStats hides them and
 * ZeroStats clears the numbers.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStatReportBattle : MonoBehaviour {
	
	float startTime;
	/// <summary>
	/// Number of casts counted in the current sampling window.
	/// </summary>
	float sampleSize;
	float timePeriod;
	/// <summary>
	/// Starts as an offset and becomes an absolute time in CalledStart; sampleWindow is the number
	/// of seconds between samples.
	/// </summary>
	float sampleTime = 15;
	float sampleWindow = 4;
	float spellAccuracy;
	float spellCastTime;
	
	PlayerStatEnemyInterpreter psei;
	
	public bool isTraining;
	
	int currentAbilityID;
	
	Dictionary<string, int> abilityDict = new Dictionary<string, int>();
	List<Texture2D> abilityIcons = new List<Texture2D>();
	
	int[] castTotal;
	int[] miscastTotal;
	float[] accuracyAverage;
	float[] castTimeAverage;
	
	public GameObject postGameStatReportPrefab;
	public GameObject postGameStatHeadingPrefab;
	
	int spellListSize;
	
	public void StartTimer(){
		startTime = Time.time;
	}
	
	public void CalledStart () {
		StartTimer();
		// If no Enemy-tagged object exists, psei stays null and Update sends nothing.
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		if(enemy != null){
			psei = enemy.GetComponent<PlayerStatEnemyInterpreter>();
			psei.isPaused = false;
		}
		
		// For example, if startTime is 10, the first sample is due at 15 + 10 + 4 = 29 and then
		// every 4 s after that.
		sampleTime+=startTime+sampleWindow;
		sampleSize = 0;
	}
	
	void Update () {
		if(Time.time > sampleTime && !isTraining && psei != null){
			// Sends seconds per cast: 8 casts in 4 s give 0.5, and Max(1, …) turns zero casts into
			// 4 instead of a division by zero.
			psei.SetSpellStats(sampleWindow/Mathf.Max(1,sampleSize));
			sampleSize=0;
			// Advancing from the old deadline instead of from now keeps the windows on a fixed
			// grid when a frame is late.
			sampleTime+=sampleWindow;
		}
	}
	
	public void SetSpellStats(float accuracy, float casttime){
		castTotal[currentAbilityID]++;
		// Zero means no cast has been recorded yet, so the first value is stored directly; later
		// values are averaged with the previous one, so 80, then 60, then 100 gives 70 and then
		// 85.
		if(accuracyAverage[currentAbilityID] == 0){
			accuracyAverage[currentAbilityID] = accuracy;
			castTimeAverage[currentAbilityID] = casttime;
		}else{
			accuracyAverage[currentAbilityID] = (accuracyAverage[currentAbilityID]+accuracy)*0.5f;
			castTimeAverage[currentAbilityID] = (castTimeAverage[currentAbilityID]+casttime)*0.5f;
		}
		
		// Training forwards every cast immediately, while battle only counts casts for the rate
		// sample.
		if(isTraining){
			psei.SetSpellStats(accuracy,casttime);
		}else{
			sampleSize++;
		}
	}
	
	public void RegisterAbility(string abilityname, Texture2D abilityicon){
		if(!abilityDict.ContainsKey(abilityname)){
			// IDs follow registration order, so an ID also indexes abilityIcons and the stat
			// arrays.
			abilityDict.Add(abilityname, spellListSize);
			abilityIcons.Add(abilityicon);
			spellListSize++;
		}
	}
	
	public void SetCurrentAbilityID(string abilityname){
		// The Dictionary indexer throws for a name that was never registered.
		currentAbilityID = abilityDict[abilityname];
	}
	
	public void BuildDB(){
		// Must run after all registrations, since the arrays are sized by the icon count.
		castTotal = new int[abilityIcons.Count];
		miscastTotal = new int[abilityIcons.Count];
		accuracyAverage = new float[abilityIcons.Count];
		castTimeAverage = new float[abilityIcons.Count];
	}
	
	public void AddMiscast(){
		miscastTotal[currentAbilityID]++;
	}
	
	public float ReportTime(){
		return Time.time - startTime;
	}
	
	public void ReportStats(){
		GameObject heading = Instantiate(postGameStatHeadingPrefab,Vector3.zero,transform.rotation) as GameObject;
		// Parenting lets RemoveStats find the spawned displays through GetComponentsInChildren.
		heading.transform.parent = transform;
		
		for(int i = 0; i<abilityIcons.Count; i++){
			GameObject go = Instantiate(postGameStatReportPrefab,Vector3.zero,transform.rotation) as GameObject;
			// Offset i+1 places ability columns to the right of the heading column, since each
			// column's x is 0.2 × screen width × offset.
			go.GetComponent<PostStatViewerScript>().SetValues(abilityIcons[i],castTotal[i],miscastTotal[i],accuracyAverage[i],castTimeAverage[i],i+1);
			go.transform.parent = transform;
		}
		
	}
	
	public void RemoveStats(){
		PostStatViewerScript[] scripts = GetComponentsInChildren<PostStatViewerScript>();
		
		foreach(PostStatViewerScript script in scripts){
			script.HideStats();
		}
		
		GetComponentInChildren<PostStatHeadingScript>().HideHeadings();
	}
	
	public void ZeroStats(){
		// Clears the values but keeps the array sizes and ability IDs.
		for(int i = 0; i<castTotal.Length; i++){
			castTotal[i] = 0;
			miscastTotal[i] = 0;
			accuracyAverage[i] = 0;
			castTimeAverage[i] = 0;
		}
	}
}
