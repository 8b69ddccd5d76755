/*
 * Pause screen state for multiplayer sessions. onActivate pauses every AudioSource under the
 * poolSoundsSFX object and keeps them in allSFX. It also sends a left/right release to every
 * player and hands controller navigation to the in-game UI with the retry selector focused. It
 * then turns on the pause menu items, syncs the sound toggles and shows the menu. Update closes
 * the menu and returns to State_GUI_updateGUI on Action2, the menu button or Escape. onDeactivate
 * saves settings, hides the controller manager and resumes the paused sounds, so allSFX must
 * already have been filled by onActivate.
 */
using UnityEngine;

public class State_GUI_showingPausedScreenMulti : FSM_GameState {

	/// <summary>
	/// Filled in onActivate and read in onDeactivate, so the same sources that were paused are the
	/// ones resumed.
	/// </summary>
	private AudioSource[] allSFX;

	void Update() {
		InControl.InputDevice device = InControl.InputManager.ActiveDevice;
		// Escape is checked on key-up, while the device buttons use WasPressed.
		if (device.Action2.WasPressed || device.MenuWasPressed || Input.GetKeyUp(KeyCode.Escape)) {
			UIManager.Instance.callHidePauseMenu();
			UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();
		}
	}

	public override void onActivate () {

		// Needs an object named poolSoundsSFX in the scene. Sources added under it after this
		// point are not in allSFX and are not paused.
		GameObject poolSoundsSFX = GameObject.Find("poolSoundsSFX");
		allSFX = poolSoundsSFX.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource curSFX in allSFX) {
			curSFX.Pause();
		}

		// callLeftOrRightReleased is sent to every player, as if any held direction had been let
		// go at the moment of pausing.
		foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
			harryCtrlScript.inputScript.callLeftOrRightReleased();
		}

		// Controller navigation is pointed at the in-game UI container, and the retry selector is
		// given focus before the manager is activated.
		UIControllerManager.Instance.setUIContainer(UIManager.Instance.inGameUIContainer);
		UIManager.Instance.uiControllerManager.currentSelScript = UIManager.Instance.retrySelector;
		UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
		UIManager.Instance.uiControllerManager.activate();
		SoundManager.Instance.playSoundUI(UIManager.Instance.popupWindowSFX);
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
		UIManager.Instance.hideAllEndPauseMenuContents();
		UIManager.Instance.homeButton.gameObject.SetActive(true);
		UIManager.Instance.pauseBackButton.gameObject.SetActive(true);
		UIManager.Instance.reloadButton.gameObject.SetActive(true);
		UIManager.Instance.endPauseScoreObj.SetActive(true);
		UIManager.Instance.totalCoinObj.SetActive(true);
		UIManager.Instance.levelScoreMenuTimeLeftText.gameObject.SetActive(true);
		UIManager.Instance.levelScoreMenuObj.SetActive(true);
		UIManager.Instance.leaderBoardMenuObj.SetActive(true);
		UIManager.Instance.tabletLeftHand.gameObject.SetActive(true);
		UIManager.Instance.tabletRightHand.gameObject.SetActive(true);
		UIManager.Instance.pauseText.gameObject.SetActive(true);
		UIManager.Instance.soundSFXButton.gameObject.SetActive(true);
		UIManager.Instance.musicButton.gameObject.SetActive(true);
		
		// set the toggle buttons
		updateSoundSFXToggles();

		// Here the score panel sits 25 units up and -5 on z, while the end screens put it at the
		// origin.
		UIManager.Instance.levelScoreMenuObj.transform.localPosition = new Vector3(0f, 25f, -5f);

		// The caption uses the current map's name, looked up in allMapSettings by
		// currentMapNumber, together with the word PAUSE.
		UIManager.Instance.changeLevelScoreMenuBorder("yellow", GameManager.Instance.currentLevelNumber.ToString("00"), new Color(0f, 0f, 0f, 1f),  GameManager.Instance.allMapSettings[GameManager.Instance.currentMapNumber].mapName.ToString(), new Color(0f, 0f, 0f, 1f), "PAUSE", new Color(0f, 0f, 0f, 1f));
		// Shows the raw score of harryCtrlScript, without the getFormattedScoreText formatting the
		// failed screen uses.
		UIManager.Instance.endPauseScoreText.text = LevelManager.Instance.harryCtrlScript.currentLevelScore.ToString();
		UIManager.Instance.showPauseMenu();
	}
	/// <summary>
	/// Sets the on or off graphic of each toggle from the stored multipliers, counting anything at
	/// or below 0.0001 as off. For example, a music multiplier of 0 shows the off state and 0.5
	/// shows the on state.
	/// </summary>
	private void updateSoundSFXToggles() {
		tk2dUIToggleButton musicToggleButton = UIManager.Instance.musicButton.gameObject.GetComponent<tk2dUIToggleButton>();
		tk2dUIToggleButton soundSFXToggleButton = UIManager.Instance.soundSFXButton.gameObject.GetComponent<tk2dUIToggleButton>();
		if (GameManager.Instance.musicMultiplier <= 0.0001f) {
			musicToggleButton.onStateGO.SetActive(false);
			musicToggleButton.offStateGO.SetActive(true);
		} else {
			musicToggleButton.onStateGO.SetActive(true);
			musicToggleButton.offStateGO.SetActive(false);
		}
		if (GameManager.Instance.soundSFXMultiplier <= 0.0001f) {
			soundSFXToggleButton.onStateGO.SetActive(false);
			soundSFXToggleButton.offStateGO.SetActive(true);
		} else {
			soundSFXToggleButton.onStateGO.SetActive(true);
			soundSFXToggleButton.offStateGO.SetActive(false);
		}
	}

	public override void onDeactivate () {

		// GameManager.saveSettings is called every time the pause screen is left.
		GameManager.Instance.saveSettings(1);
		UIManager.Instance.uiControllerManager.gameObject.SetActive(false);

		foreach (AudioSource curSFX in allSFX) {
			curSFX.UnPause();
		}
	}
}
