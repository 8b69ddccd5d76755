/*
 * A player state that holds the player still with the gun lowered. On entry it clears the
 * direction and fire flags, refreshes the fire button, marks the player as animated and grounded,
 * and plays "Idle_GunDown". Leaving the state clears the animated mark.
 */
using UnityEngine;
using Holoville.HOTween;

public class State_Harry_isIdleWithGunDown : FSM_GameState {
	FSM_StateManager fsmManager;
	HarryController harryCtrlScript;
	HarryMovement harryMoveScript;


	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager> ();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController> ();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement> ();
	}

	void Update () {

	}

	void callMoveLeft() {
		harryMoveScript.moveDirection = new Vector3 (-1f, 0f, 0f);
		fsmManager.changeState<State_Harry_isWalking> ();
		harryCtrlScript.setSpriteDirection (-1f);
	}

	void callMoveRight() {
		harryMoveScript.moveDirection = new Vector3 (1f, 0f, 0f);
		fsmManager.changeState<State_Harry_isWalking> ();
		harryCtrlScript.setSpriteDirection (1f);
	}

	public override void onActivate () {

		// The flags are cleared before harryIsAnimated is set. The release handlers in
		// InputManagerANS ignore input while the player is animated, so any held flag would
		// otherwise stay set.
		harryCtrlScript.inputScript.leftKeyIsDown = false;
		harryCtrlScript.inputScript.rightKeyIsDown = false;
		harryCtrlScript.inputScript.fireIsDown = false;

		UIManager.Instance.updateFireButton ();

		// harryIsAnimated blocks movement, shooting and flag changes in InputManagerANS.
		harryCtrlScript.harryIsAnimated = true;
		harryCtrlScript.harryIsGrounded = true;

		SpriteHelper.playClip (harryCtrlScript.currentMainAnimator, "Idle_GunDown");
	}

	public override void onDeactivate () {
		harryCtrlScript.harryIsAnimated = false;
	}
}
