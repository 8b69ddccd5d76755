/*
 * Spawns punish crates forever at random intervals between crateSpawnAfterMin and
 * crateSpawnAfterMax seconds, each with the pooled spawn effect. The spawn point is a random x
 * along the bottom of this collider, 5 units beyond the first player's z. Each crate gets the
 * player on the same side of x = 0 and an upward vector, then is reparented under this object's
 * parent.
 */
using UnityEngine;
using System.Collections;

public class MultiplayerSpawnPunishCrates : MonoBehaviour {

	public Transform cratePrefab;
	public Transform crateSpawnEffectPrefab;
	public float crateSpawnAfterMin = 2f;
	public float crateSpawnAfterMax = 5f;

	private void Start()
	{
		StartCoroutine(spawnWeaponCrate());
	}

	private IEnumerator spawnWeaponCrate()
	{
		float randTime = Random.Range(crateSpawnAfterMin, crateSpawnAfterMax);
		yield return new WaitForSeconds(randTime);
		createWeaponCrate(HarryController.weaponTypes.random);
		// The coroutine restarts itself to make the loop, so it only ends when coroutines on this
		// component are stopped.
		StartCoroutine(spawnWeaponCrate());
	}

	public void createWeaponCrate(HarryController.weaponTypes inputWeaponType)
	{
		// Reseeds Unity's shared generator with an integer from 0 to 999 drawn from it, which
		// changes every later Random call in the game, not just this spawner's.
		Random.seed = Random.Range(0,1000);	
		Vector3 weaponSpawnPos = new Vector3(Random.Range(GetComponent<Collider>().bounds.min.x,GetComponent<Collider>().bounds.max.x), GetComponent<Collider>().bounds.min.y, LevelManager.Instance.harryCtrlScript.transform.position.z + 5);
		Transform crateEffect = PathologicalGames.PoolManager.Pools["effects"].prefabs["CrateSpawn"];
		PathologicalGames.PoolManager.Pools["effects"].Spawn(crateEffect, weaponSpawnPos, new Quaternion(0,0,0,0));
		
		PunishCrateBox crateBoxScript = PathologicalGames.PoolManager.Pools["scientists"].Spawn(cratePrefab, weaponSpawnPos, new Quaternion(0,0,0,0)).GetComponent<PunishCrateBox>();
		crateBoxScript.initialize(getHarry(), Vector3.up);
		crateBoxScript.transform.parent = transform.parent;
	}

	private HarryController getHarry()
	{
		// The last player on this spawner's side wins; anyone exactly at x = 0 matches nothing,
		// and null is returned when no one matches.
		HarryController result = null;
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
