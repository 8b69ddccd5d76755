/*
 * Moves Harry left or right from held keys while collecting coins, applying the speed-up
 * multiplier from SettingsManager on entry. Against a wall it only plays the against-wall
 * animation. With no key held it stops him in place and plays the gun-down idle without leaving
 * the state. Pausing requests the idle state.
 */
using UnityEngine;

public class State_Harry_isCollectingCoins : FSM_GameState {

	private FSM_StateManager fsmManager;
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
	private InputManagerANS inputScript;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
	}

	void Update() {

		if (SettingsManager.Instance.pauseIsOn) {
			harryMoveScript.moveDirection = Vector3.zero;
			// The idle switch is requested, but the rest of Update still runs this frame.
			fsmManager.changeState<State_Harry_isIdle>();
		}

		if(harryMoveScript.isAgainstWallBool) {
			
			harryCtrlScript.playAgainstWall();

		} else {

			if (inputScript.leftKeyIsDown) {
				harryMoveScript.moveDirection = new Vector3(-1, 0, 0);
				harryCtrlScript.setSpriteDirection(-1);
			}
			// Right is checked last, so with both keys held he faces and moves right.
			if (inputScript.rightKeyIsDown) {
				harryMoveScript.moveDirection = new Vector3(1, 0, 0);
				harryCtrlScript.setSpriteDirection(1);
			}
				
			harryMoveScript.moveCharacter(1);

			// This runs on every frame that no key is held, calling playClip again and zeroing the
			// speed each time.
			if (!inputScript.leftKeyIsDown && !inputScript.rightKeyIsDown) {
				callAimAndIdleState();
			}
		}
	}

	void callAimAndIdleState() {

        SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle_GunDown");
        harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0;

	}

	public override void onActivate() {

		harryCtrlScript.reversedSpeedMultiplier = SettingsManager.Instance.speedUpMultiplier;
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryCtrlScript.playMove();
		harryCtrlScript.harryIsMoving = true;
		harryCtrlScript.harryIsAnimated = false;

	}

	public override void onDeactivate() {
		harryCtrlScript.harryIsMoving = false;
	}
}
