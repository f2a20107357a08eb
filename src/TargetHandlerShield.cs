/*
 * Grants shield points equal to the cast value; Stackable is not read here.
 */
using UnityEngine;

public class TargetHandlerShield : TargetHandler
{
	public bool Stackable;
	
	public override void evaluatenode()
	{
		this.whc.AddShieldPoints(this.abilityValueResult);
	}
}
