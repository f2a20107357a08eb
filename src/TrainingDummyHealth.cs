/*
 * Health controller for a training dummy that never goes down: die refills health to StartHealth,
 * and each hit or negative heal records its size so OnGUI can show the last hit and the
 * damage-over-time rate. AssignDisplayRect lays out both boxes from a backdrop rectangle and picks
 * a font size from the box height.
 */
using UnityEngine;

public class TrainingDummyHealth: WizardHealthController
{
	public GUISkin guiSkin;

	private float damageTaken;
	private GUIStyle displayStyle;

	private Rect backdropRect;
	private Rect damageBasicRect;
	private Rect damageOverTimeRect;

	public override void Start(){
		base.Start ();
		// AssignDisplayRect writes to displayStyle, so it must be called after this Start.
		this.displayStyle = guiSkin.box;
	}
	
	public override void takeProjectileDamage(float damagevalue){
		this.PlayHitAnimation();
		this.damageTaken = damagevalue;
		this.health -= damagevalue;
	}

	// overriding addHealth
	public override void addHealth(float healthvalue, bool isdamage)
	{
		base.addHealth(healthvalue, isdamage);
		// Stored negated, so addHealth(-20, true) shows 20 as the last hit, while a heal shows as
		// a negative hit.
		this.damageTaken = -healthvalue;
		
	}
	
	private void OnGUI(){
		if (!isPaused)
		{
			GUI.Box(this.damageBasicRect,"Last Hit Dealt: " + this.damageTaken, this.displayStyle);
		}
		
		if (!isPaused)
		{
			// HealthRate is negated so that draining health shows as a positive number.
			GUI.Box(this.damageOverTimeRect,"Damage over time: " + -this.HealthRate, this.displayStyle);
		}
	}

	public override void die() {
		this.health = this.StartHealth;
	}

	public void AssignDisplayRect(Rect backdroprect)
	{
		this.backdropRect = backdroprect;
		// Both boxes span 90% of the backdrop width from a 5% inset, and their y is measured up
		// from the screen bottom in fractions of the backdrop height.
		this.damageBasicRect = new Rect(
			this.backdropRect.width*0.05f + this.backdropRect.x,
			Screen.height - this.backdropRect.height*0.566f + this.backdropRect.y,
			this.backdropRect.width*0.90f, 
			this.backdropRect.height*0.1675f);

		this.damageOverTimeRect = new Rect(
			this.backdropRect.width*0.05f + this.backdropRect.x, 
			Screen.height - this.backdropRect.height*0.432f + this.backdropRect.y,
			this.backdropRect.width*0.90f, 
			this.backdropRect.height*0.1675f);
		// The font is sized for 60% of the box height.
		this.displayStyle.font = GameObject.FindGameObjectWithTag("GameRef").GetComponent<GUIFontManager>().GetFontSize(this.damageBasicRect.height*0.6f);
	}
}
