/*
 * Mirrors an effect. DoABarrelRoll multiplies local position and scale component-wise by
 * flipTranslate and flipScale and rotates by flipRotate. It multiplies the force of any
 * ParticleAnimator or IceParticleShatter by flipForce, and gives a ParticleSystem
 * flipParticleStartRotation.
 */
using UnityEngine;

public class FlipEffect : MonoBehaviour {
		
	public float flipParticleStartRotation;
	
	public Vector3  flipTranslate = Vector3.one;
	public Vector3 flipRotate = Vector3.zero;
	public Vector3 flipScale = Vector3.one;
	public Vector3 flipForce = Vector3.one;
	

	public void DoABarrelRoll(){
	
		// The default factors of one leave position as it is; flipTranslate (-1,1,1) moves x from
		// 2 to -2.
		transform.localPosition = new Vector3(transform.localPosition.x * flipTranslate.x, transform.localPosition.y * flipTranslate.y, transform.localPosition.z * flipTranslate.z);
		// Each call applies the change again, so a second call undoes a -1 factor but adds the
		// rotation twice.
		transform.Rotate(flipRotate);
		transform.localScale = new Vector3((transform.localScale.x * flipScale.x), (transform.localScale.y * flipScale.y), (transform.localScale.z * flipScale.z));
	
		if(GetComponent<ParticleAnimator>())
		{
			Vector3 animatorForce = GetComponent<ParticleAnimator>().force;
			GetComponent<ParticleAnimator>().force = new Vector3((animatorForce.x * flipForce.x), (animatorForce.y * flipForce.y), (animatorForce.z * flipForce.z));
		}
		
		if(GetComponent<IceParticleShatter>())
		{
			Vector3 shatterForce = GetComponent<IceParticleShatter>().shatterForce;
			GetComponent<IceParticleShatter>().shatterForce = new Vector3((shatterForce.x * flipForce.x), (shatterForce.y * flipForce.y), (shatterForce.z * flipForce.z));
		}
		
		if(GetComponent<ParticleSystem>())
		{
			GetComponent<ParticleSystem>().startRotation = flipParticleStartRotation;
		}
	}
}
