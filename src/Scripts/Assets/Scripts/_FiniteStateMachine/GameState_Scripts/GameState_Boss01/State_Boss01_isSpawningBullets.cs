/*
 * Bullet attack state. Like the other attack states, it moves the boss itself each physics step
 * and stores the displacement. Activation plays the anticipation clip and holds hasShotBullets
 * true until that clip ends; then the attack clip starts, and the next Update turns on and
 * configures every boss bullet spawner once. Update relaunches the boss with ySpeed and returns to
 * Bounce once the first spawner can shoot and has counted bulletsAmount bullets; deactivation
 * disables those spawners and zeroes their counters.
 */
using UnityEngine;
using PathologicalGames;

public class State_Boss01_isSpawningBullets : FSM_GameState  {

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
			SoundManager.Instance.playSoundSFX(baseScript.bossFireSFX[Random.Range(0,baseScript.bossFireSFX.Length)], false, 0.1f, transform.position);
			foreach(EnemyBulletSpawner bulletSpawnScript in baseScript.allBossBulletSpawners) {
				bulletSpawnScript.gameObject.SetActive(true);
				bulletSpawnScript.enabled = true;

				bulletSpawnScript.bulletsToSpawn = baseScript.bossBulletsAmount;
				bulletSpawnScript.spawnRate = baseScript.bossBulletsSpawnRate;
				bulletSpawnScript.bulletsSpeed = baseScript.bossBulletsSpeed;
				bulletSpawnScript.rotationSpeed = baseScript.bossBulletsSpawnerRotSpeed;
				bulletSpawnScript.initBulletShoot();
			}
		}
		// Only the first spawner's counter is checked; onDeactivate zeroes it, so each activation
		// counts from the start.
		if(baseScript.allBulletSpawners[0].canShootBullets && baseScript.allBulletSpawners[0].bulletCounter >= baseScript.bulletsAmount) {
			baseScript.currentYSpeed = baseScript.ySpeed;

			baseScript.setMotionSpeedGraph(baseScript.getTopFloorPos(), baseScript.easeOutGraphY);
	  		baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isBouncing);
		}
	}

	public override void onActivate() {
		// Held true so Update fires nothing until the anticipation clip ends.
		hasShotBullets = true;
		baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isAnticipating2);
		baseScript.animator.AnimationCompleted = (sprite, clip) => {
			baseScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isAttacking2);
			hasShotBullets = false;
			baseScript.animator.AnimationCompleted = null;
		};
	}

	public override void onDeactivate() {
		hasShotBullets = false;
		foreach(EnemyBulletSpawner bulletSpawnScript in baseScript.allBulletSpawners) {
			bulletSpawnScript.enabled = false;
			bulletSpawnScript.bulletCounter = 0;
		}
		StopAllCoroutines();
	}
}
