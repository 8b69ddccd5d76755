/*
 * Fires the worm's attack: after a short pause it plays the attack sound, puffs smoke at the first
 * bullet spawner and has every spawner shoot with the worm's bullet settings, then returns to
 * walking 0.3 seconds later. A level freeze switches to frozen with this state recorded;
 * onDeactivate stops the coroutine, so returning from freeze runs the whole attack again.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class State_worm_isAttacking : FSM_GameState {
	private FSM_StateManager fsmManager;
	private EnemyMain_Settings_Worm mainScript;
	
	public virtual void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
	}

	void Update() {
		setToFreeze();
	}
	
	public override void onActivate() {
		mainScript.setAnimState(EnemyMain_Settings_Worm.animStates.isAttacking);
		StartCoroutine(doAttack());
	}

	private IEnumerator doAttack() {
		yield return new WaitForSeconds(0.05f);
		if (mainScript.audioAttack != null) {
			SoundManager.Instance.playSoundSFX(mainScript.audioAttack, false);
		}
		// Index 0 is read, so allBulletSpawners needs at least one entry.
		PoolManager.Pools["effects"].Spawn(mainScript.smokeAttackEffect, mainScript.allBulletSpawners[0].transform.position, Quaternion.identity);
		foreach (EnemyBulletSpawner spawnScript in mainScript.allBulletSpawners) {
			spawnScript.gameObject.SetActive(true);
			spawnScript.spawnRate = mainScript.bulletsSpawnRate;
			spawnScript.bulletsToSpawn = mainScript.bulletsAmount;
			spawnScript.bulletsSpeed = mainScript.bulletsSpeed;
			spawnScript.bulletsDamage = mainScript.bulletsDamagePower;
			spawnScript.initBulletShoot(false);
		}
		yield return new WaitForSeconds(0.3f);
		fsmManager.changeState<State_worm_isWalking>();
	}

	private void setToFreeze() {
		if (LevelManager.Instance.freezeIsOn) {
			mainScript.unFrozenState = this;
			fsmManager.changeState<State_worm_isFrozen>();
		}
	}
	
	public override void onDeactivate() {
		StopAllCoroutines();
	}
}
