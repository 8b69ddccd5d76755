/*
 * Blob attack state. Each physics step it moves the boss itself and stores the per-step
 * displacement. Activation plays the anticipation clip with hasShotBullets held true; when that
 * clip ends, the flag clears and the attack clip starts, so the next Update fires every blob
 * spawner once with the set count and rate. When the attack clip ends, the boss relaunches with
 * ySpeed and returns to Bounce, and the handler clears; deactivation clears the flag and disables
 * the spawners.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class State_Boss01_isSpawningBlobs : FSM_GameState  {

	Enemy_BouncingBlob_Boss_01 baseScript;
	bool hasShotBullets = false;
	Vector3 posBefore;
	Vector3 posAfter;

	void Awake () {
		baseScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Boss_01>();
	}

	void FixedUpdate() {
      posBefore = transform.position;

		// is freeze spell active ?
		if(LevelManager.Instance.freezeIsOn) {
			baseScript.unFrozenState = this;
			baseScript.fsmManager.changeState<State_Boss01_isFrozen>();
		}
        baseScript.moveAlongX();
        baseScript.calcGravity();
        baseScript.moveAlongY();

      
      posAfter = transform.position;
      baseScript.currentVelocity = posAfter - posBefore;
	}

	void Update () {
		if(!hasShotBullets) {
			hasShotBullets = true;
			// Integer Random.Range excludes the length, so any index it gives is valid for a
			// non-empty array.
			SoundManager.Instance.playSoundSFX(baseScript.bossFireBlobSFX[Random.Range(0,baseScript.bossFireBlobSFX.Length)], false, 0.1f, transform.position);
			foreach(EnemyBulletSpawner bulletSpawnScript in baseScript.allBlobSpawners) {
				bulletSpawnScript.enabled = true;

				bulletSpawnScript.bulletsToSpawn = baseScript.blobsToSpawn;
				bulletSpawnScript.spawnRate = baseScript.blobsSpawnRate;
				bulletSpawnScript.initBulletShoot();
			}
		}
	}

	public override void onActivate() {
		// Held true so Update fires nothing during the anticipation clip.
		hasShotBullets = true;
		baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isAnticipating3);
		baseScript.animator.AnimationCompleted = (sprite, clip) => {
			hasShotBullets = false;
			baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isAttacking3);
			// The nested handler replaces the outer one, so each clip's end is handled only once.
			baseScript.animator.AnimationCompleted = (a, b) => {
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph(baseScript.getTopFloorPos(), baseScript.easeOutGraphY);
				baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isBouncing);
				baseScript.animator.AnimationCompleted = null;
			};
		};
	}

	public override void onDeactivate() {
		hasShotBullets = false;
		foreach(EnemyBulletSpawner bulletSpawnScript in baseScript.allBlobSpawners) {
			bulletSpawnScript.enabled = false;
		}
		StopAllCoroutines();
	}

  IEnumerator returnToBounceAnimAfter() {
		yield return new WaitForSeconds(baseScript.blobAnticipateFor);
		baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isBouncing);
	}

  IEnumerator stopAttackAfter() {
		yield return new WaitForSeconds(1.5f);
		hasShotBullets = false;
	}

  IEnumerator returnToBounceAfter() {
		yield return new WaitForSeconds(baseScript.blobAttackLastsFor);
		hasShotBullets = false;
		baseScript.fsmManager.changeState<State_Boss01_isBouncing>();
	}
}
