/*
 * Generic enemy death state. It finds the move and settings components on the enemy root and the
 * FSM manager on its parent, then on activation flags the enemy dead and deactivates its collider
 * object.
 */
using UnityEngine;

public class State_GEN_enemyIsDead : FSM_GameState {
	[HideInInspector]
    public EnemyMain_Move_Base  moveScript;
	[HideInInspector]
	public EnemyMain_Settings_Base  enemyScript;
	[HideInInspector]
	public FSM_StateManager fsmManager;
	
	
	void Awake () {
		moveScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Move_Base>();
		enemyScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_Base>();
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
	}
	
	public override void onActivate() {
		enemyScript.isDead = true;
		enemyScript.colliderObj.SetActive(false);
	}
	
	public override void onDeactivate() {
	}
}
