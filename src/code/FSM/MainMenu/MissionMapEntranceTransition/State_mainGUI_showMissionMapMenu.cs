/*
 * Runs the mission map menu while its FSM state is active. onActivate shows the map panel, hides
 * the level list and info button, tweens the panel in and points controller selection at a mission
 * button; onDeactivate removes the same handlers and hides the panels. Back tweens the panel out
 * and switches to the main menu when the tween's completion method runs, while home switches to
 * the entrance portal at once. Play starts the level only when a level number of zero or more is
 * set, and the level info overlay saves the selection it replaces and restores it once its closing
 * tween ends.
 */
using UnityEngine;
using I2.Loc;

public class State_mainGUI_showMissionMapMenu : FSM_GameState {



	MainMenuBehaviour baseScript;
	private UIControllerSelector selBeforeInfoPressed;

	// Use this for initialization
	void Awake ()
	{
		
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}

	public override void onActivate(){
		//assign ui input container and buttons to base stateScript functions.
		UIControllerManager.Instance.setUIContainer(baseScript.allMissionMapUIContainer);

		// Every handler added here is removed in onDeactivate; keep the two lists paired, or
		// handlers stack up on later activations.
		baseScript.backButton.OnRelease		+= backButtonPressed;
		baseScript.homeButton.OnRelease		+= homeButtonPressed;
		baseScript.playButton.OnRelease		+= playButtonPressed;
		baseScript.levelInfoButton.OnRelease += levelInfoBtnPressed;
		baseScript.levelInfoMenuCloseButton.OnRelease += levelInfoCloseBtnPressed;


		//hide main menu
		baseScript.mainMenuObj.SetActive(false);
		baseScript.levelInfoButton.gameObject.SetActive(false);
		//show missionmap menu
		baseScript.missionMapMenuObj.SetActive(true);
		baseScript.difficultyGroupButton.gameObject.SetActive(true);

		//hide level Select menu
		baseScript.missionLevelsMenuObj.SetActive(false);
		//update map selection to be no selection
		baseScript.updateAllMapButtons (false);
		//move in back button if it hasn't already been displayed'
		baseScript.moveInBackButton ();
		baseScript.moveOutPlayButton ();
		//create the menu 
		moveInMissionMapMenu("none");
		//set the ui mangaer to controll missionmap buttons
		UIControllerSelector buildSel = baseScript.allMissionButtons [1].GetComponent<UIControllerSelector> ();
		// Controller selection starts on the mission button at index 1, not index 0.
		UIControllerManager.Instance.setSelectorTo (baseScript.allMissionButtons [1].GetComponent<UIControllerSelector> () ,0);
		UIControllerManager.Instance.currentSelB = baseScript.backButtonSel;
		UIControllerManager.Instance.currentSelY = baseScript.homeButtonSel;
		UIControllerManager.Instance.currentSelX = null;
	}

	public override void onDeactivate(){
		baseScript.backButton.OnRelease		-= backButtonPressed;
		baseScript.homeButton.OnRelease		-= homeButtonPressed;
		baseScript.playButton.OnRelease		-= playButtonPressed;
		baseScript.levelInfoButton.OnRelease -= levelInfoBtnPressed;
		baseScript.levelInfoMenuCloseButton.OnRelease 		-= levelInfoCloseBtnPressed;
		baseScript.levelInfoButton.gameObject.SetActive(false);
		//hide missionmap menu
		baseScript.missionMapMenuObj.SetActive(false);
		baseScript.missionLevelsMenuObj.SetActive(false);



		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelX = null;

	}


	void Update(){
		//listens for back key to be pressed on iOS or Android
		if( Input.GetKeyUp( "escape" ) )
			backButtonPressed();
	}

	void levelInfoBtnPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX,false,0,Vector3.zero);
		showLevelInfoMenu ();
	}

	void levelInfoCloseBtnPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.backButtonSFX,false,0,Vector3.zero);
		hideLevelInfoMenu ();
	}

	void backButtonPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.backButtonSFX,false,0,Vector3.zero);
		moveOutMissionMapMenu ("callMainMenu");
	}

	void callMainMenu(){
		baseScript.fsmScript.changeState<State_mainGUI_showMainMenu>();
	}

	void homeButtonPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX,false,0,Vector3.zero);
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.portalDoorCloseSFX,false,0,Vector3.zero);
		// Unlike back, the state changes right away instead of after the tween.
		moveOutMissionMapMenu ("none");
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}

	void playButtonPressed(){

		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX,false,0,Vector3.zero);
		// A negative currentLevelNumber means no level is chosen, so only a message is shown.
		if(GameManager.Instance.currentLevelNumber < 0 ){
			baseScript.showMessageMenu(LocalizationManager.GetTermTranslation("MessageMenu/Info"),LocalizationManager.GetTermTranslation("MessageMenu/SelectLevelFirst"),MessageMenu.messageType.infoMessage);
		}
		else
		{
			// Background music is despawned and its reference cleared before the level starts.
			if(MainMenuBehaviour.Instance.currentBGMusic != null){
				SoundManager.Instance.despawnSound( MainMenuBehaviour.Instance.currentBGMusic , "soundsMusic" );
				MainMenuBehaviour.Instance.currentBGMusic = null;
			}

			// Level tries are set to -1 before scene activation is allowed.
			GameManager.Instance.currentLevelTries = -1;
			GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation = true;
		}
	}



	#region Tween

	void moveInMissionMapMenu(string onCompleteCall){

		baseScript.moveMenu (
			baseScript.missionMapMenuObj ,
			new Vector3 (0, 90, 180) ,
			baseScript.menuMoveInOutTime ,
			iTween.EaseType.easeOutBack ,
			onCompleteCall ,
			this.gameObject
		);
	}

	void moveOutMissionMapMenu(string onCompleteCall){

		// The panel leaves to x 2500, keeping y 90 and z 180 from the move-in target.
		baseScript.moveMenu (
			baseScript.missionMapMenuObj ,
			new Vector3 (2500, 90, 180) ,
			baseScript.menuMoveInOutTime ,
			iTween.EaseType.easeInBack ,
			onCompleteCall ,
			this.gameObject );
	}

	void showLevelInfoMenu(){
		// Must be captured before currentSelScript is replaced, because disableLevelInfoMenu
		// restores it.
		selBeforeInfoPressed = UIControllerManager.Instance.currentSelScript;
		UIControllerSelector closeSel = this.baseScript.levelInfoMenuCloseButton.GetComponent<UIControllerSelector>();
		UIControllerManager.Instance.currentSelScript = closeSel;
		UIControllerManager.Instance.currentExitScript = closeSel;
		UIControllerManager.Instance.activate ();
		baseScript.vignetteHalfTransparent.SetActive(true);
		baseScript.unhideAndScale(baseScript.levelInfoMenuObj ,Vector3.zero , Vector3.one , baseScript.overlayScaleMenuTime , iTween.EaseType.easeOutBack ,"none", this.gameObject );
	}


	void hideLevelInfoMenu(){
		// disableLevelInfoMenu is named as the tween's completion method, so the selection is
		// restored only after the shrink finishes.
		baseScript.scaleMenu(baseScript.levelInfoMenuObj , Vector3.zero , baseScript.overlayScaleMenuTime , iTween.EaseType.easeInBack , "disableLevelInfoMenu" ,this.gameObject );
	}

	void disableLevelInfoMenu(){
		// Clearing the exit script and restoring the saved selector hands input back to the
		// mission map.
		UIControllerManager.Instance.currentExitScript = null;
		UIControllerManager.Instance.currentSelScript = selBeforeInfoPressed;
		UIControllerManager.Instance.activate ();
		baseScript.vignetteHalfTransparent.SetActive(false);
		baseScript.levelInfoMenuObj.SetActive(false);
	}


	#endregion

}
