using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// WizardAIControllerDamageCounterEnemy1
/// 
/// </summary>


public class WizardAIControllerDamageCounterEnemy1 : WizardAIController {

	private float startingDefValue;
	
	public int[] reactionProjectileIndex = new int[4];
	public int[] reactionIconIndex = new int[4];
	
	private int reactionElement;
	
	private WizardAIReactionTriggerElementCounter wairt;
	
	protected override void Start()
	{
		base.Start();
		startingDefValue = waidm.DefensiveWeighting;
		wairt = GetComponentInChildren(typeof(WizardAIReactionTriggerElementCounter)) as WizardAIReactionTriggerElementCounter;
	}
	

	public override void SelfHealthDecision(){
		AddHealth();
	}
	
	public override void DefensiveDecision()
	{
		DamageReturn(DamageReturnDuration);
		StartCoroutine(DefReset());
	}
	
	/// <summary>
	/// The defensive weighting stays at zero while damage return is active, so it is not cast
	/// twice.
	/// </summary>
	IEnumerator DefReset()
	{
		waidm.DefensiveWeighting = 0f;
		yield return new WaitForSeconds(DamageReturnDuration);
		waidm.DefensiveWeighting = startingDefValue;
	}

	public override void ReactionDecision()
	{
		if (reactionElement >= 0)
		{
			am.AttackCast(spellInstanceObjects[reactionProjectileIndex[reactionElement]]);
		}
	}

	/// <summary>
	/// The counter element is 1-based, and after subtracting 1 a negative value means there is
	/// none. In that case the default icon is kept and the reaction casts nothing.
	/// </summary>
	public override void AnnounceDecision(Texture2D icontexture)
	{
		if (Decision == 0)
		{
			reactionElement = wairt.GetCounterElement()-1;
			
			if (reactionElement >= 0)
			{
				icontexture = castIcons[reactionIconIndex[reactionElement]];
			}
		}
		
		base.AnnounceDecision(icontexture);
	}
}
