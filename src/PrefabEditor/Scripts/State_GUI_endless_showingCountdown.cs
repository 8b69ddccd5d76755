using UnityEngine;
using System.Collections;

public class State_GUI_endless_showingCountdown : FSM_GameState {
	private EndlessWaves waveScript;
	private UIManager_endless uiScript;

	void Awake () {		
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}

	// do everything that needs to be done, when we enter this state
	public override void onActivate () {
			// When the countdown is off, go straight to the update state without waiting.
			if (!EndlessManager.Instance.showCountdown) {
				UIManager.Instance.fsmManager.changeState<State_GUI_endless_updateGUI>();	
			}
			else {
				waveScript = EndlessManager.Instance.GetComponent<EndlessWaves>();
				
				// This stays false for the whole countdown. onDeactivate sets it back to true if
				// the state is left early.
				LevelManager.Instance.introIsDone = false;
				StartCoroutine(startCountdown());
			}
	}
	
	/// <summary>
	/// Three steps of one second each ("Ready?", "Set", "GO!"), so the intro takes about 3 seconds.
	/// </summary>
	IEnumerator startCountdown() {
		
		//show bars
		uiScript.waveNotificationBar.SetActive(true);
		uiScript.waveNotificationTextMesh.gameObject.SetActive(true);
		
		//start sound
		uiScript.waveNotificationTextMesh.text = "Ready?";
		SoundManager.Instance.playSoundSFX(uiScript.endlessAlarmSound);
		
		//wait one second
		yield return new WaitForSeconds(1f);
		
		//replace text
		SoundManager.Instance.playSoundSFX(uiScript.endlessAlarmSound);
        uiScript.waveNotificationTextMesh.text = "Set";
		
		//wait one second
		yield return new WaitForSeconds(1f);
		
		//replace text
		SoundManager.Instance.playSoundSFX(uiScript.endlessAlarmSound);
        uiScript.waveNotificationTextMesh.text = "GO!";
		yield return new WaitForSeconds(1f);
				
		//hide bars
		uiScript.waveNotificationBar.SetActive(false);
		uiScript.waveNotificationTextMesh.gameObject.SetActive(false);
		
		//move to next state
		LevelManager.Instance.introIsDone = true;
		uiScript.fsmManager.changeState<State_GUI_endless_updateGUI>();	
	}
	
	
	// do thins that need to be done, when we exit this state
	public override void onDeactivate () {
		//deactivating
		LevelManager.Instance.introIsDone = true;
		// The pause button is turned on again on every exit from this state.
		UIManager.Instance.pauseButton.gameObject.SetActive(true);
	}
}
