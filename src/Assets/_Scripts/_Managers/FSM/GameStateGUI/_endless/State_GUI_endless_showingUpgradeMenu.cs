/*
 * Pauses endless-mode play to show the upgrade menus, and restores play when the menus close. On
 * activation it freezes time, refreshes the upgrade icons and slides one or two menus into view
 * depending on the player count. It also points the controller cursors at the matching selectors.
 * Update waits for Escape or the controller menu button and asks the UI manager's state machine to
 * switch to the update-GUI state. On deactivation it raises closeMenuEvent, restores time and
 * touch controls, slides the menus off-screen and puts every Harry controller back into idle
 * aiming.
 */
using UnityEngine;

public class State_GUI_endless_showingUpgradeMenu : FSM_GameState {
 public delegate void EndlessUpgradeMenuEvents();

 /// <summary>
 /// Raised with no arguments each time this state deactivates, before the menus animate away.
 /// </summary>
 public static event EndlessUpgradeMenuEvents closeMenuEvent;

 UIManager_endless uiScript;

 void Awake(){
	 // The lookup is by object name, so the scene needs an object named exactly this that carries
	 // UIManager_endless.
	 uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
 }

 void Update(){
  InControl.InputDevice device = InControl.InputManager.ActiveDevice;
 	
	 // Escape counts on key release, while the controller button counts on press.
	 if(Input.GetKeyUp(KeyCode.Escape)  ||  device.MenuWasPressed){
		 uiScript.fsmManager.changeState<State_GUI_endless_updateGUI>();
	 }
 }

	 public override void onActivate(){		
		 // onDeactivate sets the time scale back to 1.
		 Time.timeScale = 0;
		 
		 uiScript.upgradeMenuPlayer1.updateAllUpgradeIcons();
		 
	 	uiScript.uiControllerManager.gameObject.SetActive(true);
		
		
		
		uiScript.vignetteForPauseObj.SetActive(true);
		
		uiScript.upgradeMenuPlayer1.gameObject.SetActive(true);
		uiScript.upgradeMenuPlayer2.gameObject.SetActive(true);
		
			
		
		// When the player enum's underlying value is 0, only player 1's menu moves, to x=0. In
		// two-player mode the menus go to -upgradeMenuXOffset and +upgradeMenuXOffset.
		if((int)GameManager.Instance.currentPlayers == 0){
			 uiScript.moveMenu(uiScript.upgradeMenuPlayer1.gameObject, new Vector3(0,0,uiScript.upgradeMenuPlayer1.transform.localPosition.z), 0.3f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
		}
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer){
			 uiScript.moveMenu(uiScript.upgradeMenuPlayer1.gameObject, new Vector3(-uiScript.upgradeMenuXOffset,0,uiScript.upgradeMenuPlayer1.transform.localPosition.z), 0.3f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
			 uiScript.moveMenu(uiScript.upgradeMenuPlayer2.gameObject, new Vector3(uiScript.upgradeMenuXOffset,0,uiScript.upgradeMenuPlayer2.transform.localPosition.z), 0.3f, iTween.EaseType.easeOutBack, string.Empty, this.gameObject);
			 // Player 1's icons were refreshed unconditionally above, but player 2's are refreshed
			 // only here.
			 uiScript.upgradeMenuPlayer2.updateAllUpgradeIcons();
		}
		
		//enable the correct cursors//
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer){
			UIControllerManager.Instance.setUIContainerMulti(uiScript.upgradeMenuPlayer1Selectors, uiScript.upgradeMenuPlayer2Selectors);
		} else {
			UIControllerManager.Instance.setUIContainer(uiScript.upgradeMenuPlayer1Selectors);
		}
		
		
		//hide the dialogue advancer if showing and show the main touch controller layouts
		LevelManager.Instance.activateDialogueAdvancer(false);
		// Touch controls stay off while the menu is open; onDeactivate turns them back on.
		LevelManager.Instance.activateTouchControls(false);
  }

 public override void onDeactivate(){	
		 
	//clean up anything for next time#
	if(closeMenuEvent != null){
	 closeMenuEvent();
	}
	
	 uiScript.vignetteForPauseObj.SetActive(false);
	 uiScript.levelTimeHasFinished = false;

	
	 //shut off the worldspace ui buttons//
	 uiScript.uiControllerManager.gameObject.SetActive(false);

	Time.timeScale = 1;
 
	if((int)GameManager.Instance.currentPlayers == 0){
			 GameObject menuObj = uiScript.upgradeMenuPlayer1.gameObject;
			 // A y of -1500 slides the menu down, easing in, at its current x. The menu object
			 // itself is passed as the last argument here, where activation passes this state's
			 // object.
			 uiScript.moveMenu(menuObj, new Vector3(0,-1500,menuObj.transform.localPosition.z), 0.3f, iTween.EaseType.easeInBack, string.Empty, menuObj);
		}
	if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer){
			 uiScript.moveMenu(uiScript.upgradeMenuPlayer1.gameObject, new Vector3(-uiScript.upgradeMenuXOffset,-1500,uiScript.upgradeMenuPlayer1.transform.localPosition.z), 0.3f, iTween.EaseType.easeInBack, string.Empty, uiScript.upgradeMenuPlayer1.gameObject);
			 uiScript.moveMenu(uiScript.upgradeMenuPlayer2.gameObject, new Vector3(uiScript.upgradeMenuXOffset,-1500,uiScript.upgradeMenuPlayer2.transform.localPosition.z), 0.3f, iTween.EaseType.easeInBack, string.Empty, uiScript.upgradeMenuPlayer2.gameObject);
	}
	
	 //move harry//
	 foreach(HarryController ctrlScript in LevelManager.Instance.allHarryCtrlScripts){
		// Each Harry has invincibility cleared and its speeds reset, walking speed horizontally
		// and gravity vertically, before switching to the idle-with-aim state.
		ctrlScript.harryIsInvincible = false;
		ctrlScript.moveScript.currentXSpeed = ctrlScript.moveScript.getCurrentWalkingSpeed();
		ctrlScript.moveScript.currentYSpeed = ctrlScript.moveScript.gravity;	
		ctrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
	 }
	 
	 
	 //hide the dialogue advancer if showing and show the main touch controller layouts
	 LevelManager.Instance.activateDialogueAdvancer(false);
	 LevelManager.Instance.activateTouchControls(true);
 }

}
