/*
 * Starts the tutorial level: it hides tutorial UI, refreshes the GUI state machine, turns off
 * touch controls, hands off to the spaceship animation state, makes the player invincible and
 * marks the tutorial as played.
 */
using UnityEngine;

public class State_StartLevel_init : FSM_GameState  {
	
	StartLevelStateManager baseScript;


	void Awake() {
		baseScript	= transform.parent.parent.GetComponent<StartLevelStateManager>();
	}
	
	public override void onActivate(){
		UIManager.Instance.hideUIElementsForTutorialLevel();
		UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();


		LevelManager.Instance.activateTouchControls(false);


		baseScript.fsmManager.changeState<State_StartLevel_isAnimatingSpaceShip>();
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;
		GameManager.Instance.hasPlayedTutorial = true;

	}
	
	public override void onDeactivate(){

	}
	
}
