/*
 * Knocks Harry back after an enemy hit. On entry it removes the rail gun, records the start time
 * and plays the hit clip. Each frame it then moves the character controller along pushDirection
 * until the configured push time has passed, and then returns to idle with aim.
 */
using UnityEngine;

public class State_Harry_isPushed : FSM_GameState {
	
	private FSM_StateManager fsmManager;
	
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;

	private float startTime;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
	}
	
	void Update () {
		// E.g. entry at 10.0 s with a push time of 0.3 pushes every frame up to 10.3 s, then
		// switches state.
		if (Time.timeSinceLevelLoad <= startTime + SettingsManager.Instance.harryEnemyHitPushTime) {
			harryMoveScript.characterController.Move(harryMoveScript.pushDirection * SettingsManager.Instance.harryEnemyHitPushSpeed * harryCtrlScript.reversedSpeedMultiplier * Time.deltaTime);						  
		} else {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
		}
	}
	
	public override void onActivate () {
		harryCtrlScript.triggerScript.deleteRailGun();
		startTime = Time.timeSinceLevelLoad;
		harryCtrlScript.harryIsPushed = true;
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "HitLeft");
	}
	
	public override void onDeactivate () {
		harryCtrlScript.harryIsPushed = false;
	}
}
