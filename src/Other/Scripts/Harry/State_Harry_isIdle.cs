/*
 * Keeps Harry standing still and turns input into the next state. A direction key sends him to
 * walking, facing that way. Fire sends him to shooting, but only while the level time has not run
 * out and firing is allowed. On entry it hides the muzzle charger, zeroes horizontal speed, sets
 * vertical speed to gravity and picks the idle clip by whether he can fire.
 */
using UnityEngine;
using PathologicalGames;

public class State_Harry_isIdle : FSM_GameState {
	
	private FSM_StateManager fsmManager;
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
    private TriggerAmmo triggerScript;
  
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
        triggerScript = harryCtrlScript.transform.GetComponentInChildren<TriggerAmmo>();
	}

	void Update() {

		// All three checks run each frame, so holding a key and fire together requests walking and
		// then shooting, with shooting last; with both direction keys held, right is set last.
		if (harryCtrlScript.inputScript.leftKeyIsDown) {
			callMoveLeft();
		}

		if (harryCtrlScript.inputScript.rightKeyIsDown) {
			callMoveRight();
		}

		if (harryCtrlScript.inputScript.fireIsDown) {
            callShootState();
        }
	}

	void callMoveLeft() {
		harryMoveScript.moveDirection = new Vector3(-1, 0, 0);
		fsmManager.changeState<State_Harry_isWalking>();
		harryCtrlScript.setSpriteDirection(-1);
	}

	void callMoveRight() {
		harryMoveScript.moveDirection = new Vector3(1, 0, 0);
		fsmManager.changeState<State_Harry_isWalking>();
		harryCtrlScript.setSpriteDirection(1);
	}

	void callShootState() {

		if (UIManager.Instance.levelTimeHasFinished == false && harryCtrlScript.inputScript.canFire ) {
            fsmManager.changeState<State_Harry_isShooting>();
        }

	}
    
	public override void onActivate() {

        triggerScript.muzzleCharger.SetActive(false);

		harryCtrlScript.harryIsAnimated = false;
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0;
		harryMoveScript.currentYSpeed = harryMoveScript.gravity;

        // When firing is not allowed the gun-down idle plays, matching callShootState refusing to
        // shoot.
        if (harryCtrlScript.inputScript.canFire)
        {
            SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle");
        }
        else
        {
            SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle_GunDown");
        }


	}

	public override void onDeactivate() {

	}
}
