/*
 * Sends a worm falling: it is made dead and invincible, its collider is disabled and its death
 * clip starts. Each physics step it tumbles about x at 50 degrees per second in a random direction
 * while falling ever faster.
 */
using UnityEngine;

public class State_worm_isDropping : FSM_GameState {
	private EnemyMain_Settings_Worm mainScript;
	private EnemyMain_Move_Worm moveScript;
	private int randRotDir = 1;
	
	void Awake() {
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Worm>();
	}

	void FixedUpdate() {
		mainScript.transform.Rotate(Vector3.right, 50f * Time.fixedDeltaTime * randRotDir );
		applyGravity();
	}
	
	public override void onActivate() {
		mainScript.isInvincible = true;
		mainScript.callExtraWaves(0);
		int randRotNumber = Random.Range(0,2);
		if (randRotNumber == 0) {
			randRotDir = -1;
		}
		mainScript.isDead = true;
		mainScript.colliderObj.GetComponent<Collider>().enabled = false;
		mainScript.setAnimState(EnemyMain_Settings_Worm.animStates.isDying);
		mainScript.animator.Sprite.color = new Color(0f, 0f, 0f, 1f);
	}
	
	public override void onDeactivate() {
		
	}

	private void applyGravity() {
		// Gravity grows by droppingSpeedMult each step; with 20 and 1.02 the speed is -20.4 after
		// one step and -41.208 after two.
		moveScript.currentDroppingGravity *= mainScript.droppingSpeedMult;
		moveScript.currentYSpeed -= moveScript.currentDroppingGravity;
		moveScript.transform.position = new Vector3(moveScript.transform.position.x,
		                                            moveScript.transform.position.y + moveScript.currentYSpeed * Time.fixedDeltaTime,
		                                            moveScript.transform.position.z);
	}
	
}
