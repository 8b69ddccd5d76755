/*
 * At random intervals, spawns pooled prefabs at random points inside this object's collider
 * bounds. Each spawn plays a sound and is parented to this object. The coroutine restarts itself
 * after each spawn, so spawning continues until the object is disabled or destroyed.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class SpawnObjsAlongRandom : MonoBehaviour 
{
	public Transform prefabToSpawn;
	public AudioSource smokeSteamSFX;
	
	public float spawnTimeMin = 2;
	public float spawnTimeMax = 5;
	void Start () 
	{
		StartCoroutine(spawnObj());
	}
	
	IEnumerator spawnObj()
	{	
		float randTime = Random.Range(spawnTimeMin, spawnTimeMax);
		yield return new WaitForSeconds(randTime);

		// x and y come from the collider's world-space bounds and z is its centre, so spawns lie
		// on one flat plane.
		Vector3 randSpawnPos = new Vector3(Random.Range(GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x),
		                                  Random.Range(GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y),
		                                  GetComponent<Collider>().bounds.center.z);
		                        
				                        
		SoundManager.Instance.playSoundSFX(smokeSteamSFX, false, 0.0f, Vector3.zero);
		Transform spawnedSteam = PoolManager.Pools["effects"].Spawn(prefabToSpawn, 
		                                                            randSpawnPos,
		                                                            Quaternion.identity);
		spawnedSteam.parent = transform;

		StartCoroutine(spawnObj());
	}
}
