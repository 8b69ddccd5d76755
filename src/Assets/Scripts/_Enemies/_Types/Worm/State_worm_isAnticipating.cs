/*
 * Plays the worm's anticipation clip and moves to attacking when it completes, clearing that
 * one-shot handler. Every frame it checks the level freeze and, if set, records itself as the
 * state to return to and switches to frozen.
 */
using UnityEngine;

public class State_worm_isAnticipating : FSM_GameState {
	private FSM_StateManager fsmManager;
	private EnemyMain_Settings_Worm mainScript;
	
	public virtual void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
	}

	void Update() {
		setToFreeze();
	}
	
	public override void onActivate() {
		mainScript.setAnimState(EnemyMain_Settings_Worm.animStates.isAnticipating);
        mainScript.animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
        {
            fsmManager.changeState<State_worm_isAttacking>();
            mainScript.animator.AnimationCompleted = null;
        };
	}

	private void setToFreeze() {
		if (LevelManager.Instance.freezeIsOn) {
			mainScript.unFrozenState = this;
			fsmManager.changeState<State_worm_isFrozen>();
		}
	}
	
	public override void onDeactivate() {
	}
}
