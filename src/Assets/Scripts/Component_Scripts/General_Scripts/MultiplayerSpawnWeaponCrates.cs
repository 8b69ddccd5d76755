/*
 * Spawns weapon crates forever at random intervals between crateSpawnAfterMin and
 * crateSpawnAfterMax seconds. Each crate and its spawn effect come from the pools and appear at
 * one random point along the bottom of this object's collider. The crate is then reparented under
 * this object's parent.
 */
using UnityEngine;
using System.Collections;

public class MultiplayerSpawnWeaponCrates : MonoBehaviour {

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
		// x is random across the collider's width and y is its lowest edge, while z is 5 units
		// beyond the first player's z rather than this object's.
		Vector3 weaponSpawnPos = new Vector3(Random.Range(GetComponent<Collider>().bounds.min.x,GetComponent<Collider>().bounds.max.x), GetComponent<Collider>().bounds.min.y, LevelManager.Instance.harryCtrlScript.transform.position.z + 5);
		Transform crateEffect = PathologicalGames.PoolManager.Pools["effects"].prefabs["CrateSpawn"];
		PathologicalGames.PoolManager.Pools["effects"].Spawn(crateEffect, weaponSpawnPos, new Quaternion(0,0,0,0));
		
		Transform itemCrate = PathologicalGames.PoolManager.Pools["scientists"].prefabs["weaponCrate"];
		WeaponCrate weaponCrateBoxScript = PathologicalGames.PoolManager.Pools["scientists"].Spawn(itemCrate, weaponSpawnPos, new Quaternion(0,0,0,0)).GetComponent<WeaponCrate>();
		weaponCrateBoxScript.initialize(inputWeaponType);
		weaponCrateBoxScript.transform.parent = transform.parent;
	}
}
