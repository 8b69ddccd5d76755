/*
 * Plays the acid spitter's lunge. A normalized progress value climbs by attackSpeedY per second;
 * it drives height through the product of two curves and forward speed through one of them, and at
 * 1 it returns control to the follow state. Timed coroutines switch the animation to anticipation,
 * attack and recovery. If the freeze starts mid-lunge, progress is saved, and hadBeenFrozen tells
 * onActivate to resume rather than restart.
 */
using UnityEngine;
using System.Collections;

public class State_AcidSpitter_isAttacking : FSM_GameState {
	[HideInInspector]
	public EnemyMain_Move_AcidSpitter moveScript;
	[HideInInspector]
	public EnemyMain_Settings_AcidSpitter enemyScript;
	[HideInInspector]
	public FSM_StateManager fsmManager;

	private float currentLerpValueY;
	private Vector3 currentYSourcePos;
	
	private float frozenAtLerpValue;
	
	void Awake () {
		moveScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Move_AcidSpitter>();
		enemyScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_AcidSpitter>();
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
	}
	
	void Update () {
		if (LevelManager.Instance.freezeIsOn) {
			frozenAtLerpValue = currentLerpValueY;
			moveScript.hadBeenFrozen = true;
			moveScript.pauseAnimClip();
			enemyScript.unFrozenState = this;
			StopAllCoroutines();
			fsmManager.changeState<State_AcidSpitter_Frozen>();
		}
		
		float newHeight = this.transform.position.y;
		
		// Progress reaches 1 after 1/attackSpeedY seconds, so attackSpeedY 0.5 gives a two-second
		// lunge.
		currentLerpValueY += Time.deltaTime * enemyScript.attackSpeedY;
		
		
		float curvePosY = enemyScript.speedIncreaseCurve.Evaluate(currentLerpValueY);
		// Height is measured from the position at the start of the lunge; a resumed lunge keeps
		// that start, since currentYSourcePos is not reset on that path.
		newHeight = currentYSourcePos.y + enemyScript.attackHeightDistance * curvePosY * enemyScript.attackCurve.Evaluate(currentLerpValueY);
		moveScript.transform.position = new Vector3 (moveScript.transform.position.x, newHeight, moveScript.transform.position.z);
		
		
		// move forward:
		moveScript.transform.Translate(new Vector3(moveScript.acidSpitterMoveDirection.x, 0, 0) * enemyScript.attackSpeedX * curvePosY * Time.deltaTime);
		

		if (currentLerpValueY >= 1) {
			fsmManager.changeState<State_AcidSpitter_Follow>();
		}
		
		enemyScript.lookAtMoveDir();
	}
	
	public override void onActivate () {
		enemyScript.freezeAnimator.gameObject.SetActive(false);
		enemyScript.animator.gameObject.SetActive(true);
		
		if (moveScript.hadBeenFrozen) {
			enemyScript.spawnScript.gameObject.SetActive(false);
			currentLerpValueY = frozenAtLerpValue;
			moveScript.hadBeenFrozen = false;
			StopAllCoroutines();
			enemyScript.animator.playClip("Attack_Recovery");
		} else {
			currentYSourcePos = moveScript.transform.position;
			currentLerpValueY = 0;
			StartCoroutine(anticipateAfter());
			// Both coroutines start together, so attackAfter counts anticipateFor from activation,
			// not from when the anticipation begins.
			StartCoroutine(attackAfter());
		}
	}
	
	IEnumerator anticipateAfter() {
		yield return new WaitForSeconds(enemyScript.anticipateAfter);
		enemyScript.playAnticipateAnim();
	}
	
	IEnumerator attackAfter() {
        yield return new WaitForSeconds(enemyScript.anticipateFor);
		enemyScript.playAttackAnim();
		StartCoroutine(stopAttackAfter());
    }
	
	IEnumerator stopAttackAfter() {
        yield return new WaitForSeconds(enemyScript.attackFor);
		// This stops coroutines on the enemy settings component, not the ones running on this
		// state.
		enemyScript.StopAllCoroutines();
		enemyScript.spawnScript.gameObject.SetActive(false);
		enemyScript.animator.playClip("Attack_Recovery");
    }

	public override void onDeactivate () {

	}
}
