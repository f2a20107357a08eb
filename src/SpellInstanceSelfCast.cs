/*
 * A spell whose Start and ExecuteSpell do nothing, so the base Start never runs.
 */
using UnityEngine;

public class SpellInstanceSelfCast : SpellInstance {
	public GameObject projectile;
	private float abilityBaseValue;

	protected override void Start()
	{
	}

	public override void ExecuteSpell(){
	}
}
