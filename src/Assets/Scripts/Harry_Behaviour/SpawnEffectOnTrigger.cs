/*
 * When a collider whose tag equals triggerName enters, spawns the effect from the "effects" pool
 * yOffset above this object, at the fixed world z zOffset.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnEffectOnTrigger : MonoBehaviour 
{
	public Transform spawnEffectPrefab;
	public string triggerName = "enemy";
	public float yOffset = 100;
	public float zOffset = -30;
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag == triggerName)
		{
			if(spawnEffectPrefab != null)
			{
				Vector3 pos = new Vector3(transform.position.x, transform.position.y + yOffset, zOffset);
				PoolManager.Pools["effects"].Spawn(spawnEffectPrefab, pos , Quaternion.identity);
			}
		}
	}
}
