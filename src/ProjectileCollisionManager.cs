/*
 * Pairs colliding projectiles. Each one registers with its element value, and once two or more are
 * queued, the next physics step hands each of the first two the other's value and then plays a
 * collision sound.
 */
using UnityEngine;
using System.Collections.Generic;

	public class ProjectileCollisionManager : IManager {
		
		List<float> VSElements = new List<float>();
		List<GameObject> Projectiles = new List<GameObject>();
		
		private int projectilecount;
		
		public AudioClip spellCollisionSound;
		
		public void AddProjectile(GameObject projectile, float vselement) {
			Projectiles.Add(projectile);
			VSElements.Add(vselement);
			projectilecount++;
		}
		void FixedUpdate () {
			if(projectilecount > 1) {
				if(Projectiles[0] != null && Projectiles[1] != null) {
					Projectiles[0].GetComponent<ProjectileInteractiveController>().ReceiveVSE(VSElements[1]);
					Projectiles[1].GetComponent<ProjectileInteractiveController>().ReceiveVSE(VSElements[0]);	
				}
				// Everything queued is cleared, including any projectiles past the first two, even
				// when one of the pair was destroyed.
				Projectiles.Clear();
				VSElements.Clear();
				projectilecount = 0;
				
				GameObject soundobj = new GameObject("SoundObj");
				soundobj.AddComponent<AudioSource>();
				soundobj.audio.clip = spellCollisionSound;
				soundobj.audio.PlayOneShot(spellCollisionSound);
				// The temporary sound object is destroyed once the clip has had time to finish.
				Destroy(soundobj.gameObject, spellCollisionSound.length);
			}
		}
	}
