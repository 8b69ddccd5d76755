/*
 * Handles a state in which Harry walks in by himself. onActivate sets walking speed, uses gravity
 * as the vertical speed, and starts the move animation facing his move direction. Update then
 * moves him every frame until HarryMovement reports the target position reached and switches to
 * idle. Leaving the state clears harryIsMoving.
 */
using UnityEngine;

public class State_Harry_isComingIn : FSM_GameState {

	private FSM_StateManager 	fsmManager;
	private HarryController 	harryCtrlScript;
	private HarryMovement 		harryMoveScript;

	void Awake () {
		fsmManager 			= transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript 	= transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript 	= transform.parent.parent.GetComponent<HarryMovement>();
	}

	void Update () {

		//harry walks in until he touched his target position
		if(harryMoveScript.hasTouchedTargetPos){
			fsmManager.changeState<State_Harry_isIdle>();
		}else{
			harryMoveScript.moveCharacter(1f);
		}

	}

	public override void onActivate(){

		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryMoveScript.currentYSpeed = harryMoveScript.gravity;

		harryCtrlScript.setSpriteDirection(harryMoveScript.moveDirection.x);
		harryCtrlScript.playMove();

		harryCtrlScript.harryIsMoving 		= true;
		//only an animated harry counts as arrived when touching the target position
		harryCtrlScript.harryIsAnimated 	= true;
	}

	public override void onDeactivate(){
		harryCtrlScript.harryIsMoving = false;
	}

}
