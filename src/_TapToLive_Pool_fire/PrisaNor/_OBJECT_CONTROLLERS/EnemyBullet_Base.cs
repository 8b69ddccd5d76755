/*
 * Holds the stats shared by the enemy bullet scripts and returns the bullet to the "enemies" pool,
 * but only while its GameObject is active.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyBullet_Base : MonoBehaviour {
	
	
	[HideInInspector] public float energyLevel;
	[HideInInspector] public int scorePoints;
	[HideInInspector] public int currentStage = 3; //is initiated in script "EnemyBullet_Settings_Base"

    public float damagePower;
    public AudioSource audioDeathSFX;

    public virtual void destroyBullet(){

        if(transform.gameObject.activeSelf) {
			PoolManager.Pools["enemies"].Despawn(transform);
		};
	}


}
