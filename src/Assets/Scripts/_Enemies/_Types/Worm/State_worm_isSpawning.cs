/*
 * Plays the worm's spawn clip with its collider off; when the clip ends it sets the walking
 * direction from the sprite's x scale (-1 or 1, as set at spawn), recentres the collider and moves
 * to walking.
 */
using UnityEngine;

public class State_worm_isSpawning : FSM_GameState {
	private FSM_StateManager fsmManager;
	private EnemyMain_Settings_Worm mainScript;
	private EnemyMain_Move_Worm moveScript;

	public virtual void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Worm>();
	}
	
	public override void onActivate() {
		mainScript.isInvincible = false;
		// The collider stays off for the whole clip and is turned back on in onDeactivate.
		mainScript.colliderObj.GetComponent<Collider>().enabled = false;
		mainScript.animator.Play();
		mainScript.setAnimState(EnemyMain_Settings_Worm.animStates.isSpawning);
        mainScript.animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
        {
            moveScript.setMoveDir((int)mainScript.animator.Sprite.scale.x);
            mainScript.colliderObj.transform.localPosition = Vector3.zero;
            fsmManager.changeState<State_worm_isWalking>();
            mainScript.animator.AnimationCompleted = null;
        };
	}
	
	public override void onDeactivate() {
		mainScript.colliderObj.GetComponent<Collider>().enabled = true;
	}
}
