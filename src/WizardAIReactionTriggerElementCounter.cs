using UnityEngine;

public class WizardAIReactionTriggerElementCounter : WizardAIReactionTrigger
{
	public int[] reactionElements;
	private int counterElement;
	/*
	* reactionElements specifies the elements required to cause the reaction trigger
	* 
	* counterElement specifies which reaction was actually triggered
	* counterElement is passed to WizardAIControllerWaterEnemy1,
	* 	the AI avatar script dictate what to do if a particular counterElement is triggered 
	*/
	
	void Update()
	{
		TotalReactionWeight = Mathf.Max(TotalReactionWeight - PercentageDegrade * Time.deltaTime, 0.0f);
	}
	
	public override void CustomTrigger(int comparedcen, float comparedmass, float comparedspeed)
	{
		if(!InCooldown && comparedspeed > 0.0f)
		{
			// Any listed element sets full weight and records that element.
			foreach(int i in reactionElements)
			{
				if(i == comparedcen)
				{
					AdjustWeighting(comparedcen);
          			break;
				}
			}
		}
	}
	
	private void AdjustWeighting(int compared)
	{
		counterElement = compared;
		
		TotalReactionWeight = 1.0f;
		
		StartCoroutine(thinkcooldown());
	}
	
	public int GetCounterElement()
	{
		return counterElement;
	}
}
