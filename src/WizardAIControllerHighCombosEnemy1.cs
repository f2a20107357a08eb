/*
 * Wizard AI variant that counters by element. When announcing reaction decision 0, it reads the
 * element from the child WizardAIReactionTriggerElementCounter and subtracts one. A non-negative
 * result picks the icon through reactionIconIndex, and ReactionDecision later casts the spell at
 * reactionProjectileIndex for that element.
 */
using UnityEngine;

/// <summary>
/// 
/// WizardAIControllerHighCombosEnemy1
/// 
/// </summary>


public class WizardAIControllerHighCombosEnemy1 : WizardAIController {

	public int[] reactionProjectileIndex = new int[4];
	public int[] reactionIconIndex = new int[4];
	
	private int reactionElement;
	
	private WizardAIReactionTriggerElementCounter wairt;
	
	protected override void Start()
	{
		base.Start();
		wairt = GetComponentInChildren(typeof(WizardAIReactionTriggerElementCounter)) as WizardAIReactionTriggerElementCounter;
	}
	
	public override void ReactionDecision()
	{
		am.AttackCast(spellInstanceObjects[reactionProjectileIndex[reactionElement]]);
	}

	public override void AnnounceDecision(Texture2D icontexture)
	{
		if (Decision == 0)
		{
			// E.g. counter element 2 gives index 1 into both four-entry arrays.
			reactionElement = wairt.GetCounterElement()-1;
			
			if (reactionElement >= 0)
			{
				icontexture = castIcons[reactionIconIndex[reactionElement]];
			}
		}
		
		base.AnnounceDecision(icontexture);
	}
}
