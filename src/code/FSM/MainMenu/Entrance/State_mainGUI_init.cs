/*
 * Picks the first main-menu state on start-up behind a black cover: it either returns straight to
 * the mission map or endless menu for the current game mode, or loads settings and opens the
 * entrance portal. After either branch it sets three stars on every difficulty in the first level
 * record and loads the loadingUI scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class State_mainGUI_init : FSM_GameState {

	MainMenuBehaviour baseScript;
	// Use this for initialization
	void Awake ()
	{

		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}

	public override void onActivate(){
		//show black cover so user doesn't see glitches when doinging behind the scenes processes
		baseScript.blackCoverObj.SetActive(true);
		if (GameManager.Instance.showLevelSelectOnStart) {

			baseScript.blackCoverObj.SetActive(false);
			// The flag is cleared so that the next start takes the normal path.
			GameManager.Instance.showLevelSelectOnStart = false;
			baseScript.loadSettingsFromGameManager();
			if(GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
				baseScript.fsmScript.changeState<State_mainGUI_showMissionMapMenu>();
			if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
				baseScript.fsmScript.changeState<State_mainGUI_showEndlessMenu>();
			
			// The portal halves are placed at y 1300 and -1300 directly, with no tween.
			baseScript.portalTopObj.transform.localPosition = new Vector3(baseScript.portalTopObj.transform.localPosition.x, 1300, baseScript.portalTopObj.transform.localPosition.z);
			baseScript.portalBottomObj.transform.localPosition = new Vector3(baseScript.portalBottomObj.transform.localPosition.x, -1300, baseScript.portalBottomObj.transform.localPosition.z);
		}
		else{
			baseScript.blackCoverObj.SetActive(false);

			// The devUser name skips loading a save slot and uses the settings already held in
			// GameManager.
			if (GameManager.Instance.currentUserName == "devUser") {
				baseScript.loadSettingsFromGameManager ();
				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();

			} else {
				int setSlotToZero = 1; // save file for each new user initialized in  gameManager
				GameManager.Instance.loadSettings(setSlotToZero);
				baseScript.currentSelectedSaveSlot = GameManager.Instance.currentActivatedSaveSlot;
				baseScript.loadSettingsFromGameManager ();
				
				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
			}
		}

		// Runs on every path, after the changeState call in either branch.
		GameManager.Instance.allLevelAchievements[0].starsAchievedEasy = 3;
		GameManager.Instance.allLevelAchievements[0].starsAchievedMedium = 3;
		GameManager.Instance.allLevelAchievements[0].starsAchievedHard = 3;
		GameManager.Instance.loadLevel("loadingUI", true, true);
	}

	public override void onDeactivate(){
		
	}
}
