/*
 * Moves the acid spitter along a straight horizontal line every frame and, after a random delay,
 * hands control to the attacking state. If the level freeze turns on, it records itself as the
 * state to return to and switches to the frozen state. Awake relies on the state object sitting
 * under the FSM object, which sits under the enemy root.
 */
using UnityEngine;
using System.Collections;

public class State_AcidSpitter_Follow : FSM_GameState {

	[HideInInspector]
	public EnemyMain_Move_AcidSpitter moveScript;
	[HideInInspector]
	public EnemyMain_Settings_AcidSpitter enemyScript;
	[HideInInspector]
	public FSM_StateManager fsmManager;
	
	private bool shootingInitialized;
	
	void Awake () {
		moveScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Move_AcidSpitter>();
		enemyScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_AcidSpitter>();
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
	}
	
	void OnSpawned() {
		shootingInitialized = false;
	}
	
	public virtual void Update () {
		if (LevelManager.Instance.freezeIsOn) {
			StopAllCoroutines();
			moveScript.pauseAnimClip();
			enemyScript.unFrozenState = this;
			fsmManager.changeState<State_AcidSpitter_Frozen>();
		}
		
		// Each axis advances by direction times speed times frame time, so with direction (-1,0,0)
		// and speed 100, a 0.02 s frame moves it 2 units left.
		enemyScript.transform.position = new Vector3 (
				enemyScript.transform.position.x + moveScript.acidSpitterMoveDirection.x * moveScript.speed * Time.deltaTime,
				enemyScript.transform.position.y + moveScript.acidSpitterMoveDirection.y * moveScript.speed * Time.deltaTime,
				enemyScript.transform.position.z + moveScript.acidSpitterMoveDirection.z * moveScript.speed * Time.deltaTime
		);	
		enemyScript.lookAtMoveDir();
	}
	
	IEnumerator setToAnticipateAfter() {
		yield return new WaitForSeconds(Random.Range(enemyScript.attackAfter.x, enemyScript.attackAfter.y));
		fsmManager.changeState<State_AcidSpitter_isAttacking>();
	}
	
	public override void onActivate () {
		enemyScript.freezeAnimator.gameObject.SetActive(false);
		enemyScript.animator.gameObject.SetActive(true);
		
		enemyScript.playIdleAnim();
		
		moveScript.startAnimClip();
		
		// The direction takes the sprite's x scale as it is, so a flipped sprite with scale.x -1
		// walks left, and a scale other than ±1 also scales the walking speed.
		moveScript.acidSpitterMoveDirection = new Vector3 (enemyScript.animator.Sprite.scale.x, 0, 0);
		
		StartCoroutine(setToAnticipateAfter());
	}

	public override void onDeactivate () {

	}
}
