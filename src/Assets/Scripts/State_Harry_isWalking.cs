/*
 * Handles the walking state of the player character's state machine. Each frame it checks pause
 * and wall contact, applies left or right input, moves the character, and hands off to the
 * shooting or idle-with-aim state. Awake takes the state manager from the parent and the
 * controller and movement scripts from the grandparent, so that hierarchy is required.
 */
using UnityEngine;

public class State_Harry_isWalking : FSM_GameState {

	private FSM_StateManager 	fsmManager;
	private HarryController 	harryCtrlScript;
	private HarryMovement 		harryMoveScript;
	private InputManagerANS 	inputScript;
	
	
	void OnEnable() {
	}
	
	void OnDisable() {
	}
	
	void Awake () {
		fsmManager 		= transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript 	= transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript 	= transform.parent.parent.GetComponent<HarryMovement>();
		inputScript			= harryCtrlScript.GetComponent<InputManagerANS>();
	}
	
	void Update () {

		// No return follows, so the rest of Update still runs in the same frame after the switch
		// to idle.
		if(SettingsManager.Instance.pauseIsOn){
			harryMoveScript.moveDirection = Vector3.zero;
			fsmManager.changeState<State_Harry_isIdle>();
		}
		
		if(harryMoveScript.isAgainstWallBool){
			
			fsmManager.changeState<State_Harry_isAgainstWall>();
			
		}else{
			
			// INPUTS && MOVE

			// < LEFT
			if(inputScript.leftKeyIsDown)
			{
				harryMoveScript.moveDirection = new Vector3(-1f,0,0);
				harryCtrlScript.setSpriteDirection(-1f);
			}
			
			// > RIGHT
			if(inputScript.rightKeyIsDown)
			{
				harryMoveScript.moveDirection = new Vector3(1f,0f,0);
				harryCtrlScript.setSpriteDirection(1f);

			}

			// Runs every frame, including the frame where no key is held and the idle-with-aim
			// state is requested.
			harryMoveScript.moveCharacter(1f);

			// FIRE
			if (inputScript.fireIsDown && !UIManager.Instance.levelTimeHasFinished){
				callShootState();
			}
			
			if(!inputScript.leftKeyIsDown && !inputScript.rightKeyIsDown){
				callAimAndIdleState();
			}
			
		}//end else is againstWall

	}

	
	//// CALLS A STATE ANYWHERE
	void callShootState(){
		fsmManager.changeState<State_Harry_isShootingAndRunning>();
	}

	void callAimAndIdleState(){
		fsmManager.changeState<State_Harry_isIdleWithAim>();
	}
	
	void callIdleState(){
		fsmManager.changeState<State_Harry_isIdle>();
	}



	public override void onActivate(){		

		// Horizontal speed starts at the walking speed and vertical speed at gravity when walking
		// begins.
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryMoveScript.currentYSpeed = harryMoveScript.gravity;
		
		harryCtrlScript.playMove();
		
		harryCtrlScript.harryIsMoving 		= true;
		harryCtrlScript.harryIsAnimated 	= false;
	}
	
	public override void onDeactivate(){



		harryCtrlScript.harryIsMoving = false;
	}
		

	
}
