/*
 * Gives the spider's tongue access to its rope. turnOnDeathPops spawns an effect at every third
 * remaining rope joint. deleteRope destroys the remaining joints and disables the RopeCreator so
 * it stops redrawing.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyMain_Tongue_Spider : MonoBehaviour
{
	public Transform tongueStart;
	public Transform tongueEnd;
	public RopeCreator ropeScript;

	public Transform [] effectPositions;
	public Transform effectPrefabA;
	public Transform effectPrefabB;



	public void turnOnDeathPops ()
	{
		for (int i=0; i < ropeScript.allColl.Count; i+=3)
		{
			// Joints already destroyed by contractRope compare equal to null and are skipped.
			if(ropeScript.allColl[i] != null)
			{
				PoolManager.Pools["effects"].Spawn(effectPrefabB, ropeScript.allColl[i].transform.position, Quaternion.identity);
			}
		}
	}
	
	
	public void deleteRope ()
	{
		foreach (CapsuleCollider capCol in ropeScript.allColl)
		{
			if(capCol != null)
			{
				Destroy(capCol.gameObject);
			}
		}
		
		ropeScript.enabled = false;
	}
}
