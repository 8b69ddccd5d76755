/*
 * A player state that raises the gun on entry and reacts to the input flags set by
 * InputManagerANS. When firing is allowed, onActivate plays the pull-up sound and "PullUp" clip,
 * and the clip's completion moves to State_Harry_isIdle. Otherwise it switches to idle at once.
 * While the state is active, Update sends left or right input to walking with a facing and fire
 * input to shooting. Awake expects the FSM manager on the parent object and the controller and
 * movement scripts on the grandparent.
 */
using UnityEngine;
using Holoville.HOTween;

public class State_Harry_isIdleWithAim : FSM_GameState {
	FSM_StateManager fsmManager;
	HarryController harryCtrlScript;
	HarryMovement harryMoveScript;

	TriggerAmmo triggerScript;

	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager> ();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController> ();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement> ();

		triggerScript = harryCtrlScript.transform.GetComponentInChildren<TriggerAmmo> ();
	}


	void Update () {

		if (harryCtrlScript.inputScript.leftKeyIsDown) {
			callMoveLeft ();
		}

		if (harryCtrlScript.inputScript.rightKeyIsDown) {
			callMoveRight ();
		}

		if (harryCtrlScript.inputScript.fireIsDown) {
			callShootState ();
		}

	}

	void callMoveLeft() {
		// -1 on x and in setSpriteDirection both mean facing left.
		harryMoveScript.moveDirection = new Vector3 (-1f, 0f, 0f);
		fsmManager.changeState<State_Harry_isWalking> ();
		harryCtrlScript.setSpriteDirection (-1f);
	}

	void callMoveRight() {
		harryMoveScript.moveDirection = new Vector3 (1f, 0f, 0f);
		fsmManager.changeState<State_Harry_isWalking> ();
		harryCtrlScript.setSpriteDirection (1f);
	}

	void callShootState() {

		// Shooting also requires the level timer to still be running.
		if (UIManager.Instance.levelTimeHasFinished == false && harryCtrlScript.inputScript.canFire) {
			fsmManager.changeState<State_Harry_isShooting> ();
		}

	}

	void callAimAndIdleState () {
		fsmManager.changeState<State_Harry_isIdleWithAim> ();
	}

	void callIdleState() {
		fsmManager.changeState<State_Harry_isIdle> ();
	}

	public override void onActivate () {

		triggerScript.muzzleCharger.SetActive (false);

		harryCtrlScript.harryIsAnimated = false;
		harryCtrlScript.harryIsMoving = false;

		// Horizontal speed is zeroed so that no walking momentum carries into the idle state.
		harryMoveScript.currentXSpeed = 0f;

		if (harryCtrlScript.inputScript.canFire) {
			SoundManager.Instance.playSoundSFX (harryCtrlScript.audioPullUpGun, false, 0f, Vector3.zero);
			SpriteHelper.playClip (harryCtrlScript.currentMainAnimator, "PullUp");
			// The callback clears itself, so later clips on the same animator do not trigger this
			// state change again.
			harryCtrlScript.currentMainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
				fsmManager.changeState<State_Harry_isIdle> ();
				harryCtrlScript.currentMainAnimator.AnimationCompleted = null;
			};
		} else {
			fsmManager.changeState<State_Harry_isIdle> ();
		}
	}

	public override void onDeactivate () {

	}

}
