/*
 * Plays a single volcano burst at this object's position. initialize raises the object and starts
 * a timed sequence that shows the burst clip and briefly enables a collider. The sequence also
 * shakes the camera, starts both particle systems and arms every listed bullet spawner with this
 * object's rate, count and speed. The object returns itself to the "enemies" pool when the burst
 * clip completes, so its lifetime follows that clip and not the coroutine's waits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class VolcanoExplosionBehaviour : MonoBehaviour {
	public List<Transform> allVolcanoPositions;
	public float minSpawnTime = 5f, maxSpawnTime = 10f, shakePower = 80f, shakeTime = .3f, bulletsSpawnRate = 0.2f, bulletsSpeed = 500f;
	public int bulletsAmount = 1;
	public tk2dSpriteAnimator anticipationAnim, burstAnim;
	public Transform fireBallCreatorPrefab;
	public ParticleSystem particlesBottom, particlesTop;
	public GameObject colliderObj;
	public EnemyBulletSpawner[] allBulletSpawners;
	
	public void initialize(){
		transform.position = new Vector3(transform.position.x, transform.position.y + 300f, transform.position.z);	//offset it a bit so it has time to shake
		StartCoroutine(spawnVolcanoAfter());
	}

	IEnumerator spawnVolcanoAfter(){
		//activate the burst animator
		burstAnim.gameObject.SetActive(true);
		colliderObj.SetActive(true);
		
		SpriteHelper.playClip(burstAnim, "Lava_Burst");
		// Clears itself after firing so the handler does not stay attached to the animator.
		burstAnim.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
			destroyVolcano();
			burstAnim.AnimationCompleted = null;
		};
		
		//shake the cam away
		CameraShake.Instance.startShake(new Vector3(shakePower, shakePower, shakePower), shakeTime);
		yield return new WaitForSeconds(0.01f);
		
		particlesBottom.gameObject.SetActive(true);
		particlesBottom.Play();
		
		//spawn the bullets
		foreach(EnemyBulletSpawner spawnScript in allBulletSpawners){
			spawnScript.gameObject.SetActive(true);
			// These fields are set before initBulletShoot, which resets the counter, so each
			// spawner fires bulletsAmount new bullets.
			spawnScript.spawnRate = bulletsSpawnRate;
			spawnScript.bulletsToSpawn = bulletsAmount;
			spawnScript.bulletsSpeed = bulletsSpeed;

			spawnScript.initBulletShoot();
		}
		
		yield return new WaitForSeconds(0.2f);
		particlesTop.gameObject.SetActive(true);
		particlesTop.Play();
		
		yield return new WaitForSeconds(0.2f);
		
		//turn off the collider
		colliderObj.SetActive(false);
		yield return new WaitForSeconds(4f);
	}

	void destroyVolcano(){
		PoolManager.Pools["enemies"].Despawn(transform);
	}
}
