/*
 * Runs a facehugger enemy's fall: on activation it drops its parent, sets the falling animation
 * and speeds, and briefly disables collision checks; each physics step it moves the enemy, first
 * handing off to the frozen state if a level freeze is on, keeping its vertical speed and graph so
 * the fall can resume.
 */
using UnityEngine;
using System.Collections;

public class State_facehugger_isDropping : FSM_GameState {

	[HideInInspector]
	public	EnemyMain_Settings_Facehugger	baseScript;
	
	private	bool				hadBeenFrozen;
	private	AnimationCurve		frozenAtGraph;
	private	float				frozenAtCurrentYSpeed;
	
	public	virtual	void	Awake(){
		// The settings script is expected on this object's grandparent.
		baseScript	=	transform.parent.parent.GetComponent<EnemyMain_Settings_Facehugger>();
	}
	
	public	virtual	void	FixedUpdate(){
		setToFreeze();
		baseScript.moveAlongX();
		baseScript.moveAlongY();
	}

	private	void	setToFreeze(){
		if(LevelManager.Instance.freezeIsOn){
			// This snapshot lets onActivate resume the fall with the same vertical speed and graph
			// after unfreezing.
			hadBeenFrozen		=	true;
			frozenAtGraph		=	baseScript.currentYGraph;
			frozenAtCurrentYSpeed	=	baseScript.currentYSpeed;
			baseScript.unFrozenState= this;
			
			baseScript.fsmManagerScript.changeState<State_facehugger_isFrozen>();
		}
	}
	
	public	override void	onActivate(){
		baseScript.setAnimState(EnemyMain_Settings_Facehugger.animStates.isFalling);
		baseScript.transform.parent		=	null;		//when dropping, remove the parenting
		baseScript.isGrounded	=	false;
		
		
		//check if the enemy is facing left or right, and accelerate horizontal speed
		if(baseScript.animator.Sprite.scale.x > 0){
			baseScript.currentXSpeed	=	baseScript.xSpeed * 1.30f;
		}
		if(baseScript.animator.Sprite.scale.x < 0){
			baseScript.currentXSpeed	=	-baseScript.xSpeed * 1.30f;
		}
		
		
		baseScript.xDir		=	1.0f;
		
		if(hadBeenFrozen){
			baseScript.currentYSpeed	=	frozenAtCurrentYSpeed;
			baseScript.setMotionSpeedGraph(-300, frozenAtGraph);
		} else {
			baseScript.currentYSpeed	=	baseScript.roofSpawnSpeed;
			baseScript.setMotionSpeedGraph(-300, baseScript.dropPlatformGraph);
		}
		// Clearing the flag makes a later drop without a freeze start from the roof spawn values.
		hadBeenFrozen			=	false;
		
		StartCoroutine(turnOffCollFor());
	}
	
	IEnumerator	turnOffCollFor(){
		baseScript.checkColl	=	false;
		yield return new WaitForSeconds(0.25f);
		baseScript.checkColl	=	true;
	}
	
	
	public	override void	onDeactivate(){
		// Restores collision checks if the state ends before the 0.25 second delay finishes.
		baseScript.checkColl	=	true;
	}
}
