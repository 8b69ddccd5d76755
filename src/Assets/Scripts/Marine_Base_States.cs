/*
 * Two states for a marine's state machine. Each finds its Marine_Base on its grandparent transform
 * and its FSM_StateManager on its parent. The init state either plays the gun-draw clip and
 * switches to running with Harry when the clip completes, or goes straight to the
 * attached-to-spitter state. That state switches to frozen while freeze is on, and detaches and
 * drops the marine once the spitter's energy reaches zero or less.
 */
using UnityEngine;

public class State_Marine_init : FSM_GameState {
	
	private Marine_Base baseScript;
	private FSM_StateManager fsmManager;
	
	private void Awake() {
		this.baseScript = base.transform.parent.parent.GetComponent<Marine_Base> ();
		this.fsmManager = base.transform.parent.GetComponent<FSM_StateManager> ();

	}
	
	public override void onActivate() {
		baseScript.canFire = false;

		if (baseScript.currentSpawnMode == Marine_Base.spawnModes.runningIn) {
				baseScript.charCollScript.enabled = true;
				baseScript.setAnimState (Marine_Base.animStates.isPullingOutGun);
				// The callback clears itself after changing state, so later clips on this animator
				// do not trigger the switch again.
				baseScript.mainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
					fsmManager.changeState<State_Marine_isRunningWithHarry> ();
					baseScript.mainAnimator.AnimationCompleted = null;
				};
		}

		if (baseScript.currentSpawnMode == Marine_Base.spawnModes.flyingIn) {
			fsmManager.changeState<State_Marine_isAttachedToAcidSpitter>();
		}
	}
	
	public override void onDeactivate() {}
}

public class State_Marine_isAttachedToAcidSpitter : FSM_GameState {
	
	private FSM_StateManager fsmManager;
	private Marine_Base baseScript;

	
	private void Awake() {
		this.baseScript = base.transform.parent.parent.GetComponent<Marine_Base> ();
		this.fsmManager = base.transform.parent.GetComponent<FSM_StateManager> ();
	}
	
	private void Update() {
					if(LevelManager.Instance.freezeIsOn){
						// Both checks run in the same frame, so a marine can be sent to frozen and
						// then to dropping during one Update.
						baseScript.unFrozenState = this;
						fsmManager.changeState<State_Marine_isFrozen>();
					}
		     if (baseScript.attachedAcidSpitterScript.currentEnergyLevel <= 0) {
						// The marine is unparented first, so it no longer moves with its parent
						// while dropping.
						baseScript.transform.parent = null;
						baseScript.attachedAcidSpitterScript = null;
						fsmManager.changeState<State_Marine_isDropping> ();
				

				}
	}
	
	public override void onActivate() {
	}
	
	public override void onDeactivate() {}
}
