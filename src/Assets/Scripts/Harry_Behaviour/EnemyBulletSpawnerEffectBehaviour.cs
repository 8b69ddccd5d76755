/*
 * While this object is enabled, repeatedly spawns a pooled sprite effect at its position plus an
 * offset. Each cycle waits spawnRate seconds and spawns from the "effects" pool, optionally
 * parenting the effect here. It plays the named clip from frame 0 and despawns the effect when the
 * clip ends. It then starts the next cycle; OnDisable stops the chain.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EnemyBulletSpawnerEffectBehaviour : MonoBehaviour 
{
	public float spawnRate = 0.1f;
	public Transform effectPrefab;
	public Vector3 effectPosOffset;
	public Vector3 effectRot;
	public string clipName;
	public bool parentToThis;
	
	void OnEnable()
	{
		StartCoroutine(replayAnimAfter());
	}
	
	IEnumerator replayAnimAfter()
	{
		yield return new WaitForSeconds(spawnRate);
		
		Vector3 spawnPos = new Vector3(transform.position.x + effectPosOffset.x, 
		                               transform.position.y + effectPosOffset.y,
		                               transform.position.z + effectPosOffset.z);
		
		tk2dSpriteAnimator anim = PoolManager.Pools["effects"].Spawn(effectPrefab, spawnPos , Quaternion.Euler(effectRot)).GetComponent<tk2dSpriteAnimator>();
		if(parentToThis)
		{
			anim.transform.parent = transform;
		}
		anim.PlayFromFrame(clipName, 0);
		
		// The handler clears itself after despawning, so a reused pooled animator does not run it
		// again.
		anim.AnimationCompleted = delegate(tk2dSpriteAnimator A1, tk2dSpriteAnimationClip A2) 
		{	
			PoolManager.Pools["effects"].Despawn(anim.transform);
			anim.AnimationCompleted = null;
		};
		
		StartCoroutine(replayAnimAfter());
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
}
