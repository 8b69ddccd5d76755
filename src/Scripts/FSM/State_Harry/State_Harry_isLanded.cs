/*
 * Plays the landing animation and then hands over to idle with aim, doing all its work on entry
 * because Update is empty. Entering hides the muzzle charger, clears the moving and animated flags
 * and zeroes horizontal speed, so Harry stops where he touched down.
 */
using UnityEngine;

public class State_Harry_isLanded : FSM_GameState {
	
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
		
	}

	public override void onActivate () {
		triggerScript.muzzleCharger.SetActive(false);

		harryCtrlScript.harryIsAnimated = false;
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0f;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Land");

		// Assigned with =, so it replaces any handler left from an earlier clip.
		harryCtrlScript.currentMainAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
		};
	}
	
	public override void onDeactivate () {
	}
}
