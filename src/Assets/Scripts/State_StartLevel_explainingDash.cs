/*
 * Dash tutorial step. Entering shows the dash text and notification bar, makes Harry animated,
 * invincible, grounded and still, and enables dash controls. Update then waits for the
 * controller's Action2 press or the custom key at index 5, and ends the tutorial.
 */
using UnityEngine;

public class State_StartLevel_explainingDash : FSM_GameState
{
	//private
	StartLevelStateManager 						baseScript; 
	
	InControl.InputDevice 						inputDevice;

	void Awake () 
	{
		
		baseScript 								= transform.parent.parent.GetComponent<StartLevelStateManager>();

	}

	void Update()
	{
			inputDevice             				= InControl.InputManager.ActiveDevice;

			if(inputDevice != null)
			{
				if(inputDevice.Action2.WasPressed || Input.GetKeyUp(GameManager.Instance.customCtrls[5].key) == true)
				{
					// dashWasPressed lives on the manager, so the tutorial end and the state
					// changes happen once, even if the key is pressed again.
					if(baseScript.dashWasPressed == false)
					{
						baseScript.dashWasPressed 		= true;

						baseScript.callEndDashTutorial();

						LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
						LevelManager.Instance.harryCtrlScript.harryIsAnimated		= false;
					}
				} 
			}
	}

	public override void onActivate()
	{
		baseScript.dashTutorialText.SetActive(true);

		baseScript.notificationBarObj.SetActive(true);

		LevelManager.Instance.harryCtrlScript.harryIsAnimated		= true;
		LevelManager.Instance.harryCtrlScript.harryIsInvincible		= true;
		LevelManager.Instance.harryCtrlScript.harryIsGrounded 		= true;
		LevelManager.Instance.harryCtrlScript.harryIsMoving 		= false;


		// Clearing held directions stops Harry from walking on from input given before this step.
		LevelManager.Instance.harryCtrlScript.inputScript.leftKeyIsDown		= false;
		LevelManager.Instance.harryCtrlScript.inputScript.rightKeyIsDown	= false;

		LevelManager.Instance.activateDashControls(true);
	}

	public override void onDeactivate()
	{
		LevelManager.Instance.harryCtrlScript.harryIsAnimated			= false;
		LevelManager.Instance.harryCtrlScript.harryIsInvincible			= true;
		LevelManager.Instance.harryCtrlScript.harryIsGrounded 			= true;
		
	}
}
