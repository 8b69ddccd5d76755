/*
 * Lets the enemy patrol left and right along its path between attacks, with attack flags cleared
 * and its sprite turned to its move direction each frame. After a random wait between
 * attackHarryAfterMin and attackHarryAfterMax seconds, and after any freeze has lifted, it
 * switches to the laser attack.
 */
using UnityEngine;
using System.Collections;

public class State_LaserSpitter_FollowHarry : FSM_GameState {

	private	EnemyMain_Move_Base					moveScript;
	private	EnemyMain_Settings_LaserSpitter		enemyScript;
	private	FSM_StateManager						fsmManager;
	
	
	private	void	Awake(){
		moveScript		=	transform.parent.parent.gameObject.GetComponent<EnemyMain_Move_Base>();
		enemyScript		=	transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_LaserSpitter>();
		fsmManager		=	transform.parent.GetComponent<FSM_StateManager>();
	}
	
	
	private	void	Update(){
		enemyScript.lookAtMoveDir();
	}
	
	
	public	override void	onActivate(){
		//reset all attack values
		enemyScript.isShooting			=	false;
		enemyScript.isCharging			=	false;
		
		enemyScript.playIdleAnim();
		
		//enable mover
		moveScript.splineMover.enabled	=	true;
		moveScript.splineMover.currentMoveType	=	EnemyMain_GenericMover.moveTypes.leftRight;
		
		//wait for delay, then attack harry
		StartCoroutine(attackHarryAfter());
	}
	
	public	override void	onDeactivate(){
	
	}
	
	private	IEnumerator	attackHarryAfter(){
		float	randWaitTime	=	Random.Range(enemyScript.attackHarryAfterMin, enemyScript.attackHarryAfterMax);
		yield return new WaitForSeconds(randWaitTime);

		//if freeze is activated, don't attack
		while(LevelManager.Instance.freezeIsOn){
			// A freeze that is on when the wait ends holds back the switch, checked once per frame
			// until it lifts.
			yield return new WaitForEndOfFrame();
		}
		
		fsmManager.changeState<State_LaserSpitter_AttackHarry>();
	}
}
