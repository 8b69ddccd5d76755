/*
 * Plays the level intro. Camera shake and the camera script are turned off so the intro animation
 * drives the view. The big character portraits and touch controls are hidden. Leaving the state
 * hides the skip buttons and logo.
 */
using UnityEngine;

public class State_StartLevel_isPlayingIntro : FSM_GameState  {
	
	StartLevelStateManager baseScript;

	void Awake() {
		baseScript	= transform.parent.parent.GetComponent<StartLevelStateManager>();
	}
	
	public override void onActivate(){

		baseScript.camShakeAnim.enabled 	= false;
		baseScript.cameraScript.enabled		= false;
		baseScript.introAnimCtrl.Play("introAnimation");
		
		UIManager.Instance.bigHarryMoverObj.SetActive(false);
		UIManager.Instance.bigScientistMoverObj.SetActive(false);
		LevelManager.Instance.activateTouchControls(false);

	}
	
	public override void onDeactivate(){
		baseScript.skipIntroWideBtn.gameObject.SetActive(false);
		baseScript.skipIntroCloseBtn.gameObject.SetActive(false);
		baseScript.ansLogo.gameObject.SetActive(false);

	}
	
}
