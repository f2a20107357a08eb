/*
 * Water enemy that answers reactions and defensive decisions by casting projectiles, and heals
 * over time. While Decision is 0, AnnounceDecision reads the element counter's last matched
 * element, stores it minus one as reactionElement and shows that reaction's icon. ReactionDecision
 * later casts the projectile stored for that index.
 */
using UnityEngine;

public class WizardAIControllerWaterEnemy1 : WizardAIController
{	
	private int reactionElement;
	
	public int defensiveProjectileIndex;
	public int[] reactionProjectileIndex = new int[4];
	
	public int[] reactionIconIndex = new int[4];
	
	private WizardAIReactionTriggerElementCounter wairt;
	
	protected override void Start()
	{
		base.Start();
		wairt = GetComponentInChildren<WizardAIReactionTriggerElementCounter>();
	}
	
	public override void ReactionDecision()
	{
		am.AttackCast(spellInstanceObjects[reactionProjectileIndex[reactionElement]]);
	}
	
	public override void DefensiveDecision()
	{
		am.AttackCast(spellInstanceObjects[defensiveProjectileIndex]);
	}
	
	public override void SelfHealthDecision()
	{
		AddHealthOverTime(HealDuration);
	}
	
	public override void AnnounceDecision(Texture2D icontexture)
	{
		if(Decision == 0)
		{
			reactionElement = wairt.GetCounterElement() - 1;
			
			if(reactionElement >= 0)
			{
				icontexture = castIcons[reactionIconIndex[reactionElement]];
			}
		}
		
		base.AnnounceDecision(icontexture);
	}
}
