/*
 * Plays the spawn clip with the collider disabled. When the clip completes, it picks a random walk
 * direction, recentres the collider and switches to walking.
 */
using UnityEngine;

public class State_Spider_isSpawning : FSM_GameState
{
	[HideInInspector]
	public FSM_StateManager fsmManager;
	[HideInInspector]
	public EnemyMain_Settings_Spider mainScript;
	[HideInInspector]
	public EnemyMain_Move_Spider moveScript;


	public State_Spider_isSpawning()
	{

	}


	public virtual void Awake ()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Spider>();
	}



	public override void onActivate ()
	{
		mainScript.gameObject.transform.localScale = Vector3.one;

		mainScript.isInvincible = false;

		mainScript.colliderObj.GetComponent<Collider>().enabled = false;

		mainScript.animator.Play();
		mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isSpawning);
		
		// The handler clears itself after running, so later clips on this animator do not trigger
		// the switch to walking again.
		mainScript.animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
		{
			moveScript.calcRandDirection();
			mainScript.colliderObj.transform.localPosition = Vector3.zero;
			fsmManager.changeState<State_Spider_isWalking>();
			mainScript.animator.AnimationCompleted = null;
		};
	}
	

	public override void onDeactivate ()
	{
		// Re-enables the collider that onActivate turned off, whichever state follows.
		mainScript.colliderObj.GetComponent<Collider>().enabled = true;
	}
}
