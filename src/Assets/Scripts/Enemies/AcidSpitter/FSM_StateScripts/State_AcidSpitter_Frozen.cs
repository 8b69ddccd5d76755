/*
 * Holds the acid spitter still while the level freeze is on. Entering swaps to the freeze sprite,
 * halves energy and disables movement. Once the freeze ends, it spawns an unfreeze effect from the
 * "effects" pool, restores energy and returns to whichever of the follow or attacking states
 * stored itself in unFrozenState.
 */
using UnityEngine;

public class State_AcidSpitter_Frozen : State_GEN_frozen {
	
	void Update() {
		if (!LevelManager.Instance.freezeIsOn) {
			PathologicalGames.SpawnPool effectsPool = PathologicalGames.PoolManager.Pools["effects"];
			effectsPool.Spawn(enemyScript.unFreezeHitTrans, this.enemyScript.animator.transform.position, new Quaternion(0,0,0,0));
			enemyScript.currentEnergyLevel = enemyScript.energyLevelBeforeFreeze;
			
			// Types are compared exactly, so unFrozenState must be one of these two classes for a
			// transition to happen.
			if (this.enemyScript.unFrozenState.GetType() == typeof(State_AcidSpitter_Follow)) {
				fsmManager.changeState<State_AcidSpitter_Follow>();	
			}
			
			if (this.enemyScript.unFrozenState.GetType() == typeof(State_AcidSpitter_isAttacking)) {
				fsmManager.changeState<State_AcidSpitter_isAttacking>();	
			}
		}
	}
	

	
	public override void onActivate() {
		print ("now freezing enemy");
		enemyScript.StopAllCoroutines();
		
		enemyScript.moveScript.enabled = false;
		enemyScript.spawnScript.gameObject.SetActive(false);
		enemyScript.colliderObj.SetActive(true);
		enemyScript.colliderObj.GetComponent<Collider>().enabled = true;

		enemyScript.freezeAnimator.gameObject.SetActive(true);
		enemyScript.animator.gameObject.SetActive(false);

		enemyScript.freezeAnimator.Sprite.scale = enemyScript.animator.Sprite.scale;
		
		// Energy is saved before halving so Update can restore it: 40 becomes 20 while frozen and
		// 40 again afterwards.
		enemyScript.energyLevelBeforeFreeze = enemyScript.currentEnergyLevel;
		enemyScript.currentEnergyLevel = enemyScript.currentEnergyLevel / 2.0f;
		
		moveScript.hoverAnimClip.enabled = false;
	}

	
	public override void onDeactivate() {
		enemyScript.freezeAnimator.gameObject.SetActive(false);
		enemyScript.animator.gameObject.SetActive(true);
		moveScript.hoverAnimClip.enabled = true;
		enemyScript.moveScript.enabled = true;
		enemyScript.spawnScript.gameObject.SetActive(false);
	}
	
}
