/*
 * When the endless-wave script raises its end-of-waves event, this spawns a run of coin clusters
 * at random points inside this object's collider bounds. callCoins resets the cluster counter and
 * starts spawnCoins. spawnCoins waits spawnRate real seconds, plays the cluster sound, spawns one
 * cluster and an effect, then starts itself again until coinClusters clusters have appeared. Each
 * coin comes from the "powerups" pool and gets a launch direction through
 * PowerupBubbleBehaviour.initialize.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EndlessEndOfWaveCoinSpawner : MonoBehaviour 
{
	public Transform coinPrefab;
	public Transform spawnEffectPrefab;

	public AudioSource coinClusterBombSFX;

	public float spawnRate = 0.2f;
	public int coinsPerCluster = 5;
	public int coinClusters = 10; // the amount of clusters spawned

	/// <summary>
	/// Counts clusters in the current run; callCoins resets it, so a later end-of-waves event
	/// starts a fresh run.
	/// </summary>
	private int clusterCounter;



	void OnEnable()
	{
		// Subscribing here and removing in OnDisable keeps a disabled spawner from reacting to the
		// static event.
		EndlessWaves.waveScriptEndOfWavesReached += callCoins;
	}

	void OnDisable()
	{
		EndlessWaves.waveScriptEndOfWavesReached -= callCoins;
	}


	void callCoins()
	{
		clusterCounter = 0;
		StartCoroutine(spawnCoins());
	}
	

	IEnumerator spawnCoins()
	{
		// The wait uses real time, so clusters keep coming even when Time.timeScale is zero. With
		// spawnRate 0.2 and 10 clusters, the run lasts about two seconds.
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(spawnRate));
		// play sfx
      	SoundManager.Instance.playSoundSFX(coinClusterBombSFX);
		
		// spawn effect
		Vector3 coinSpawnPos = new Vector3(Random.Range(gameObject.GetComponent<Collider>().bounds.min.x, gameObject.GetComponent<Collider>().bounds.max.x), Random.Range(gameObject.GetComponent<Collider>().bounds.min.y, gameObject.GetComponent<Collider>().bounds.max.y), gameObject.GetComponent<Collider>().bounds.center.z);
		spawnCoin(coinSpawnPos);
		clusterCounter++;

		Transform spawnEffect = PoolManager.Pools["effects"].Spawn(spawnEffectPrefab, coinSpawnPos, new Quaternion());
        spawnEffect.GetComponent<PowerupBubbleBehaviour>();

		// Each pass starts a new coroutine instead of looping. Because the check follows the
		// increment, coinClusters 10 gives exactly 10 clusters, and 0 or 1 still gives one.
		if(clusterCounter < coinClusters)
		{
			StartCoroutine(spawnCoins());
		}
	}

	public void spawnCoin(Vector3 coinSpawnPos)
	{
		for(int i = 0; i < coinsPerCluster; i++)
		{
			// spawn
			Transform coin = PoolManager.Pools["powerups"].Spawn(coinPrefab, coinSpawnPos, new Quaternion());

			// initialize behaviour script
			PowerupBubbleBehaviour powerupBubbleScript = coin.GetComponent<PowerupBubbleBehaviour>();
			Vector3 randomDirection = Vector3.up;
			// only random of this coin is part of a cluster
			if(coinsPerCluster > 1)
			{
				// x lies in [-1,1] and y in [0.5,1.2], so clustered coins fly upward and spread
				// sideways. A single coin goes straight up.
				randomDirection = new Vector3(Random.Range(-1f, 1f), Random.Range(0.5f, 1.2f), 0);
			}
			powerupBubbleScript.initialize(PowerupBubbleBehaviour.powerupType.coin, randomDirection);
		}
	}
}
