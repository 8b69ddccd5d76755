/*
 * While enabled, waits a random time within spawnTimeRange, then spawns prefabToSpawn from the
 * scientists pool at this position, and repeats. Each crate is given the player on the same side
 * of x = 0 and a push along this object's forward axis.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class MultiplayerScientistCrateSpawner : MonoBehaviour {

	public Transform prefabToSpawn;
	public Vector2 spawnTimeRange;
	public float pushForceRange = 30000;
	public float rotationForce = 5000000;

	private void OnEnable()
	{
		StartCoroutine(spawnCrateAfter());
	}

	private IEnumerator spawnCrateAfter()
	{
		yield return new WaitForSeconds(Random.Range(spawnTimeRange.x, spawnTimeRange.y));
		spawnCrate();
		// The coroutine restarts itself to make the loop; OnEnable starts a new loop each time the
		// component is enabled.
		StartCoroutine(spawnCrateAfter());
	}

	private void spawnCrate()
	{
		PunishCrateBox crateBoxScript = PoolManager.Pools["scientists"].Spawn(prefabToSpawn, transform.position, Quaternion.identity).GetComponent<PunishCrateBox>();
		// Both bounds are floats, so the push strength is any value from 1 to pushForceRange, for
		// example up to 30000 with the default.
		crateBoxScript.initialize(getHarry(), transform.TransformDirection(Vector3.forward) * Random.Range(1, pushForceRange));

	}

	private HarryController getHarry()
	{
		HarryController result = null;
		// The last player on this spawner's side wins; a player or spawner exactly at x = 0
		// matches nothing, and null is returned when no one matches.
		foreach(HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts)
		{
			if(harryCtrlScript.transform.position.x > 0)
			{
				if(transform.position.x > 0)
				{
					result = harryCtrlScript;
				}
			}
			if(harryCtrlScript.transform.position.x < 0)
			{
				if(transform.position.x < 0)
				{
					result = harryCtrlScript;
				}
			}
		}
		return result;
	}
}
