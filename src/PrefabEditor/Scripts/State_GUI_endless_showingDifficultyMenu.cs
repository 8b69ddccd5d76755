using UnityEngine;

public class State_GUI_endless_showingDifficultyMenu : FSM_GameState {
	private UIManager_endless uiScript;
	private EndlessManager baseScript;

	void Awake () {		
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
		baseScript = EndlessManager.Instance;
	}

	// do everything that needs to be done when we enter this state
	public override void onActivate () {
		// Read again on every activation rather than relying on the Awake value.
		baseScript = EndlessManager.Instance;
		
		//we want to animate first
		activateHarrys();
		
		if (!EndlessManager.Instance.showDifficultyMenu) {

			uiScript.fsmManager.changeState<State_GUI_endless_showingReadyMenu>();
		}
		else {							
			uiScript.uiControllerManager.gameObject.SetActive(true);
			
			uiScript.showDifficultyMenu();
			UIControllerManager.Instance.setUIContainer(uiScript.difficultyMenuSelectors);
			
			// These are added on every activation and removed in onDeactivate. Without the
			// removal, re-entering the state would make one press run twice.
			uiScript.difficultyRegularButton.OnRelease += regularButtonPressed;
			uiScript.difficultyHardButton.OnRelease += hardButtonPressed;
		}
	}
	
	// do thins that need to be done, when we exit this state
	public override void onDeactivate () {
		uiScript.difficultyRegularButton.OnRelease -= regularButtonPressed;
		uiScript.difficultyHardButton.OnRelease -= hardButtonPressed;
	}
		
	public void activateHarrys() {
		foreach (HarryController elem in LevelManager.Instance.allHarryCtrlScripts) {
			elem.fsmManager.gameObject.SetActive(true);
			elem.fsmManager.enabled = true;
			elem.fsmManager.changeState<State_Harry_isIdleWithGunDown>();
		}
	}

	#region hidingMenu Methods
	private void closeMenu() {
		// Slides the menu up to y 1500 over 0.3 s, then calls "showReadyMenu" by name on this
		// object. Renaming that method breaks the call.
		uiScript.moveMenu(uiScript.difficultyMenuObj , new Vector3(0 , 1500 , uiScript.difficultyMenuObj.transform.localPosition.z) , 0.3f , iTween.EaseType.easeInBack , "showReadyMenu" , gameObject);
	}

	private void showReadyMenu() {		
		uiScript.vignetteForPauseObj.SetActive(false);
				
		uiScript.fsmManager.changeState<State_GUI_endless_showingReadyMenu>();
	
	}
	#endregion
	
	#region button events
	private void regularButtonPressed() {
	
		baseScript.currentDiffuclty = EndlessManager.Difficulty.regular;
		GameManager.Instance.totalHealthTanks = baseScript.livesTotal;
		//set the starting number of lives for heathIncrease un-do
		foreach (HarryController elem in LevelManager.Instance.allHarryCtrlScripts) {
			// Each Harry's health and health display start at the chosen difficulty's lives.
			elem.harryHealthLevel = baseScript.livesRegular;
			UIManager.Instance.setHarryHealth(elem, baseScript.livesRegular);
		}
		
		closeMenu();
	}
	
	private void hardButtonPressed() {
		baseScript.currentDiffuclty = EndlessManager.Difficulty.hard;
		GameManager.Instance.totalHealthTanks = baseScript.livesHardcore;
		//set the starting number of lives for heathIncrease un-do
		foreach (HarryController elem in LevelManager.Instance.allHarryCtrlScripts) {
			elem.harryHealthLevel = baseScript.livesHardcore;
			UIManager.Instance.setHarryHealth(elem, baseScript.livesHardcore );
		}
			
		closeMenu();
	}
	#endregion
}
