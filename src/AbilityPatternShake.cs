/*
 * Moves an assigned ability object around a home position according to the player's mana, with a
 * random rumble on top. UpdateMana turns mana into a major intensity and a minor intensity. The
 * major intensity widens the wander area and speeds movement, and the minor one sizes the jitter.
 * FixedUpdate steps the object toward random targets picked by FindTargetPosition. SetStartVector
 * and SetPlayerManaValues need to run before mana updates, and AssignAbility with a non-null
 * object unpauses movement.
 */
using UnityEngine;

public class AbilityPatternShake : MonoBehaviour {
	
	
	private bool isPaused = true;
	
	
	private Vector3 defaultPosition;
	
	private Vector3 currentPosition;
	private Vector3 targetPosition;
	private Vector3 movementDirection;
	
	
	private GameObject currentAbility;
	
	private bool isShakingMinor;
	private float intensityMinor;
	private float intensityMajor;
	public float intensityMin = 0.1f;
	public float intensityMax = 1.0f;
	public float intensityDegredationMinor = 0.15f;
	public float intensityDegredationMajor;
	
	public float moveVelocityMin = 0.2f;
	public float moveVelocityMax = 5.0f;
	public float moveXbounds = 2.0f;
	public float moveYbounds = 0.4f;             
	float moveDistance;
	
	public float rumbleIntensity = 0.3f;
	
	private float manaMin;
	private float manaThreshold;
	private float manaThresholdCeiling;
	
	
	
	
	
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		if(!isPaused) {
			
			// Speed never drops below moveVelocityMin, even at zero intensity, and the step is
			// capped at the remaining distance so the object never overshoots; intensity 0.5 gives
			// 2.5 units per second.
			float stepDistance = Mathf.Min(Mathf.Max(moveVelocityMin, moveVelocityMax * intensityMajor) * Time.fixedDeltaTime, moveDistance);
			
			currentPosition = currentPosition + movementDirection*stepDistance;
			currentAbility.transform.position = currentPosition;
			
			moveDistance -= stepDistance;
			if(moveDistance <= 0) {
				// Reaching the target picks a new one; because moveDistance starts at zero, the
				// first unpaused step also picks one.
				FindTargetPosition();
			}
			
			// The jitter goes on the transform only, not on currentPosition, so offsets don't
			// accumulate; intensityMinor is already scaled by rumbleIntensity, so with 0.3 the
			// offset is at most 0.09.
			if(intensityMinor > 0) {
				float angle = 6.28f * Random.value;
				currentAbility.transform.position = currentAbility.transform.position + new Vector3(Mathf.Cos(angle) * rumbleIntensity * intensityMinor, Mathf.Sin(angle) * rumbleIntensity * intensityMinor, 0);
			}
		}
	}
	
	public void AssignAbility(GameObject patternobject) {
		currentAbility = patternobject;
		if(patternobject == null) {
			isPaused = true;
		} else {
			isPaused = false;
		}
	}
	
	public void SetStartVector(Vector3 startvector) {
		defaultPosition = startvector;
		currentPosition = startvector;
	}
	
	public void SetPlayerManaValues(float manamax, float manathreshold, float manathresholdceiling) {
		manaThreshold = manathreshold;
		// Stored as the span above the threshold, which UpdateMana divides by.
		manaThresholdCeiling = manathresholdceiling - manathreshold;
	}
	
	private void FindTargetPosition() {
		
		// X spreads plus or minus moveXbounds and Y from 0 to moveYbounds above home, both scaled
		// by intensityMajor, so at zero intensity the target is the home position itself.
		targetPosition = defaultPosition + new Vector3((Random.value-0.5f) * moveXbounds*2 * intensityMajor, Random.value * moveYbounds * intensityMajor, 0);
		movementDirection = targetPosition - currentPosition;
		moveDistance = movementDirection.magnitude;
		movementDirection.Normalize();
	}
	
	public void UpdateMana(float manavalue) {
		
		// Clamped to 0..1: with threshold 50 and ceiling 80 (a span of 30), mana 65 gives 15/30 =
		// 0.5.
		intensityMajor = Mathf.Min(Mathf.Max(manavalue - manaThreshold, 0), manaThresholdCeiling) / manaThresholdCeiling;
		
		//ensure ufo keeps moving while it's shaking
		if(intensityMajor > 0) {
			FindTargetPosition();
			//might call this more than once if mana is above  required threshold , but only matters for first time.
			 
			isShakingMinor = true;
		}
		
		
		// Once started, minor shaking scales with mana over the span and turns off only when mana
		// reaches zero, so it continues below the threshold; mana 15 with a span of 30 gives
		// minormod 0.5 and intensityMinor 0.15.
		if(isShakingMinor) {
			float minormod = Mathf.Min(Mathf.Max(manavalue / manaThresholdCeiling, 0), 1);
			
			intensityMinor = Mathf.Lerp(0, rumbleIntensity, minormod);
			
			if(minormod <= 0) {
				isShakingMinor = false;
			}
		}

	}
	
	public void StopShaking() {
		if(currentAbility != null) {
			// Zeroing both intensities makes later targets fall on the home position and stops the
			// jitter.
			currentAbility.transform.position = defaultPosition;
		}
		
		intensityMajor = 0;
		intensityMinor = 0;
	}
	
	public void SetPause(bool pause) {
		isPaused = pause;
	}
	
	public Vector3 GetCurrentPosition() {
		return currentPosition;
	}
}
