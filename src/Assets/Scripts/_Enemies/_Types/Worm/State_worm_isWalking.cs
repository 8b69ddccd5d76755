/*
 * Walks the worm along the spider spline: on entry it finds the nearest spline parameter and the
 * offset from it, so walking starts where the worm stands. Movement happens only between the walk
 * clip's walkStart and walkEnd frame events, and each walkStart also drops a random slime effect.
 * After a random delay between attackAfterMin and attackAfterMax it moves to anticipating unless
 * dead, and a level freeze switches to frozen with this state recorded.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class State_worm_isWalking : FSM_GameState {
	private FSM_StateManager fsmManager;
	private EnemyMain_Settings_Worm mainScript;
	private EnemyMain_Move_Worm moveScript;
	private bool canFreeze;
	private bool canWalk;
	
	public virtual void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Worm>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Worm>();
	}

	void Update() {
		setToFreeze();
		if (canWalk) {
			moveScript.animateAlongPath();
		}
	}

	private IEnumerator canFreezeAfter() {
		canFreeze = false;
		yield return new WaitForSeconds(Random.Range(0f, 1f));
		canFreeze = true;
	}
	
	public override void onActivate() {
		StartCoroutine(canFreezeAfter());
		StartCoroutine(canAnticipateAfter());
		mainScript.setAnimState(EnemyMain_Settings_Worm.animStates.isWalking);
		// This is set after setAnimState, which installs its own handler for the walking clip, so
		// this one wins.
		mainScript.animator.AnimationEventTriggered = callWalkEvent;
		mainScript.colliderObj.SetActive(true);
		
		moveScript.currentParam = moveScript.mainCurve.GetClosestPointParam(moveScript.transform.position, 10, 0, 1, 0.01f);
		
		Vector3 targetSplinePosi = (moveScript.mainCurve.GetPositionOnSpline(moveScript.currentParam));
		
		// Example: a worm at (100, 30, 0) with nearest spline point (100, 10, 0) gets an offset of
		// (0, 20, 0), kept for the whole walk.
		moveScript.offsetToCurve = moveScript.transform.position - targetSplinePosi;
	}
	
	private IEnumerator canAnticipateAfter() {
		yield return new WaitForSeconds(Random.Range(mainScript.attackAfterMin, mainScript.attackAfterMax));
		if (!mainScript.isDead) {
			fsmManager.changeState<State_worm_isAnticipating>();
		}
	}

	public void callWalkEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		tk2dSpriteAnimationFrame currentFrame = clip.GetFrame(frameNo);
		if (currentFrame.eventInfo == "walkStart") {
			Vector3 spawnPos = new Vector3(mainScript.transform.position.x, mainScript.transform.position.y + 20f, mainScript.transform.position.z + 5f);
				                               
			PoolManager.Pools["effects"].Spawn(mainScript.allSlimeGroundEffecs[Random.Range(0, mainScript.allSlimeGroundEffecs.Length)],
			                                   spawnPos, Quaternion.identity);
			canWalk = true;
		}
		if (currentFrame.eventInfo == "walkEnd") {
			canWalk = false;
		}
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
