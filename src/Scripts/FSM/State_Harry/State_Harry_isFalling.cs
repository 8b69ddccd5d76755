/*
 * Drives Harry while he is airborne. Each frame it checks whether he is within the collision
 * tolerance of the ground and, if so, requests the landed state. Left or right input steers him
 * and flips the sprite, he moves at factor 0.5, and gravity is then added to his vertical speed.
 * Entering seeds both speeds and starts the fall animation; leaving only clears the moving flag.
 */
using UnityEngine;

public class State_Harry_isFalling : FSM_GameState {
	
	private FSM_StateManager fsmManager;
	
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
	}

	void Update () {
		if (harryMoveScript.getDistToGround() < harryMoveScript.charCollScript.collisionTolerance) {
			fsmManager.changeState<State_Harry_isLanded>();
		}
		if (SettingsManager.Instance.pauseIsOn) {
			harryMoveScript.moveDirection = Vector3.zero;
		}
		if (harryCtrlScript.inputScript.leftKeyIsDown) {
			harryMoveScript.moveDirection = new Vector3(-1f, 0f, 0f);
			harryCtrlScript.setSpriteDirection(-1f);
		}
		
		if (harryCtrlScript.inputScript.rightKeyIsDown) {
			harryMoveScript.moveDirection = new Vector3(1f, 0f, 0f);
			harryCtrlScript.setSpriteDirection(1f);
		}

		harryMoveScript.moveCharacter(0.5f);
		
		applyGravity();


	}
	
	public void applyGravity () {
		// Gravity is added after the move, so this frame's speed change only reaches moveCharacter
		// on the next frame.
		harryMoveScript.currentYSpeed += harryMoveScript.gravity * Time.deltaTime;
	}

	public override void onActivate () {
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		// The fall starts with the gravity value itself as vertical speed, not zero.
		harryMoveScript.currentYSpeed = harryMoveScript.gravity;


		harryCtrlScript.playFall();

		harryCtrlScript.harryIsMoving = true;
		harryCtrlScript.harryIsAnimated = false;

	}
	
	public override void onDeactivate () {
		harryCtrlScript.harryIsMoving = false;
	}
}
