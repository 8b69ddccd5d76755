/*
 * Handles the helping-to-revive pose in two-player play: Harry stands idle at depth 30 and can
 * kick. A kick comes from the fire key on release or from the device's first action on press, and
 * it also makes the other player's Harry play its getting-kicked clip. Left or right input leaves
 * the state, into the against-wall state if blocked and otherwise into shooting-and-running.
 * Leaving hides the revive button and sets depth to 31.
 */
using UnityEngine;

public class State_Harry_isHelpingToRevive : FSM_GameState {
	InputManagerANS inputScript;
	HarryController harryCtrlScript;
	HarryMovement harryMoveScript;

	FSM_StateManager fsmManager;

	void Awake () {

		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();

		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
	}

	bool isCallingKick = false;
	void Update () {
		if (harryCtrlScript.inputScript.leftKeyIsDown) {
			callMoveLeft();
		}

		if (harryCtrlScript.inputScript.rightKeyIsDown) {
			callMoveRight();
		}

		if (Input.GetKeyUp(inputScript.fire)) {
			callHarryKick();
		}


		if (inputScript.inputDevice != null) {
			if (inputScript.inputDevice.Action1.WasPressed) {
				callHarryKick();
			}
		}
	}

	void callHarryKick () {
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Kick");
		// The handler replaces any earlier one, plays Idle once the kick ends, then clears itself
		// so later clips don't fall back to Idle.
		harryCtrlScript.currentMainAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			MonoBehaviour.print("FINISHED KICKING");
			SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle");
			harryCtrlScript.currentMainAnimator.AnimationCompleted = null;
		};
		kickOtherHarry();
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

	void kickOtherHarry () {
		// Player 1 kicks the second player's controller; any other number kicks the first.
		if (harryCtrlScript.playerNumber == 1) {
			LevelManager.Instance.harryCtrlScript_2.playgettingKickedClip();
		} else {
			LevelManager.Instance.harryCtrlScript.playgettingKickedClip();
		}
	}

	public override void onActivate () {
		harryCtrlScript.triggerScript.deleteRailGun();
		harryCtrlScript.triggerScript.deleteGatlingIdleSound();
		// Only z changes; x and y stay where they are.
		harryCtrlScript.transform.position = new Vector3(harryCtrlScript.transform.position.x, harryCtrlScript.transform.position.y, 30);

		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle");
	}
	
	public override void onDeactivate () {
		harryCtrlScript.reviveButtonSprite.gameObject.SetActive(false);
		harryCtrlScript.transform.position = new Vector3(harryCtrlScript.transform.position.x, harryCtrlScript.transform.position.y, 31);
	}
}
