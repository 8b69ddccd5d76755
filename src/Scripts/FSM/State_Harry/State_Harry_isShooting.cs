/*
 * Keeps Harry shooting while standing. Each frame it fires through TriggerAmmo, sends left or
 * right input into running or the against-wall state, and drops to idle once fire is released. In
 * single player all of this waits while paused or after the level timer ends. In two-player, a
 * helping Harry doesn't fire and uses fire input to kick instead; a non-helping Harry behaves as
 * in single player, without the pause and timer checks.
 */
using UnityEngine;

public class State_Harry_isShooting : FSM_GameState {
	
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

	
	void Update () {

		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			if (!SettingsManager.Instance.pauseIsOn && 
			    !(UIManager.Instance.levelTimeHasFinished)) {
				triggerScript.fireInit();

				if (harryCtrlScript.inputScript.leftKeyIsDown) {
					callMoveLeft();
				}
				
				if (harryCtrlScript.inputScript.rightKeyIsDown) {
					callMoveRight();
				}
				
				if (!harryCtrlScript.inputScript.fireIsDown) {
					callIdleState();
				}
			}
		}

		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			// While helping, the keyboard kick fires on key release and the device kick on Action1
			// release.
			if (harryCtrlScript.isHelping) {
				if (harryCtrlScript.inputScript.leftKeyIsDown) {
					callMoveLeft();
				}
				
				if (harryCtrlScript.inputScript.rightKeyIsDown) {
					callMoveRight();
				}

				if (Input.GetKeyUp(harryCtrlScript.inputScript.fire)) {
					harryCtrlScript.callHarryKick();
				}
				
				if (harryCtrlScript.inputScript.inputDevice != null) {
					if (harryCtrlScript.inputScript.inputDevice.Action1.WasReleased) {
						harryCtrlScript.callHarryKick();
					}
				}
			} else {
				triggerScript.fireInit();
				
				if (harryCtrlScript.inputScript.leftKeyIsDown) {
					callMoveLeft();
				}
				
				if (harryCtrlScript.inputScript.rightKeyIsDown) {
					callMoveRight();
				}
				
				if (!harryCtrlScript.inputScript.fireIsDown) {
					callIdleState();
				}
			}
		}
	}
	
	void callMoveLeft () {
		if (harryMoveScript.isAgainstWallBool) {
			fsmManager.changeState<State_Harry_isAgainstWall>();
		} else {
			harryMoveScript.moveDirection = new Vector3(-1f, 0f, 0f);
			fsmManager.changeState<State_Harry_isShootingAndRunning>();
			harryCtrlScript.setSpriteDirection(-1f);
		}
	}
	
	void callMoveRight () {
		if (harryMoveScript.isAgainstWallBool) {
			fsmManager.changeState<State_Harry_isAgainstWall>();
		} else {
			harryMoveScript.moveDirection = new Vector3(1f, 0f, 0f);
			fsmManager.changeState<State_Harry_isShootingAndRunning>();
			harryCtrlScript.setSpriteDirection(1f);
		}
	}

	void callIdleState () {
		// Unlike the move paths, which leave the trigger alone, going idle first calls
		// releaseFireInit.
		triggerScript.releaseFireInit();

		fsmManager.changeState<State_Harry_isIdle>();
	}

	public override void onActivate () {

		// Only the rail gun gets a charge clip on entry; other weapons keep their current clip.
		if (harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun) {
			SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Charge_Weapon");
		}


		// Stamped on entry, before any Update of this state has called fireInit.
		triggerScript.currentTime = Time.time;
	}
	
	public override void onDeactivate () {
		harryCtrlScript.harryIsFiring = false;
	}
}
