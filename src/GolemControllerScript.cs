/*
 * Drives an enemy golem on a timer: stateAcc counts down in Update, and each time it falls below
 * zero UpdateState runs one step, which adds that step's duration back. Normally it cycles through
 * wind-up, moving forward and a pause. A hurting hit reported through CalledTrigger switches to a
 * hit cycle that plays the hit animation, picks a new random element, morphs into it and returns
 * to moving. Health is tracked both locally and on the attached WizardHealthController. Touching
 * the player or dying pauses the cycle.
 */
using UnityEngine;
using System;

public class GolemControllerScript : MonoBehaviour
{
	/// <summary>
	/// Upper bound for healing from a matching-element hit, read from the controller's MaxHealth in
	/// Start.
	/// </summary>
	private float startingHealthPoints;
	private float healthPoints;
	
	// elemental damage
	private int[,] damageElements = new int[,]{{2, 3},{3, 4},{2, 4},{1, 1}};
	/// <summary>
	/// Amount gained or lost per projectile hit, applied both to healthPoints and to the health
	/// controller.
	/// </summary>
	private float fullDamageTaken = 1f;
	private float damageDealt = 500f;
	
	// state stuff
	private float stateAcc;
	/// <summary>
	/// Applied once in Awake: it multiplies the move animation speed and moveSpeed and divides
	/// wind-up and move time, e.g. 2 turns a 1 s moveTime into 0.5 s.
	/// </summary>
	public float speedModifier = 1f;
	public float moveSpeed;
	public float changeTimePre = 2f;
	public float changeTimePost = 2f;
	public float stationaryTimeMin = 2.5f;
	public float stationaryTimeMax = 5f;
	public float startDelay = 3f;

	/// <summary>
	/// True while the move cycle runs; InterruptState sets it false so UpdateState runs the hit
	/// cycle instead.
	/// </summary>
	private bool moveSwitch;
	private int moveFSMState;
	private float startingPosition;
	public float moveWindUp;
	public float moveTime;

	private int hitFSMState;
	private bool isInvulnerable;
	public float hitTime;

	public bool isPaused;
	/// <summary>
	/// Element indices 0 to 3, used as rows of damageElements.
	/// </summary>
	private int newState;
	private int currentState;

	private WizardHealthController whc;
	private GolemElementChanger gec;

	private Animation anim;
	
	/// <summary>
	/// Higher layers take precedence in Unity, so hit, morph and death (layers 2 to 4) override
	/// idle and movement when played together.
	/// </summary>
	private void Awake() {
		this.anim = GetComponentInChildren<Animation>();
		this.anim["idle"].layer = 0;
		this.anim["move"].layer = 1;
		this.anim["hit"].layer = 2;
		this.anim["morph_event"].layer = 3;
		this.anim["attack"].layer = 1;
		this.anim["death"].layer = 4;
		this.anim["move"].speed = this.speedModifier;
		this.moveWindUp /= this.speedModifier;
		this.moveTime /= this.speedModifier;
		this.moveSpeed *= this.speedModifier;
		this.anim.Stop();
		this.anim.Play ("idle");
	}
	
	// Use this for initialization
	private void Start() {
		// Only x is kept, because CalcPauseTime measures distance along x alone.
		this.startingPosition = this.transform.position.x;
		
		this.whc = this.GetComponent<WizardHealthController>();
		this.healthPoints = this.whc.StartHealth;
		this.startingHealthPoints = this.whc.MaxHealth;

		this.gec = this.GetComponentInChildren<GolemElementChanger>();
		
		// set initial state
		this.newState = Mathf.FloorToInt(UnityEngine.Random.value*4);
		// newState and currentState start equal, which forces the first PickElementState to draw a
		// different element.
		this.gec.SetInitialElement(this.newState);
		this.currentState = this.newState;
		
		this.moveSwitch = true;

		this.isPaused = false;

		// have to be set after everything's initialized
		this.stateAcc = this.startDelay;
	}
	
	// Update is called once per frame
	private void Update() {
		if (!this.isPaused)
		{
			// Overshoot below zero carries into the next step because steps add their time to
			// stateAcc rather than set it, e.g. -0.01 plus a 2 s timer leaves 1.99.
			this.stateAcc -= Time.deltaTime;
			
			if (this.stateAcc < 0){
				this.UpdateState();
			}
		}
	}
	
	/// <summary>
	/// Runs one step of the active cycle per call. InterruptState sets stateAcc to -1, so the hit
	/// animation step runs on the next frame and the hit wait lasts about hitTime minus 1 s, e.g. a
	/// hitTime of 1.5 gives roughly 0.5 s.
	/// </summary>
	private void UpdateState() {
		if (this.moveSwitch){
			switch (this.moveFSMState)
			{
			case 0: // go! + animate
				this.StartMove(this.moveWindUp);
				this.moveFSMState += 1;	
				break;
				
			case 1: // move
				this.ExecuteMove(this.moveTime);
				this.moveFSMState += 1;
				break;
				
			case 2: // idle: wait idleTime seconds
				this.StopMove(this.CalcPauseTime());
				this.moveFSMState = 0;
				break;
			}
		}
		
		// interrupted by hit
		else {
			switch (this.hitFSMState)
			{
			case 0:
				this.PlayHitAnimation(this.hitTime);
				this.hitFSMState ++;
				break;
			case 1:
				this.PickElementState(this.changeTimePre);
				this.hitFSMState ++;
				break;
			case 2:
				this.ChangeElementState(this.changeTimePost);
				this.hitFSMState ++;
				break;
			case 3:
				// After the pause, FinishChangeBehaviour restarts the move cycle at step 0.
				this.FinishChangeBehaviour(this.CalcPauseTime());
				this.hitFSMState = 0;
				break;
			}
		}
	}
	
	// DEAL DAMAGE TO PLAYER
	private void OnTriggerEnter(Collider hit)
	{
		// PlayerLoseBehaviour disables the golem's collider, so this contact can fire only once.
		if (hit.CompareTag("Player"))
		{
			this.isPaused = true;
			this.PlayerLoseBehaviour();
			hit.GetComponent<WizardHealthController>().takeProjectileDamage(this.damageDealt);
		}
	}
	
	// TAKE DAMAGE
	public void CalledTrigger(GameObject projectile, int comparedcen){
		
		// The projectile is ended on every call, whether the hit heals, hurts or does nothing.
		projectile.GetComponent<ProjectileInteractiveController>().HitAvatarDeath();

		// blick
		if(this.currentState == (comparedcen-1)){
			// Heals when comparedcen is one above the current 0-based element, e.g. element 0 is
			// healed by 1.
			this.whc.addHealth(this.fullDamageTaken);
			this.healthPoints = Mathf.Min(this.healthPoints + this.fullDamageTaken, this.startingHealthPoints);
		} 
		
		// hurt
		else {
			// Hurts when comparedcen matches either entry of the current row, e.g. element 0 is
			// hurt by 2 or 3; other values only end the projectile.
			for(int element = 0; element < 2; element++)
			{
				if(this.damageElements[this.currentState,element] == comparedcen){
					// Restarts the hit cycle from step 0 even if one is already running.
					this.InterruptState();
					this.PlaySpellCollisionSound();
					this.whc.addHealth(-this.fullDamageTaken);
					this.healthPoints -= this.fullDamageTaken;
					// Death is decided on the local healthPoints, not on the controller's health.
					if (this.healthPoints <= 0){
						this.DeathBehaviour();
					}
					// Stops after the first match; row 3 lists 1 twice, so without the break a
					// single hit would deal damage twice.
					break;
				}
				
			}
		}
	}

	/// <summary>
	/// Pause shrinks with distance along x from the start: 9 units or more gives stationaryTimeMin
	/// and 0 gives stationaryTimeMax, e.g. 4.5 units with defaults 5 and 2.5 gives 3.75 s.
	/// </summary>
	private float CalcPauseTime()
	{
		float distance = Mathf.Abs(this.startingPosition - this.transform.position.x)/9;
		return Mathf.Lerp(this.stationaryTimeMax, this.stationaryTimeMin, Mathf.Min(distance, 1));
	}
	
	private void StartMove(float timer){
		this.anim.CrossFade("move", 0.2f);
		this.stateAcc += timer;
	}

	/// <summary>
	/// Velocity is set once and stays until StopMove or a hit zeroes it.
	/// </summary>
	private void ExecuteMove(float timer){
		this.rigidbody.velocity = this.transform.forward * this.moveSpeed;
		this.stateAcc += timer;
	}

	private void StopMove(float timer){
		this.rigidbody.velocity = Vector3.zero;
		this.stateAcc += timer;
	}

	private void InterruptState()
	{
		// implics that we want to end all waiting times
		this.hitFSMState = 0;
		this.moveSwitch = false;
		this.stateAcc = -1;
		
	}

	private void PlayHitAnimation(float timer){
		this.rigidbody.velocity = Vector3.zero;
		this.anim.Stop("move");
		this.anim.CrossFade("hit", 0.2f);
		this.audio.PlayOneShot(this.takeHitSound);

		this.stateAcc += timer;
	}

	/// <summary>
	/// Redraws until the element differs, so every hit cycle changes the element.
	/// </summary>
	private void PickElementState(float timer){
		// select random base
		while (this.newState == this.currentState){
			this.newState = Mathf.FloorToInt(UnityEngine.Random.value*4);
		}
		this.stateAcc += timer;
	}

	private void ChangeElementState(float timer){
		this.gec.nextElement = this.newState;
		this.anim.Play ("morph_event");
		this.audio.PlayOneShot(this.changeElementSound);

		// currentState switches at this step, so the new heal and hurt rules apply from here on.
		this.currentState = this.newState;
		this.stateAcc += timer;
	}

	private void FinishChangeBehaviour(float timer){
		this.moveFSMState = 0;
		this.moveSwitch = true;
		
		this.stateAcc += timer;
	}

	private void PlayerLoseBehaviour()
	{
		this.collider.enabled = false;
		this.rigidbody.velocity = Vector3.zero;
		this.anim.Stop();
		// Attack (layer 1) and idle (layer 0) are on different layers, so both play and attack
		// takes precedence.
		this.anim.Play ("attack");
		this.anim.Play ("idle");
		this.audio.PlayOneShot(this.attackPlayerSound);
		
		this.isPaused = true;
	}

	private void DeathBehaviour()
	{
		this.collider.enabled = false;
		this.rigidbody.velocity = Vector3.zero;
		// StopAll stops every other clip so only death plays.
		this.anim.CrossFade("death", 0.1f, PlayMode.StopAll);
		this.audio.PlayOneShot(this.deathSound);
		
		this.isPaused = true;

 		GameObject.FindGameObjectWithTag("GameHandler").GetComponent<GameHandler>().ReportDeath(this.gameObject.tag, this.gameObject);
	}

	// Sounds
	public AudioClip takeHitSound;
	public AudioClip changeElementSound;
	public AudioClip attackPlayerSound;
	public AudioClip deathSound;
	public AudioClip spellCollisionSound;
	
	// Play Sound
	private void PlaySpellCollisionSound(){
		// play effect
		
		GameObject soundobject = new GameObject("SoundObj");
		// Plays on a temporary object that is destroyed once the clip has played, independent of
		// the golem's own AudioSource.
		soundobject.AddComponent<AudioSource>();
		soundobject.audio.clip=this.spellCollisionSound; 
		soundobject.audio.PlayOneShot(this.spellCollisionSound); 
		
		GameObject.Destroy(soundobject.gameObject, this.spellCollisionSound.length);
	}
}
