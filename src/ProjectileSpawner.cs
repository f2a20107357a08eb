/*
 * Spawns projectileQuantity child projectiles timeDelay apart, starting each by hand and reversing
 * its Speed sign. While it spawns, the Enemy's AnimationManager is set to channel 1, then back to
 * 0, the particle system stops and the spawner is destroyed after 3 s. CleanUp ends this early,
 * kills each remaining child projectile and destroys the spawner at once.
 */
using UnityEngine;
using System.Collections;

public class ProjectileSpawner : MonoBehaviour {
	
	public GameObject projectilePrefab;
	public int projectileQuantity;
	public float timeDelay;
	private AnimationManager am;

	
	// Use this for initialization
	void Start () {
		// StartCoroutine runs the body up to its first yield right away, so the first projectile
		// spawns before am is looked up.
		StartCoroutine(SpawnProjectiles());
		am = GameObject.FindGameObjectWithTag("Enemy").GetComponentInChildren<AnimationManager>();
		am.SetChannel(1);
	}
	
	IEnumerator SpawnProjectiles()
   {
       int counter = 0;
       while(counter < projectileQuantity) 
	   {
           GameObject clone = Instantiate(projectilePrefab,transform.position,transform.rotation) as GameObject;
           clone.GetComponent<ProjectileInteractiveController>().CalledStart();
		   // Velocity was already set from |Speed| in CalledStart, so negating Speed only changes
		   // the direction seen in clash comparisons.
		   clone.GetComponent<ProjectileInteractiveController>().Speed *= -1;
		   clone.transform.parent = transform;
           yield return new WaitForSeconds(timeDelay);
           counter++;
       }
	   GetComponentInChildren<ParticleSystem>().Stop();
	   am.SetChannel(0);
	   Destroy(gameObject,3.0f);
   }
	
	public void CleanUp()
	{
		StopAllCoroutines();
		am.SetChannel(0);
		ProjectileInteractiveController[] PICarray = GetComponentsInChildren<ProjectileInteractiveController>();
		foreach (ProjectileInteractiveController PIC in PICarray)
		{
			// The no-argument overload lets buff spells hand their buff to a collided projectile.
			PIC.AntiMagicDeath();
		}
		Destroy(gameObject);
	}
}
