/*
 * Clears active spell effects: it deactivates every beam tagged RepeatSpawner, calls
 * AntiMagicDeath on the interactive projectiles under this object, and either kills runners or
 * triggers their lose behaviour. The one-argument form also runs a second pass 0.5 s later to
 * catch anything spawned in between.
 */
using UnityEngine;
using System.Collections;

public class ProjectileContainerHandler : MonoBehaviour {
	
	public void ClearProjectiles(bool killrunners){
		ClearProjectiles(killrunners,true);
	}

	public void ClearProjectiles(bool killrunners, bool runback){
		GameObject[] goa = GameObject.FindGameObjectsWithTag("RepeatSpawner");
		if(goa.Length>0){
			foreach(GameObject go in goa){
				// Each RepeatSpawner-tagged object is expected to carry a SpellInstanceBeam.
				go.GetComponent<SpellInstanceBeam>().DeactivateBeam();
			}
		}
		
		ProjectileInteractiveController[] interactives = GetComponentsInChildren<ProjectileInteractiveController>();
		if(interactives.Length > 0){
			foreach(ProjectileInteractiveController pic in interactives){
				pic.AntiMagicDeath(true);
			}
		}
		
		RunnerControllerScript[] rcs = gameObject.GetComponentsInChildren<RunnerControllerScript>();
		if(rcs.Length > 0){
			foreach(RunnerControllerScript script in rcs){
				// killrunners chooses between the death effect and the lose behaviour for each
				// runner.
				if(killrunners){
					script.DeathEffect();
				}else{
					script.PlayerLoseBehaviour();
				}
			}
		}
		if(runback){
			StartCoroutine(RepeatClear(killrunners));
		}
	}
	
	IEnumerator RepeatClear(bool killrunners){
		yield return new WaitForSeconds(0.5f);
		// The repeat passes runback false, so only one extra pass happens.
		ClearProjectiles(killrunners,false);
	}
}
