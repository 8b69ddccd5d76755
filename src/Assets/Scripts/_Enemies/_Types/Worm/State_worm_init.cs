/*
 * Entry state of a worm's state machine: it refills energy, resets the falling speed and gravity
 * used by the dropping state, tags the collider as an enemy, tints the sprite black and moves
 * straight on to spawning.
 */
using UnityEngine;

public class State_worm_init : FSM_GameState {
	private FSM_StateManager fsmManager;
	private EnemyMain_Settings_Worm mainScript;
	private EnemyMain_Move_Worm moveScript;

	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Worm>();
	}

	public override void onActivate() {
		mainScript.currentEnergyLevel = mainScript.energyLevel;
		moveScript.currentYSpeed = 0f;
		moveScript.currentDroppingGravity = mainScript.droppingSpeed;
		mainScript.colliderObj.tag = "enemy";
		mainScript.animator.Sprite.color = new Color(0f, 0f, 0f, 1f);
		fsmManager.changeState<State_worm_isSpawning>();
	}

	public override void onDeactivate() {
	}
}
