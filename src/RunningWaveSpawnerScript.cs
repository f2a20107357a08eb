/*
 * Spawns a wave of runners one at a time at this object's position plus secondaryOffset. Update
 * calls SpawnWave whenever Time.time passes actionTime, and each spawn pushes actionTime on by
 * waveTimeDelay until waveIndexer.Length runners are out. After that it waits finishSpawnDelay,
 * reports the parent object to the GameHandler and destroys it. Dead runners are moved away,
 * deactivated and cached by prefab name, and SpawnProjectileFromTemplate reuses a cached runner
 * before it instantiates a new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 
/// RunningWaveSpawnerScript
/// 
/// Spawns a bunch of running wave projectiles in a certain sequence
/// 
/// </summary>

public class RunningWaveSpawnerScript : MonoBehaviour {
	
	public GameObject[] waveEnemies;
	
	public int[] waveIndexer;
	public float waveTimeDelay;
	
	public float finishSpawnDelay;
	
	public float moveTime = 6.0f;
	private float runSpeed;
	
	public Vector3 secondaryOffset;
	
	public bool randomSpawner;
	
	private float actionTime;
	private int indexer;
	private bool finishedSpawning;
	private bool stop;
	
	private GameObject gameHandler;
	
	private GameObject projectileContainer;
	
	private List<string> fiendCacheNames = new List<string>();
	private List<GameObject> fiendCacheObjects = new List<GameObject>();
	
	private int spawnno;
	
	void Start () {
		
		indexer = 0;

		// Covers 14.5 units in moveTime seconds; with the default of 6 this is about 2.42.
		runSpeed = 14.5f / moveTime;

		finishedSpawning = false;
		
		actionTime = Time.time + waveTimeDelay;
		
		gameHandler = GameObject.FindGameObjectWithTag("GameHandler");
		
		projectileContainer = GameObject.FindGameObjectWithTag("ProjectileContainer");

		if (randomSpawner)
		{
			// A random spawner still spawns waveIndexer.Length runners; only the prefab is random,
			// drawn again before each spawn.
			spawnno = UnityEngine.Random.Range(0, waveEnemies.Length);
		}
	}
	
	void Update () {
		
		// Stop, set by StopActions, freezes both spawning and the final self-destruction.
		if (Time.time > actionTime && !stop)
		{
			if (!finishedSpawning){
				SpawnWave();
			} else
			{
				SelfDestroy();
			}
		}
	}
	
	void SpawnWave()
	{
		GameObject spawnFiend;
		
		if (randomSpawner){
			spawnFiend = SpawnProjectileFromTemplate(waveEnemies[spawnno],transform.position+secondaryOffset,transform.rotation);
		} else {
			spawnFiend = SpawnProjectileFromTemplate(waveEnemies[waveIndexer[indexer]],transform.position+secondaryOffset,transform.rotation);
		}
		
		spawnFiend.GetComponent<RunnerControllerScript>().AssignSpeed(runSpeed);
		
		indexer++;
		
		if (indexer >= waveIndexer.Length)
		{
			finishedSpawning = true;
			// After the last runner, actionTime moves by finishSpawnDelay, so the next trigger
			// runs SelfDestroy.
			actionTime += finishSpawnDelay;
		} else 
		{
			actionTime += waveTimeDelay;
			if (randomSpawner)
			{
				spawnno = UnityEngine.Random.Range(0, waveEnemies.Length);
			}
		}
	}
	
	void SelfDestroy()
	{
		// The parent is reported and destroyed, which also destroys this child and runs OnDestroy
		// to clear the cache.
		gameHandler.GetComponent<GameHandler>().ReportDeath(transform.parent.gameObject.tag, transform.parent.gameObject);
		
		Destroy(transform.parent.gameObject);
	}
	
	public void StopActions()
	{
		stop = true;
	}
	
	protected GameObject SpawnProjectileFromTemplate(GameObject template, Vector3 position, Quaternion rotation)
	{
		GameObject newProjectile = null;
		
		//check the fiendCache for objects
		if (!fiendCacheNames.Contains(template.name))
		{
			//make new projectile
			newProjectile = Instantiate(template,transform.position,transform.rotation) as GameObject;
			
			
			newProjectile.transform.parent = projectileContainer.transform;
			
			// Died is subscribed only when a runner is first made; a reused runner keeps that one
			// subscription.
			RunnerControllerScript controller = newProjectile.GetComponent<RunnerControllerScript>();
			
			if (controller != null)
			{
				controller.Died+= new RunnerControllerScript.DeathEvent(OnFiendDied);
				controller.SetName(template.name);
			}

		} else 
		{
			int index = 0;
			
			// Finds the first cache slot with the same name; the Contains check above ensures
			// there is one.
			foreach (String fiendcachename in fiendCacheNames)
			{
				if (string.Compare(template.name,fiendcachename) == 0)
					break;
				
				index++;
			}
			
			
			//retrieve projectile from names and list and make active
			newProjectile = fiendCacheObjects[index];
			
			// Both lists are cut at the same index so they stay aligned.
			fiendCacheNames.RemoveAt(index);
			fiendCacheObjects.RemoveAt(index);
		}

		
		//move to spawn position
		newProjectile.transform.localPosition = position;
		
		newProjectile.transform.localRotation = rotation;
		
		// Cached runners were deactivated on death and must be active again before
		// ResetCharacteristics.
		newProjectile.active = true;
		
		//reset properties
		newProjectile.GetComponent<RunnerControllerScript>().ResetCharacteristics();
		
		return newProjectile;
		
	}
	
	protected void OnFiendDied(GameObject sender, RunnerControllerScript controller, string originprefabname)
	{
		//deactivate and move away
		sender.transform.position = new Vector3(0,0,30000);
		
		sender.active = false;
		
		// Name and object are added together, so index i in both lists describes the same runner.
		fiendCacheNames.Add(originprefabname);
		fiendCacheObjects.Add(sender);
	}
	
	public void ClearCache()
	{
		// Destroys only the cached, inactive runners; active ones are not in the cache.
		fiendCacheObjects.ForEach(fiend => Destroy(fiend));
		fiendCacheObjects.Clear();
		fiendCacheNames.Clear();
	}

	void OnDestroy()
	{
		ClearCache();
	}

}
