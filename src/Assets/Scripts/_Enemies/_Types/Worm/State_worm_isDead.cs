/*
 * Marks the worm dead, plays its death animation, which destroys the enemy, and hides its
 * collider.
 */
using UnityEngine;

public class State_worm_isDead : FSM_GameState {
	private EnemyMain_Settings_Worm mainScript;

	void Awake() {
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
	}

	public override void onActivate() {
		mainScript.isDead = true;
		mainScript.playDeathAnim();
		mainScript.colliderObj.SetActive(false);
	}

	public override void onDeactivate() {
	}
}
