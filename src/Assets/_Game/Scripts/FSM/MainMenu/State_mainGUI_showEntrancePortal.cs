/*
 * Runs the main menu's entrance-portal screen as one state of a menu state machine, driving UI
 * that lives on a MainMenuBehaviour two levels up the transform hierarchy. onActivate shows the
 * settings and social buttons, subscribes handlers to their OnRelease events and animates the two
 * portal halves shut. After a one-second pause it hands UI focus to the portal container.
 * onDeactivate removes the same handlers, so each activation needs a matching deactivation or
 * handlers fire twice. Pressing enter slides the halves apart and, once the top half finishes,
 * switches to the game type menu; other buttons toggle audio or Google Play sign-in, open social
 * pages or change to other menu states.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_mainGUI_showEntrancePortal : FSM_GameState {

	private MainMenuBehaviour baseScript;

	public State_mainGUI_showEntrancePortal()
	{
		
	}

	// Use this for initialization
	void Awake ()
	{
		// Relies on this state's object sitting exactly two levels below the MainMenuBehaviour; if
		// the hierarchy changes, baseScript is null and every handler here fails.
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}

	public override void onActivate ()
	{
		// onDeactivate only unsubscribes events and does not hide these buttons again.
		baseScript.soundSFXOnOffButton.gameObject.SetActive(true);
		baseScript.musicOnOffButton.gameObject.SetActive(true);
		baseScript.loadSaveButton.gameObject.SetActive(true);
		baseScript.fbButton.gameObject.SetActive(true);
		baseScript.twitterButton.gameObject.SetActive(true);

		baseScript.difficultyGroupButton.gameObject.SetActive(true);

		//register events
		baseScript.mainEnterButton.OnRelease += mainEnterButtonPressed;
		baseScript.soundSFXOnOffButton.OnRelease += toggleSoundSFXOnOff;
		baseScript.musicOnOffButton.OnRelease += toggleMusicOnOff;
		baseScript.loadSaveButton.OnRelease += showLoadSaveMenu;
		baseScript.customCtrlBtn.OnRelease += showCustomCtrlsMenu;
		baseScript.fbButton.OnRelease += callFBWebsite;
		baseScript.twitterButton.OnRelease += callTwitterWebsite;
		baseScript.languageBtn.OnRelease += showCustomLanguageMenu;

		baseScript.googlePlayOnOffButton.OnRelease += swapGooglPlayButtonState;

		baseScript.deletePerformanceMenu();

		//so that it moves in and out of place
		baseScript.portalTopObj.transform.parent.gameObject.SetActive(true);
		baseScript.portalBottomObj.transform.parent.gameObject.SetActive(true);

		baseScript.moveOutPlayButton();
		baseScript.moveOutBackButton();

		// Tweens both halves back to the origin with a bounce. Only the top half names
		// hideBlackCoverPlane as its completion method on this object, so the black cover is
		// removed once that half lands.
		closeMainPortal();

		setGooglePlayButtonState();

		StartCoroutine(activateUIControllerAfter());
	}

	/// <summary>
	/// Uses the UIControllerManager singleton when the menu has no cached reference. The controller
	/// object stays inactive for one second, then is re-enabled and pointed at the portal UI
	/// container, so controller input has no effect during that second.
	/// </summary>
	IEnumerator activateUIControllerAfter()
	{

		if(MainMenuBehaviour.Instance.uiControllerManager == null)
		{
			MainMenuBehaviour.Instance.uiControllerManager = UIControllerManager.Instance;
		}
		MainMenuBehaviour.Instance.uiControllerManager.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		MainMenuBehaviour.Instance.uiControllerManager.gameObject.SetActive(true);

		UIControllerManager.Instance.setUIContainer(baseScript.allPortalUIContainer);
	}
	
	/// <summary>
	/// Removes the same nine handlers onActivate adds; any handler added there but missed here
	/// would keep firing after the state changes and be doubled on re-entry.
	/// </summary>
	public override void onDeactivate ()
	{
		baseScript.mainEnterButton.OnRelease -= mainEnterButtonPressed;
		baseScript.soundSFXOnOffButton.OnRelease -= toggleSoundSFXOnOff;
		baseScript.musicOnOffButton.OnRelease -= toggleMusicOnOff;
		baseScript.loadSaveButton.OnRelease -= showLoadSaveMenu;
		baseScript.customCtrlBtn.OnRelease -= showCustomCtrlsMenu;
		baseScript.fbButton.OnRelease -= callFBWebsite;
		baseScript.twitterButton.OnRelease -= callTwitterWebsite;
		baseScript.languageBtn.OnRelease -= showCustomLanguageMenu;
		baseScript.googlePlayOnOffButton.OnRelease -= swapGooglPlayButtonState;
	}

	void setGooglePlayButtonState()
	{
		if(_GameCenterManager.Instance.isPlayerAuthenticated())
		{
			baseScript.googlePlayOnIconObj.SetActive(true);
			baseScript.googlePlayOffIconObj.SetActive(false);		
		}
		else
		{
			baseScript.googlePlayOnIconObj.SetActive(false);
			baseScript.googlePlayOffIconObj.SetActive(true);
		}
	}

	/// <summary>
	/// Flips the icons first and then requests the opposite sign-in state, so the icon shows the
	/// requested state rather than a confirmed result.
	/// </summary>
	void swapGooglPlayButtonState()
	{
		if(_GameCenterManager.Instance.isPlayerAuthenticated())
		{
			baseScript.googlePlayOnIconObj.SetActive(false);
			baseScript.googlePlayOffIconObj.SetActive(true);		
			_GameCenterManager.Instance.signOutGooglePlay();
		}
		else
		{
			baseScript.googlePlayOnIconObj.SetActive(true);
			baseScript.googlePlayOffIconObj.SetActive(false);
			_GameCenterManager.Instance.signInGooglePlay();
		}
	}

	void callFBWebsite()
	{
		UIControllerManager.Instance.setFocusTo(baseScript.fbButton.gameObject);
		Application.OpenURL("https://www.facebook.com/examplegamestudio");
	}

	void callTwitterWebsite()
	{
		UIControllerManager.Instance.setFocusTo(baseScript.twitterButton.gameObject);
		Application.OpenURL("https://twitter.com/examplegamestudio");
	}

	void toggleSoundSFXOnOff()
	{
		UIControllerManager.Instance.setFocusTo(baseScript.soundSFXOnOffButton.gameObject);

		// A multiplier of exactly 0 means off, and any other value is treated as on. When turning
		// on, the click plays after the multiplier is 1 and the pool is active. When turning off,
		// it plays before the multiplier drops to 0 and the pool object is deactivated.
		if(GameManager.Instance.soundSFXMultiplier == 0)
		{
			baseScript.soundSFXOffIconObj.SetActive(false);
			GameManager.Instance.soundSFXMultiplier = 1;
			baseScript.soundSFXPoolObj.SetActive(true);
			//play sound to let the user know SFX is ON
			SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);
		}
		else
		{
			SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);
			baseScript.soundSFXOffIconObj.SetActive(true);
			GameManager.Instance.soundSFXMultiplier = 0;
			baseScript.soundSFXPoolObj.SetActive(false);
		}


	}

	void toggleMusicOnOff()
	{

		UIControllerManager.Instance.setFocusTo(baseScript.musicOnOffButton.gameObject);

		//play sound before setting it to 0 if going to turn it OFF
		//so the music also goes off :-)
		SoundManager.Instance.playSoundUI(baseScript.toggleButtonSFX);

		if(GameManager.Instance.musicMultiplier == 0)
		{
			baseScript.musicOffIconObj.SetActive(false);
			GameManager.Instance.musicMultiplier = 1;

			// Resumes the existing source if there is one, otherwise starts bgMusic through
			// SoundManager and caches the returned source, so later toggles pause and resume that
			// same source.
			if(baseScript.currentBGMusic != null)
			{
				baseScript.currentBGMusic.Play();
			}
			else
			{
				baseScript.currentBGMusic = SoundManager.Instance.playSoundMusic(baseScript.bgMusic,1f,true,true);
			}
		}
		else
		{
			baseScript.musicOffIconObj.SetActive(true);
			GameManager.Instance.musicMultiplier = 0;

			if(baseScript.currentBGMusic != null)
			{
				baseScript.currentBGMusic.Pause();
			}
		}

	}

	/// <summary>
	/// Methods called when buttons are pressed
	/// </summary>

	void mainEnterButtonPressed()
	{
		UIControllerManager.Instance.setFocusTo(baseScript.mainEnterButton.gameObject);

		SoundManager.Instance.playSoundUI(baseScript.portalDoorOpenSFX);
		baseScript.vignetteSolid.SetActive(false);
		openMainPortal();
	}

	//this method is called to open up the two panels of the portal door
	public void openMainPortal()
	{
		// Slides the top half up 1300 units and the bottom half down 1300 with easeInBack. Only
		// the top half carries the callMainMenu callback, so the state change happens once, when
		// the top half finishes.
		baseScript.moveMenu(baseScript.portalTopObj,new Vector3(0f,1300f,0f),baseScript.menuMoveInOutTime,
		                    iTween.EaseType.easeInBack,
		                    "callMainMenu",
		                   	this.gameObject);

		baseScript.moveMenu(baseScript.portalBottomObj,new Vector3(0f,-1300f,0f),baseScript.menuMoveInOutTime,
		                    iTween.EaseType.easeInBack,
		                    "none",
		                    this.gameObject);
	}

	void callMainMenu()
	{
		//change state to open up the main menu
		baseScript.fsmScript.changeState<State_mainGUI_showGameTypeMenu>();

	}

	void showLoadSaveMenu()
	{
		UIControllerManager.Instance.setFocusTo(baseScript.loadSaveButton.gameObject);

		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		baseScript.fsmScript.changeState<state_mainGUI_showLoadSaveScreen>();
	}

	void showCustomCtrlsMenu()
	{
		UIControllerManager.Instance.setFocusTo(baseScript.customCtrlBtn.gameObject);

		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		baseScript.fsmScript.changeState<state_mainGUI_showCustomCtrlScreen>();
	}

	void showCustomLanguageMenu()
	{
		UIControllerManager.Instance.setFocusTo(baseScript.languageBtn.gameObject);


		SoundManager.Instance.playSoundUI(baseScript.selectButtonSFX);
		baseScript.fsmScript.changeState<State_mainGUI_showLanguageMenu>();
	}

	//this method is called to close the two panels of the portal door
	public void closeMainPortal()
	{
		baseScript.moveMenu(baseScript.portalTopObj,Vector3.zero,baseScript.menuMoveInOutTime,
		                    iTween.EaseType.easeOutBounce,
		                    "hideBlackCoverPlane",
		                    this.gameObject);

		baseScript.moveMenu(baseScript.portalBottomObj,Vector3.zero,baseScript.menuMoveInOutTime,
		                    iTween.EaseType.easeOutBounce,
		                    "none",
		                    this.gameObject);
	}

	void hideBlackCoverPlane()
	{
		baseScript.blackCoverObj.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		//pressing ESC on the USB key with the 'back' key function
		if(Input.GetKeyUp("escape"))
		{
			// Update runs only while this component is enabled and its object active, so this
			// Escape check applies only then.
			Application.Quit();
		}
	}

}
