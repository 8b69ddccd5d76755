/*
 * Brings a new laser enemy out of its portal with two iTween moves. The first goes 500 units along
 * the spawn direction at 1.5 times its speed, and the second goes straight up or down to its
 * flying height. After that, a live enemy switches to the laser attack, and deactivation marks it
 * as out of the portal and stops any running tween.
 */
using UnityEngine;

public class State_LaserSpitter_moveInFromPortal : FSM_GameState {

	[HideInInspector]
	public	EnemyMain_Move_Base	moveScript;
	
	[HideInInspector]
	public	FSM_StateManager		fsmManager;
	
	[HideInInspector]
	public	EnemyMain_Settings_Base	enemyScript;
	
	private	EnemyMain_Settings_LaserSpitter	laserSpitterScript;
	
	//drop height zone object
	private	GameObject						zoneForFloatingEnemiesObj;
	
	public	virtual	void	Awake(){
		moveScript			=	transform.parent.parent.gameObject.GetComponent<EnemyMain_Move_Base>();
		enemyScript			=	transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_Base>();
		laserSpitterScript	=	transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_LaserSpitter>();
		fsmManager			=	transform.parent.GetComponent<FSM_StateManager>();
		
		zoneForFloatingEnemiesObj	=	GameObject.Find("ZoneForFloatingEnemies");
	}
	
	public	override void	onActivate(){
		enemyScript.playIdleAnim();
		
		//position it on X
		moveScript.enemyScript.moveScript.splineMover.enabled	=	false;
		// For a portal at (0, 0) with direction (1, 0), the target is (500, 0), keeping the
		// current z.
		moveScript.targetPos	=	new Vector3(moveScript.portalSpawnPos.x + moveScript.direction.x * 500.0f, moveScript.portalSpawnPos.y + moveScript.direction.y * 500.0f, moveScript.transform.position.z);
		
		// When this move ends, iTween calls moveToHeight by name on this object.
		iTween.MoveTo(moveScript.gameObject, iTween.Hash(
			"position",			moveScript.targetPos,
			"islocal",			false,
			"speed",			moveScript.speed*1.5f,
			"easeType",			iTween.EaseType.linear,
			"oncomplete",		"moveToHeight",
			"onCompleteTarget", gameObject));
	}
	
	private	void	moveToHeight(){
		float	posHeight		=	Random.Range(zoneForFloatingEnemiesObj.GetComponent<Collider>().bounds.min.y+200, zoneForFloatingEnemiesObj.GetComponent<Collider>().bounds.max.y);
			
		// The height is flyingHeight plus a random offset within heightRandomRange: with 750 and
		// 100 it lands between 650 and 850.
		posHeight				=	laserSpitterScript.flyingHeight + Random.Range(-laserSpitterScript.heightRandomRange, laserSpitterScript.heightRandomRange);
		
		Vector3	moveToPos		=	new Vector3(moveScript.transform.position.x, posHeight, moveScript.transform.position.z);

		iTween.MoveTo(moveScript.gameObject, iTween.Hash(
			"position",			moveToPos,
			"islocal",			false,
			"speed",			moveScript.speed,
			"easeType",			iTween.EaseType.linear,
			"oncomplete",		"startFollowHarry",
			"onCompleteTarget", gameObject));
	}
	
	public	virtual	void	startFollowHarry(){
		if(!enemyScript.isDead){
			fsmManager.changeState<State_LaserSpitter_AttackHarry>();
		}
	}
	
	public	override void	onDeactivate(){
		enemyScript.isInsidePortal	=	false;
		// Stopping the tween here keeps a move, and its completion call, from running on after the
		// state is left, for example on freezing.
		iTween.Stop(moveScript.gameObject);
	}
	
}
