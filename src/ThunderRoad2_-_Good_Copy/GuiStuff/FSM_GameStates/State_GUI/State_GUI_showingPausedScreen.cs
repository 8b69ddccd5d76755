/*
 * Shows the in-game pause menu. onActivate pauses the pooled sound effects, releases held
 * left/right input, points the controller selectors at home, back and retry, fills the score panel
 * and subscribes to the message menu's yes event. Update closes the menu on back, menu or Escape
 * unless a message menu is open. onDeactivate saves settings, clears the selectors, resumes the
 * same sounds and unsubscribes.
 */
using UnityEngine;

public class State_GUI_showingPausedScreen : FSM_GameState {

	/// <summary>
	/// Kept from onActivate so that onDeactivate resumes exactly the sources it paused.
	/// </summary>
	private AudioSource[] allSFX;

	void Update () {
		InControl.InputDevice inputDevice = InControl.InputManager.ActiveDevice;

		// Escape counts on key release. While activeMessageMenu is set, none of these inputs close
		// the pause menu.
		if((inputDevice.Action2.WasPressed == true || inputDevice.MenuWasPressed == true || Input.GetKeyUp(KeyCode.Escape) == true) && UIManager.Instance.activeMessageMenu == null)
		{
			UIManager.Instance.callHidePauseMenu();
			UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();
		}
	}
	
	public override void onActivate()
	{
		if(UIManager.Instance.volumeCTRL != null)
		{
			UIManager.Instance.volumeCTRL.updateVolumeBasedOnAudioListener();
		}

		GameObject poolSFX = GameObject.Find("poolSoundsSFX");
		allSFX = poolSFX.GetComponentsInChildren<AudioSource>();

		foreach(AudioSource sfx in allSFX)
		{
			sfx.Pause();
		}

		// ToArray copies the list, so the loop iterates over a snapshot.
		HarryController[] allHarryScripts = LevelManager.Instance.allHarryCtrlScripts.ToArray();

		foreach(HarryController thisSplitScreen in allHarryScripts)
		{
			thisSplitScreen.inputScript.callLeftOrRightReleased();
		}

		UIControllerManager.Instance.setUIContainer(UIManager.Instance.inGameUIContainer);
		UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
		UIManager.Instance.uiControllerManager.activate();
		// The Y, B and X selectors map to home, back and retry, and are cleared to null on
		// deactivate.
		UIControllerManager.Instance.currentSelY = UIManager.Instance.homeSelector;
		UIControllerManager.Instance.currentSelB = UIManager.Instance.backSelector;
		UIControllerManager.Instance.currentSelX = UIManager.Instance.retrySelector;

		SoundManager.Instance.playSoundUI(UIManager.Instance.popupWindowSFX, false, 0, Vector3.zero);
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX, false, 0, Vector3.zero);

		foreach(StarAchievementsBehaviour thisStar in UIManager.Instance.allStarAchievementScripts)
		{
			thisStar.updateStar();
		}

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

		if(UIManager.Instance.volumeCTRL != null)
		{
			UIManager.Instance.volumeCTRL.gameObject.SetActive(true);
		}

		updateSoundSFXToggles();

		UIManager.Instance.levelScoreMenuObj.transform.localPosition = new Vector3(0, 25, -5f);
		// The level number is padded to two digits, e.g. 7 becomes "07".
		UIManager.Instance.changeLevelScoreMenuBorder("yellow", GameManager.Instance.currentLevelNumber.ToString("00"), new Color(0,0,0,1), GameManager.Instance.allMapSettings[GameManager.Instance.currentMapNumber].mapName.ToString(), new Color(0,0,0,1), "PAUSE", new Color(0,0,0,1));
		UIManager.Instance.endPauseScoreText.text = LevelManager.Instance.harryCtrlScript.currentLevelScore.ToString();
		// N0 formats with group separators and no decimals, e.g. 12345 shows as 12,345 in an
		// English culture.
		UIManager.Instance.levelScoreMenuCoinText.text = LevelManager.Instance.harryCtrlScript.currentLevelMoney.ToString("N0");
		UIManager.Instance.showPauseMenu("none");

		// Paired with the removal in onDeactivate. Without that removal, each pause would add
		// another handler, and a single yes would reload the level several times.
		MessageMenu.yesPressed += messageConfirmed;
	}

	/// <summary>
	/// Treats a multiplier at or below 0.0001 as muted for both music and sound effects, e.g. 0
	/// shows the off state and 0.5 the on state.
	/// </summary>
	void updateSoundSFXToggles()
	{
		tk2dUIToggleButton musicToggle = UIManager.Instance.musicButton.gameObject.GetComponent<tk2dUIToggleButton>();
		tk2dUIToggleButton soundSfxToggle = UIManager.Instance.soundSFXButton.gameObject.GetComponent<tk2dUIToggleButton>();

		if(GameManager.Instance.musicMultiplier <= 0.0001f)
		{
			musicToggle.onStateGO.SetActive(false);
			musicToggle.offStateGO.SetActive(true);
		}
		else
		{
			musicToggle.onStateGO.SetActive(true);
			musicToggle.offStateGO.SetActive(false);
		}

		if(GameManager.Instance.soundSFXMultiplier <= 0.0001f)
		{
			soundSfxToggle.onStateGO.SetActive(false);
			soundSfxToggle.offStateGO.SetActive(true);
		}
		else
		{
			soundSfxToggle.onStateGO.SetActive(true);
			soundSfxToggle.offStateGO.SetActive(false);
		}
	}

	public override void onDeactivate()
	{
		GameManager.Instance.saveSettings(1);
		UIManager.Instance.uiControllerManager.gameObject.SetActive(false);
		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelX = null;

		foreach(AudioSource sfx in allSFX)
		{
			sfx.UnPause();
		}

		MessageMenu.yesPressed -= messageConfirmed;
	}

	/// <summary>
	/// Runs only while subscribed, that is, while this pause state is active.
	/// </summary>
	void messageConfirmed()
	{
		UIManager.Instance.callLevelReload();
	}
}
