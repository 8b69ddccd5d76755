/*
 * Generic frozen state that resolves the move and settings components on the enemy root and the
 * FSM manager on its parent. Awake is virtual so subclasses can extend it, and its activation
 * hooks do nothing.
 */
using UnityEngine;

public class State_GEN_frozen : FSM_GameState {
	[HideInInspector]
	public EnemyMain_Move_Base  moveScript;
	[HideInInspector]
	public FSM_StateManager fsmManager;
	[HideInInspector]
	public EnemyMain_Settings_Base  enemyScript;
							
	public virtual void Awake () {
		moveScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Move_Base>();
		enemyScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_Base>();
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
	}
	
	public override void onActivate() {
	}
	
	public override void onDeactivate() {
	}
}
