/*
 * Tutorial decision maker that forces a defensive choice after hitThreshold hits, and again after
 * every hitThreshold plus three further hits.
 */
using UnityEngine;

public class WizardAIDecisionMakerTute1 : WizardAIDecisionMaker
{
	public int hitThreshold;
	private int hitCounter;
	
	protected override void Start()
	{
		base.Start();
		hitCounter = hitThreshold;
	}
	
	protected override void OnTriggerEnter()
	{
		base.OnTriggerEnter();
		
		hitCounter--;
		
		if(hitCounter <= 0)
		{
			Defensiveness = 1.0f;
			DefensiveWeighting = 1.0f;
			hitCounter = hitThreshold + 3;
		}
	}
}
