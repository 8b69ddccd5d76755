/*
 * UI state for live endless play. On activation it hides the UI controller manager. Each frame it
 * opens the pause menu on an Escape release or a controller menu press, then refreshes the wave
 * timer and wave counter texts.
 */
using UnityEngine;
using InControl;
public class State_GUI_endless_updateGUI : FSM_GameState {

	private UIManager_endless uiScript;

	void Awake(){
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}

	public override void onActivate(){
		uiScript.uiControllerManager.gameObject.SetActive(false);
	}

	public override void onDeactivate(){

	}

	void Update(){
		InputDevice inputDevice = InputManager.ActiveDevice;

		if(Input.GetKeyUp(KeyCode.Escape) || inputDevice.MenuWasPressed){
			LevelManager.Instance.activateTouchControls(false);
			uiScript.callPauseMenu();
		}
		updateLevelTimerText();
	}

	private void updateLevelTimerText(){

		// The timer is clamped to 0–200000 before formatting, so a negative timer shows as zero.
		uiScript.endlessTotalTimerTextSingle.text = uiScript.getFormatedTimer(Mathf.Clamp(EndlessManager.Instance.waveScript.currentWaveTimer,0,200000));
		uiScript.waveNumberInfoText.text = "WAVE: " + EndlessManager.Instance.waveScript.waveCounter.ToString();
	}
}
