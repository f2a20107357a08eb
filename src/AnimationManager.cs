/*
 * Drives a character's Animation component and its weapon particles. Awake gives each clip a
 * layer, and the clip set it sets up depends on isAki. The public methods crossfade or blend named
 * clips. AttackCast runs a timed coroutine that plays the cast clip, shows the spell's cast
 * effect, executes the spell and then shows its smoke. Weapon particles go through a legacy
 * ParticleEmitter when one exists, otherwise through a ParticleSystem on the same object.
 */
using UnityEngine;
using System.Collections;

public class AnimationManager : MonoBehaviour
{
	private Animation anim;
	
	public bool animationDebugEnabled;
	
	public float smokeDelay = 0.1f;
	public float shockwaveDelay = 0.1f;
	public float castDelay = 0.1f;
	
	public float fidgetTimer = 5;
	public float fidgetChance = 0.5f;
	
	
	public GameObject[] spellTesting;
	
	public GameObject weaponParticles;
	public string weaponParticlePath;
	
	public Vector3 castOffset;
	public Vector3 shockwaveOffset;
	public Vector3 smokeOffset;
	
	public GameObject miscastEffect;

	public bool isAki;

	void Awake()
	{
		// Takes the legacy emitter path only when an emitter is present; otherwise the
		// ParticleSystem path stops the particles at start.
		if(weaponParticles != null && weaponParticles.GetComponent<ParticleEmitter>() != null)
		{
			SetWeaponParticles(false);
		}
		else
		{
			SetWeaponParticles2(false);
		}
		
		anim = GetComponentInChildren<Animation>();
				
		if (anim == null)
		{
			anim = gameObject.GetComponent<Animation>();
			print("we have a problem");
		}

		// In legacy Animation, clips on higher layers take weight first, so hit, victory and
		// defeat (4) override cast and stun (3), which override ready or channel (2), fidget (1)
		// and idle (0).
		anim["idle"].layer = 0;
		
		anim["cast"].layer = 3;
		anim["selfCast"].layer = 3;
		anim["stun"].layer = 3;
		anim["hit"].layer = 4;
		anim["victory"].layer = 4;
		anim["defeat"].layer = 4;

		
		// Only the isAki set gets miscast, fidget and ready layers and the fidget loop; the other
		// set gets channel and taunt.
		if(isAki)
		{
			anim["miscast"].layer = 3;
			anim["fidget"].layer = 1;
			anim["ready"].layer = 2;
			StartCoroutine(Fidgety());
		}
		else
		{
			anim["channel"].layer = 2;
			anim["taunt"].layer = 2;
		}

		anim.Play("idle");
	}
	
	public void spawnMiscast()
	{
		Instantiate(miscastEffect,transform.TransformPoint(castOffset),transform.rotation);
	}
	
	public void SetWeaponParticles(bool o)
	{
		if(weaponParticles != null)
		{
			weaponParticles.GetComponent<ParticleEmitter>().emit = o;
		}
	}
		
	public void SetWeaponParticles2(bool o)
	{
		if(weaponParticles != null)
		{	
			if(o)
			{
				weaponParticles.GetComponent<ParticleSystem>().Play();
			}
			else
			{
				weaponParticles.GetComponent<ParticleSystem>().Stop();
			}
		}
	}
	
	IEnumerator Fidgety()
	{
		// Every fidgetTimer seconds, crossfades to fidget with probability fidgetChance; 0.5 and 5
		// s give a fidget about every 10 s on average.
		while(true)
		{
			if(Random.value < fidgetChance)
			{
				anim.CrossFade("fidget");
			}
			
			yield return new WaitForSeconds(fidgetTimer);
		}
	}
	
	void Update()
	{
		anim.Play("idle");
	}
	
	public void AttackCast(GameObject reference)
	{
		// Stops all clips first, so the cast crossfade starts from no playing clip.
		anim.Stop();
		StartCoroutine(AttackSequence(reference));
	}
	
	IEnumerator AttackSequence(GameObject reference)
	{
		SpellInstance si = reference.GetComponent<SpellInstance>();
		
		// CheckCast is tested before the wind-up and again after castDelay. A spell that stops
		// being castable in between still shows its cast and smoke effects but is not executed.
		if(si.CheckCast())
		{
		
			anim.CrossFade("cast",0.1f);
			
			yield return new WaitForSeconds(castDelay);
			
			si.PlayCastParticleEffect();
		
			if(si.CheckCast())
			{
				si.ExecuteSpell();
			}	
			
			yield return new WaitForSeconds(smokeDelay);

			si.PlaySmokeEffect();

			StopCastingParticles();
		}
	}

	public void SelfCast()
	{
		anim.CrossFade("selfCast",0.1f);
	}
	
	/// <summary>
	/// r is the blend weight; any nonzero weight starts the ParticleSystem, and only exactly 0
	/// stops it.
	/// </summary>
	public void SetChannel(float r){
		
		anim.Blend("channel",r);
		
		if(r == 0)
		{
			SetWeaponParticles2(false);
		}
		else
		{
			SetWeaponParticles2(true);
		}
	}
	
	public void SetStun(float r){
		
		anim.Blend("stun",r);
	}

	public void SetSpellReady(float r){
		
		anim.Blend("ready",r);
		
		// Only full weight 1 starts the legacy emitter; lower weights leave it as it is.
		if (r == 1f)
		{
			SetWeaponParticles(true);
		}
	}
	
	public void Miscast(){
		anim.CrossFade("miscast",0.1f);	
	}
	
	public void Hit(){
		anim.CrossFade("hit",0.1f);	
	}
	
	public void Victory(){
		anim.CrossFade("victory",0.1f);	
	}
	
	public void Defeat(){
		anim.CrossFade("defeat",0.1f);	
	}
	
	public void StopAllAnimations(){
		anim.Stop();
		StopCastingParticles();
	}
	
	public void Taunt(float r){
		StopCastingParticles();
		anim.Blend("taunt",r);
	}
	
	public void Idle(){
		anim.Stop();
		anim.Play("idle");
	}
	
	/// <summary>
	/// Uses the same emitter-or-system choice as Awake to turn the weapon particles off.
	/// </summary>
	void StopCastingParticles()
	{
		if(weaponParticles != null)
		{
			if(weaponParticles.GetComponent<ParticleEmitter>() != null)
			{
				SetWeaponParticles(false);
			}
			else
			{
				SetWeaponParticles2(false);
			}

		}
	}
	
	void OnGUI()
	{
		// Debug buttons in screen pixels; attack and stun play their clips directly rather than
		// through the attack coroutine.
		if(animationDebugEnabled)
		{
			if(GUI.Button (new Rect(10,130,100,30),"idle")){
				Idle();
			}
		
			if(GUI.Button (new Rect(10,160,100,30),"attack")){
				anim.Play("cast");
			}
			
			if(GUI.Button (new Rect(10,190,100,30),"stun")){
				anim.Play("stun");
			}
		
			if(GUI.Button (new Rect(10,220,100,30),"channel On")){
				SetChannel(1);
			}
		
			if(GUI.Button (new Rect(10,250,100,30),"channel Off")){
				SetChannel(0);
			}
		
			if(GUI.Button (new Rect(10,280,100,30),"taunt on")){
				Taunt(1);
			}
		
			if(GUI.Button (new Rect(10,310,100,30),"taunt off")){
				Taunt(0);
			}
			
			if(GUI.Button (new Rect(110,10,100,30),"selfCast")){
				SelfCast();
			}
			
			if(GUI.Button (new Rect(110,40,100,30),"miscast")){
				Miscast();
			}
			
			if(GUI.Button (new Rect(110,70,100,30),"ready on")){
				SetSpellReady(1);
			}
		
			if(GUI.Button (new Rect(110,100,100,30),"ready off")){
				SetSpellReady(0);
			}
			
			if(GUI.Button (new Rect(110,130,100,30),"victory")){
				Victory();
			}
		
			if(GUI.Button (new Rect(110,170,100,30),"defeat")){
				Defeat();
			}
		
			if(GUI.Button (new Rect(110,200,100,30),"hit")){
				Hit();
			}
		}
		
		
	}
}
