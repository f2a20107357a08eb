/*
 * Tracks how many spell tokens of each of four elements are ready, runs a cooldown timer for each
 * registered ability, and drives four TokenAnimator displays. Abilities are first registered with
 * RegisterToken, and then BuildTokens computes each element's cooldown and links registrations to
 * animator slots. TokenCheck and SubtractToken spend a token and start a cooldown, and Update
 * counts the cooldowns down and returns the tokens. RenewTokens ends every pending cooldown at
 * once, and ResetTokenHandler empties everything so registration can start again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSpellTokenHandler : MonoBehaviour {
	
	/// <summary>
	/// These four lists run in parallel: index i in each one refers to the i-th distinct ability
	/// name registered.
	/// </summary>
	List<string> registeredNames = new List<string>();
	List<int> registeredElements = new List<int>();

	List<float> tokenTimers = new List<float>();
	List<bool> tokenTimeout = new List<bool>();

	public GameObject[] visualTokens = new GameObject[4];
	/// <summary>
	/// Maps a registration index to the animator slot showing it, filled by LinkTokensToAnimators.
	/// </summary>
	int[] visualTokenLinks = new int[4];
	TokenAnimator[] visualTokenScripts = new TokenAnimator[4];

	/// <summary>
	/// Indexed by zero-based element and counts the tokens ready to spend now.
	/// </summary>
	int[] tokensAvailable = new int[4];
	public float[] tokenCooldownSets = new float[4];
	float[] tokenCooldowns = new float[4];

	/// <summary>
	/// Extra cooldown seconds added for each token of an element beyond the first.
	/// </summary>
	public float tokenCooldownModifier = 1.5f;

	public void CalledStart(){
		
	}

	void Start () {
		// Caches the animator from each of the four visualTokens, so every slot must be assigned
		// before Start runs.
		for(int i = 0;i<visualTokenScripts.Length;i++){
			visualTokenScripts[i] = visualTokens[i].GetComponent<TokenAnimator>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		int i = 0;
		// Enumerates a snapshot, so writes to tokenTimers[i] inside the loop don't disturb the
		// enumeration.
		foreach(float tokentimer in tokenTimers.ToArray()){
			// A timer may end slightly below zero, and SubtractToken adds to it, so an overshoot
			// of -0.02 followed by a 5 s cooldown leaves 4.98.
			if(tokentimer > 0){
				tokenTimers[i] -= Time.deltaTime;
			}else if(tokenTimeout[i]){
				AddToken(i);
			}
			i++;
		}
	}
	
	public void RegisterToken(string abilityname, int abilityelement){
		// Duplicate names are ignored; elements arrive 1-based, so element 2 is stored as 1 and
		// increments tokensAvailable[1].
		if(!registeredNames.Contains(abilityname)){
			registeredNames.Add(abilityname);
			registeredElements.Add(abilityelement-1);
			tokenTimers.Add(0);
			tokenTimeout.Add(false);
			tokensAvailable[abilityelement-1]++;
		}
	}
	
	public void BuildTokens(){
		for(int i = 0; i<tokenCooldowns.Length;i++){
			// Uses the counts from registration, so it must run after all RegisterToken calls and
			// before spending; for example, base 3, two tokens and modifier 1.5 give 3 + 1 × 1.5 =
			// 4.5 s.
			tokenCooldowns[i] = tokenCooldownSets[i]+(tokensAvailable[i]-1)*tokenCooldownModifier;
		}
		LinkTokensToAnimators();
	}
	
	/// <summary>
	/// For each element in order, it takes each of that element's tokens, links the first unlinked
	/// registration of that element to the next animator slot, and colors the slot by element. For
	/// example, elements [1,0,1] with counts [1,2,0,0] link registration 1 to slot 0, registration
	/// 0 to slot 1 and registration 2 to slot 2.
	/// </summary>
	void LinkTokensToAnimators(){
		int tokenindex = 0;
		bool assigned = false;
		bool[] assignments = new bool[4];
		int abilityelement = 0;
		int colorindex = 0;
		int tempcounter = 0;
		foreach(int tokencount in tokensAvailable){
			for(int i = 0;i<tokencount;i++){
				tokenindex = 0;
				assigned = false;
				while(tokenindex < registeredElements.Count && !assigned){
					if(!assignments[tokenindex] && registeredElements[tokenindex] == abilityelement){
						assignments[tokenindex] = true;
						assigned = true;
					}else{
						tokenindex++;
					}
				}
				visualTokenLinks[tokenindex] = tempcounter;
				visualTokenScripts[tempcounter].InitializeColor(colorindex);
				visualTokenScripts[tempcounter].SetCooldownTime(tokenCooldowns[colorindex]);
				visualTokenScripts[tempcounter].TurnOn();
				tempcounter++;
			}
			// abilityelement and colorindex advance together, so a slot's color and cooldown both
			// come from its element.
			abilityelement++;
			colorindex++;
		}
	}
	
	public bool TokenCheck(int element){
		// element is 1-based here, like in RegisterToken.
		if(tokensAvailable[element-1] > 0)
			return true;
		return false;
	}
	
	/// <summary>
	/// Spends one token, then starts the cooldown on the first registration of that element that
	/// isn't already cooling down.
	/// </summary>
	public void SubtractToken(int element){
		element--;
		tokensAvailable[element]--;
		int i = 0;
		foreach(int abilityelement in registeredElements){
			if(abilityelement == element && !tokenTimeout[i]){
				visualTokenScripts[visualTokenLinks[i]].ActivateCooldown();
				tokenTimers[i] += tokenCooldowns[element];
				tokenTimeout[i] = true;
				break;
			}
			i++;
		}
	}
	
	/// <summary>
	/// tokennumber is a registration index; the token goes back to that registration's element
	/// count.
	/// </summary>
	void AddToken(int tokennumber){
		tokenTimeout[tokennumber] = false;
		tokensAvailable[registeredElements[tokennumber]]++;
	}
	
	/// <summary>
	/// Ends every pending cooldown now; zeroing the timer keeps Update from counting down time that
	/// is no longer needed.
	/// </summary>
	public void RenewTokens(){
		for(int i = 0; i<tokenTimeout.Count;i++){
			if(tokenTimeout[i]){
				AddToken(i);
				tokenTimers[i] = 0;
				visualTokenScripts[visualTokenLinks[i]].ResetCooldown();
			}
		}
	}
	
	/// <summary>
	/// Afterwards, RegisterToken and BuildTokens must be called again before tokens can be used.
	/// </summary>
	public void ResetTokenHandler(){
		for(int i = 0; i<visualTokenScripts.Length;i++){
			visualTokenScripts[i].ResetCooldown();
		}
		for(int i = 0; i<tokensAvailable.Length;i++){
			tokensAvailable[i] = 0;
		}
		ClearLists();
	}
	
	void ClearLists(){
		registeredNames.Clear();
		registeredElements.Clear();
		tokenTimeout.Clear();
		tokenTimers.Clear();
		foreach(GameObject gp in visualTokens){
			gp.GetComponent<TokenAnimator>().TurnOff();
		}
	}
}
