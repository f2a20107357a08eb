using UnityEngine;

/// <summary>
/// Dummy that dies once three hits land within 5 seconds of each other; health only wraps back to
/// max.
/// </summary>
public class CoachedDummyHealth1: WizardHealthController
{

	// dealing with hit counts - if a hit counter is reached, the target is counter
	public const int damageTokenLength = 3;
	private int damageTokenCount;
	private float[] timeSamples = new float[damageTokenLength];
	public float hitCounterMax = 5;

	public override void ZeroValues(bool firsttimerun)
	{
		// Seeds samples 10 s apart before the start (-10, -20, -30) so no window looks short
		// before three real hits arrive.
		for(int i = 0; i < this.timeSamples.Length; i++)
		{
			this.timeSamples[i] = -(10*i)-10;
		}
	}
	
	public override void takeProjectileDamage(float damagevalue){
		// so hp is SUBTRACTED by the damagevalue -> have to like this
		this.PlayHitAnimation();
		health -= damagevalue;
		
		if (health < 1f){
			health = MaxHealth;
		}
		// Ring buffer of the last three hit times, overwriting slot damageTokenCount.
		this.timeSamples[this.damageTokenCount] = Time.time;
		float tokenTimeDifference = Mathf.Max(timeSamples) - Mathf.Min(timeSamples);
		// Example: hits at 1.0, 2.5 and 4.0 s span 3 s, under 5, so the dummy dies.
		if (tokenTimeDifference < 5f)
		{
			this.die ();
		}
		else
		{
			this.damageTokenCount = (this.damageTokenCount + 1) % this.timeSamples.Length;
		}
	}
	
	public override void FixedUpdate(){}

	public override void die() {
		
		// turn off collider, throw along framework scripts
		this.TurnOffCollider();
		
		GameReferee.GetManager<BuffManager>().RemoveAvatarBuffs (this.gameObject);
		this.isDisabled = true;
		GameObject.FindGameObjectWithTag("GameHandler").GetComponent<GameHandler>().ReportDeath(this.gameObject.tag, this.gameObject);
}
}
