/*
 * Handles the state of Harry's state machine while he is pressed against a wall. onActivate
 * records which side the wall is on from the move direction, falling back to the sprite facing,
 * then stops Harry and plays the against-wall animation. Each frame, Update leaves the state on
 * pause, when both direction keys are released, or once he is no longer against the wall.
 * Otherwise it only lets him walk away from the wall and ignores input that pushes into it.
 */
using UnityEngine;

public class State_Harry_isAgainstWall : FSM_GameState {

	private FSM_StateManager 	fsmManager;
	private HarryController 	harryCtrlScript;
	private HarryMovement 		harryMoveScript;

	//the direction harry was going when he hit the wall
	private float 				wallDirection;

	void Awake () {
		fsmManager 			= transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript 	= transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript 	= transform.parent.parent.GetComponent<HarryMovement>();
	}

	void Update () {

		// On pause, movement is cleared and the state goes to plain idle rather than the aiming
		// idle.
		if(SettingsManager.Instance.pauseIsOn){
			harryMoveScript.moveDirection = Vector3.zero;
			fsmManager.changeState<State_Harry_isIdle>();
		}
		else if(!harryCtrlScript.inputScript.leftKeyIsDown && !harryCtrlScript.inputScript.rightKeyIsDown){
			callAimAndIdleState();
		}
		else if(!harryMoveScript.isAgainstWallBool){
			callWalkState();
		}
		else{
			// < LEFT  away from a wall on the right
			if(harryCtrlScript.inputScript.leftKeyIsDown && wallDirection > 0f){
				moveAwayFromWall(-1f);
			}

			// > RIGHT  away from a wall on the left
			if(harryCtrlScript.inputScript.rightKeyIsDown && wallDirection < 0f){
				moveAwayFromWall(1f);
			}
		}

	}

	/// <summary>
	/// Moves him one frame at walking speed without leaving this state. Update switches to walking
	/// on a frame when isAgainstWallBool is false.
	/// </summary>
	void moveAwayFromWall(float inputDirection){
		harryMoveScript.moveDirection = new Vector3(inputDirection, 0f, 0f);
		harryCtrlScript.setSpriteDirection(inputDirection);
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryMoveScript.moveCharacter(1f);
	}

	void callWalkState(){
		if(harryCtrlScript.inputScript.leftKeyIsDown){
			harryMoveScript.moveDirection = new Vector3(-1f, 0f, 0f);
		}
		// Right is checked last, so with both keys down he walks right.
		if(harryCtrlScript.inputScript.rightKeyIsDown){
			harryMoveScript.moveDirection = new Vector3(1f, 0f, 0f);
		}
		fsmManager.changeState<State_Harry_isWalking>();
		harryCtrlScript.setSpriteDirection(harryMoveScript.moveDirection.x);
	}

	void callAimAndIdleState(){
		fsmManager.changeState<State_Harry_isIdleWithAim>();
	}

	public override void onActivate(){

		wallDirection = harryMoveScript.moveDirection.x;
		if(wallDirection == 0f){
			wallDirection = harryCtrlScript.getSpriteDirection();
		}

		harryMoveScript.moveDirection 	= Vector3.zero;
		harryMoveScript.currentXSpeed 	= 0f;

		harryCtrlScript.harryIsMoving 	= false;
		harryCtrlScript.harryIsAnimated = false;

		harryCtrlScript.playAgainstWall();
	}

	public override void onDeactivate(){

	}

}
