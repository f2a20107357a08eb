/*
 * Scores an incoming cast against element, mass and speed thresholds into TotalReactionWeight. The
 * decision maker reads this as its reaction weight, and it decays each second. After scoring, a
 * cooldown ignores further casts for ThinkCooldownTime.
 */
using UnityEngine;
using System.Collections;

public class WizardAIReactionTrigger : MonoBehaviour 
{
	public int ReactionElement;
	
	public float ReactionMass;
	
	public float ReactionSpeed;
	public bool ReactionSpeedUnderTrigger; 
	
	public float ReactionElementWeight;
	public float ReactionMassWeight;
	public float ReactionSpeedWeight;
	
	public float ThinkCooldownTime;
	
	public float TotalReactionWeight;
	public float PercentageDegrade;
	
	private string smallAspectRatioKey = "SmallAspectRatio";
	
	protected bool InCooldown;
	
	private float TriggerElement;
	private float TriggerMass;
	private float TriggerSpeed;
	
	
	
	/// <summary>
	/// When the small-aspect-ratio flag is stored, moves the trigger one unit along its local x
	/// axis.
	/// </summary>
	private void Start()
	{
		if(PlayerPrefs.GetInt(smallAspectRatioKey) > 0) 
		{
			transform.Translate(new Vector3(1.0f, 0.0f, 0.0f));
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		TotalReactionWeight = Mathf.Max(TotalReactionWeight - PercentageDegrade * Time.deltaTime, 0.0f);
	}
	
	/// <summary>
	/// Calls with a speed of zero or less are ignored, so the speed test only sees positive speeds.
	/// Example: element and mass weights of 0.5 and 0.3 and a speed weight of 0.2, with element and
	/// mass matching but speed failing, give 0.8.
	/// </summary>
	public virtual void CustomTrigger(int comparedcen, float comparedmass, float comparedspeed)
	{
		if(!InCooldown && comparedspeed > 0.0f)
		{
			if(ReactionElement == comparedcen)
			{
				TriggerElement = 1.0f;
			}
			else
			{
				TriggerElement = 0.0f;
			}
			
			if(comparedmass >= ReactionMass)
			{
				TriggerMass = 1.0f;
			}
			else
			{
				TriggerMass = 0.0f;
			}
			
			if(ReactionSpeedUnderTrigger)
			{
				if(Mathf.Abs(comparedspeed) <= ReactionSpeed)
				{
					TriggerSpeed = 1.0f;
				}
				else
				{
					TriggerSpeed = 0.0f;
				}
			}
			
			if(!ReactionSpeedUnderTrigger)
			{
				if(Mathf.Abs(comparedspeed) >= ReactionSpeed)
				{
					TriggerSpeed = 1.0f;
				}
				else
				{
					TriggerSpeed = 0.0f;
				}
			}
			
			CalculateWeightings();
		}
	}
	
	private void CalculateWeightings()
	{
		TotalReactionWeight = 
			TriggerElement * ReactionElementWeight + 
				TriggerMass * ReactionMassWeight + 
					TriggerSpeed * ReactionSpeedWeight;
		
		StartCoroutine(thinkcooldown());
	}
	
	protected IEnumerator thinkcooldown()
	{
		InCooldown = true;
		
		yield return new WaitForSeconds(ThinkCooldownTime);
		
		InCooldown = false;
	}
}
