/*
 * Drives the main menu scene of the game as a single instance that other scripts reach through
 * Instance. It reads player state from GameManager and saved-slot data from ObscuredPrefs, then
 * pushes it into menu widgets: sound and music toggles, difficulty toggles, upgrade slides, star
 * progress, save slots, map and level buttons, and the language label. Menu transitions go through
 * three iTween helpers (moveMenu, scaleMenu, unhideAndScale) that ignore time scale and can call a
 * method on this object by name when done. Controller navigation is kept in step by swapping
 * UIControllerManager's active selector lists as overlays open and close. After any change to
 * difficulty or unlocks, updateMainMenu and the map and level refresh methods are re-run so every
 * widget shows the same state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;


public class MainMenuBehaviour : MonoBehaviour {
	
	public static MainMenuBehaviour Instance { get; private set; }
	
	public string SOUNDS = "----------------";
	public string SETTINGS = "----------------";

	public GameObject inputManagerPrefab;
	/// <summary>
	/// Save slot number as compared in updateAllSlots, where slots run 1 to 4; the default 0
	/// matches none of them, so no slot is shown as active.
	/// </summary>
	public int currentSelectedSaveSlot = 0;
	public string currentSelectedUserName = "";

	
	[HideInInspector]
	public AudioSource currentBGMusic;	
	public AudioSource bgMusic;
	public AudioSource backButtonSFX;
	public AudioSource selectButtonSFX;
	public AudioSource toggleButtonSFX;
	public AudioSource portalDoorCloseSFX;
	public AudioSource portalDoorOpenSFX;
	public AudioSource swipeSFX;	
	public AudioSource purchaseClickSFX;
	public AudioSource purchaseUnlockSFX;
    public tk2dTextMesh totalCoinsCollectedText;	
	public float overlayScaleMenuTime = .35f;
	public float menuMoveInOutTime = .35f;

	public GameObject newNameObj;
	public GameObject vignetteSolid;
	public tk2dUIItem newNameDoneButton;
	public tk2dUITextInput newNameTextInput;
	public string NEWNAME = "----------------";

	public GameObject portalTopObj;
	public GameObject portalBottomObj;
	public TextMesh welcomeUserNameText;
	public tk2dUIItem mainEnterButton;
	public tk2dUIItem soundSFXOnOffButton;
	public GameObject soundSFXOffIconObj;
	public tk2dUIItem googlePlayOnOffButton;
	public GameObject googlePlayOnIconObj;
	public GameObject googlePlayOffIconObj;
	public tk2dUIItem musicOnOffButton;
	public GameObject musicOffIconObj;
	public GameObject soundSFXPoolObj;
	public tk2dUIItem fbButton;
	public tk2dUIItem twitterButton;
	public tk2dUIItem ctrlsButton;
	public string PORTAL = "----------------";

	public GameObject loadSaveMenuObj;
	public tk2dUIItem loadSaveButton;
	public tk2dUIItem loadSaveCloseButton;
	public tk2dUIItem loadSaveLoadButton;
	public List<SaveSlotBehaviour> allSaveSlotScripts;
	public string LOADSAVE = "----------------";

	public tk2dUIItem homeButton;
	public tk2dUIItem playButton;
	public tk2dUIItem backButton;
	public GameObject mainMenuObj;
	public GameObject upperRightCoinsObj;
	public TextMesh mainMenuUserText;
	public GameObject profileMenuObj;
	public GameObject upgradeMenuObj;
	public tk2dUIItem profileBtn;
	public tk2dUIToggleButton profileToggleBtn;
	public tk2dUIItem weaponBtn;
	public tk2dUIToggleButton weaponToggleBtn;
	public tk2dUIItem powerupBtn;
	public tk2dUIToggleButton powerupToggleBtn;
	public tk2dUIItem armorBtn;
	public tk2dUIToggleButton armorToggleBtn;
	public TextMesh upgradeMenuUserText;
	public TextMesh upgradeMenuText;
	public GameObject vignetteHalfTransparent;
    public tk2dTextMesh totalStarsAchievedYellowText;
    public tk2dTextMesh totalStarsAchievedBlackText;
    public tk2dUIMask progressBarMask;
    public tk2dTextMesh healthTankInfoText;	
	public TextMesh suitAdvantageText;
	public tk2dTextMesh suitNameText;
	public tk2dUISpriteAnimator suitSpriteAnim;

	public List<GameObject> allSlideMenues;
	public List<SliderBehaviour> allWeaponSlides;
	public List<SliderBehaviour> allPowerupSlides;	
	public List<ArmorSliderBehaviour> allArmorSlides;
	public List<SlideBoxMover> allSlideBoxMovers;
	
	public GameObject blackCoverObj;
	public List<tk2dUIToggleButton> allArmorEquipButtons;	
	public string MAINMENU = "----------------";

	public GameObject missionModeEntranceObj;
	public GameObject endlessModeEntranceObj;
	public tk2dUIItem missionModeEntranceBtn;
	public tk2dUIItem endlessModeEntranceBtn;
	public string GAMETYPE = "----------------";

	#region Mission Map Mode
	public GameObject missionMapMenuObj;
	public GameObject missionLevelsMenuObj;
	public tk2dTextMesh levelMapTextInfo;
	public List<MissionButtonBehaviour> allMissionButtons;
	public List<LevelButtonBehavoiur> allLevelButtonScripts;	
	[HideInInspector]
	public string currentLevelToLoad = string.Empty;
	public tk2dUIItem levelInfoButton;
	public GameObject levelInfoMenuObj;
	public tk2dUIItem levelInfoMenuCloseButton;
	public tk2dTextMesh levelInfoLevelNumberText;
	public tk2dTextMesh levelInfoHighscoreText;
	public tk2dTextMesh levelInfoStar1Text;
	public tk2dTextMesh levelInfoStar2Text;
	public tk2dTextMesh levelInfoStar3Text;
	public tk2dTextMesh levelInfoTimeLimitText;
	public TextMesh levelInfoTutorialText;
	public tk2dUIItem proTipInfoMenuBtn;	
	public List<GameObject> proTipAllTextObjs;	
	public GameObject messageMenuObj;	
	[HideInInspector]
	public int slotToDelete = -1;
	
	#endregion
	public string MISSIONMAP = "----------------";
	
	public GameObject customCtrlMenuObj;
	public tk2dUIItem customCtrlBackBtn;
	public tk2dUIItem customCtrlSaveBtn;
	public tk2dUIItem customCtrlBtn;
	public List<CustomCtrlSlotBehaviour> allCtrlScripts;
	public GameObject loadingScreenPrefab;

	[HideInInspector]
	public GameObject currentLoadingScreen;
	
	
	public tk2dUIItem achievementsButton;
	public UIControllerSelector achievementsButtonSel;	
	public GameObject middleUICenterAnchor;
	public GameObject achievementsMenuObj;
	public tk2dUIItem achievementsCloseButton;
	
	public GameObject performanceMenuPrefab;
	
	public tk2dUIItem exitButton;
	
	public tk2dUIToggleButtonGroup difficultyGroupButton;
	public tk2dUIItem easyBtn;
	public tk2dUIItem mediumBtn;
	public tk2dUIItem hardBtn;
	public tk2dUISpriteAnimator difficultySwitchEffect;
	public tk2dUISpriteAnimator difficultySwitchEffectFlash;
	public GameObject uiShaker;	
	
	public TextMesh languageNameText;
	public tk2dUIItem languageBtn;
	public GameObject languageMenuObj;
	public tk2dUIItem languageCloseBtn;
	public List<LanguageCheckBox> allLanguageCheckBoxScripts;
	public tk2dUIItem languageGermanBtn;
	public tk2dUIItem languageEnglishBtn;
	public tk2dUIItem languageJapaneseBtn;
	public tk2dUIItem languagePolishBtn;
	public tk2dUIItem languageChineseBtn;
	public tk2dUIItem languageFrenchBtn;
	public tk2dUIItem languageSpanishBtn;
	public tk2dUIItem languageMexicoBtn;
	public tk2dUIItem languageRussianBtn;

	/// <summary>
	/// Cleared by showOfflineErrorMessage.
	/// </summary>
	private bool isLoading = false;
	
	private bool userCreatedSuccessfully;

	
	public GameObject gameTypeMenuObj;
	public tk2dUIItem gameTypeLeftButton;
	public tk2dUIItem gameTypeRightButton;
	public tk2dUIItem gameTypeArcadeSelectBtn;
	public tk2dUIItem gameTypeEndlessSelectBtn;
	public tk2dUIItem gameTypeMultiSelectBtn;
	public GameObject[] gameTypeAllTargetObjs;
	public GameTypeRotationBehaviour[] gameTypeAllBoxScripts;
	public GameObject difficultyTutorialObj;
	
	public VolumeButton volumeCTRL;
	public UIControllerManager uiControllerManager;
	public UIControllerSelector playButtonSel;
	public UIControllerSelector homeButtonSel;
	public UIControllerSelector backButtonSel;
	public UIControllerSelector leftTriggerWeaponSel;
	public UIControllerSelector leftTriggerPowerupSel;
	public UIControllerSelector leftTriggerPerksSel;
	public UIControllerSelector rightTriggerWeaponSel;
	public UIControllerSelector rightTriggerPowerupSel;
	public UIControllerSelector rightTriggerPerksSel;
	public List<UIControllerSelector> allPortalUIContainer;
	public List<UIControllerSelector> allMainMenuUIContainer;
	public List<UIControllerSelector> allSaveLoadMenuUIContainer;
	public List<UIControllerSelector> allMissionMapUIContainer;
	public List<UIControllerSelector> allMapButtonsUIContainer;
	public List<UIControllerSelector> allCustomCtrlUIContainer;
	public List<UIControllerSelector> allLanguageMenuUIContainer;
	public List<UIControllerSelector> allGameTypeMenuUIContainer;
	public List<UIControllerSelector> allDifficultyUIContainer;
	public List<UIControllerSelector> allAchievementMenuUIContainer;
	public List<UIControllerSelector> allEndlessMenuUIContainer;

	#region Endless Menu
	[Header("Endless Menu")]
	public GameObject EndlessMapMenuObj;
	public GameObject EndlessDifficultyObj;
	public MissionButtonBehaviour_Endless[] endlessAllMissionBtnScripts;
	public tk2dUIItem endlessMenuLeaderboardBtn;
	
	public tk2dUIItem endlessMenuHardBtn;
	public tk2dUIItem endlessMenuNormalBtn;

	public GameObject endlessLeaderboardPrefab;
	public GameObject endlessLeaderboardLoadingObj;
	public GameObject endlessLeaderbaordOfflineObj;
	public tk2dTextMesh endlessMenuHighescoreText;
	public tk2dTextMesh endlessMenuBestTimeText;
	public tk2dTextMesh endlessMenuHighestWaveText;
	public GameObject endlessMenuWorldRankOnObj;
	public GameObject endlessMenuWorldRankOfflineObj;
	public GameObject endlessMenuWorldRankLoadingObj;
	public tk2dTextMesh endlessMenuWorldRankText;
	public GameObject endlessMenuFriendRankOnObj;
	public GameObject endlessMenuFriendRankOfflineObj;
	public GameObject endlessMenuFriendRankLoadingObj;
	public tk2dTextMesh endlessMenuFriendRankText;
	public tk2dTextMesh endlessMenuMapNumberText;
	public tk2dTextMesh endlessMenuMapNameText;
	public TextMesh endlessMenuPlayerInfoText;

	[Header("Endless Menu/Controller")]
	public UIControllerSelector gameTypeMenuLeftSel; 
	public UIControllerSelector gameTypeMenuRightSel;
	 #endregion
	
	void Awake()
	{
		
		// Only one MainMenuBehaviour is kept. A later copy destroys its own GameObject and returns
		// before it can overwrite Instance or look up its own state manager.
		if(Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}

		Instance = this;
		
		// Filled here but only enabled in Start. Awake runs on every object before any Start, so
		// by then Instance is already set on this object.
		fsmScript = GetComponentInChildren<FSM_StateManager>();
	}
	
	
	[HideInInspector]
	public FSM_StateManager fsmScript;
	
	void Start () {

		fsmScript.enabled = true;

		// Music only starts when its multiplier is above zero. Otherwise currentBGMusic stays
		// null, which is why loadSettingsFromGameManager null-checks it before Play or Pause.
		if(GameManager.Instance.musicMultiplier > 0)
		{
			currentBGMusic = SoundManager.Instance.playSoundMusic(bgMusic, 1f, true, true);
		}

		updateMainMenu();
	}
	
	//-----------------
	//initialisation
	//-----------------
	
	void OnEnable()
	{
		// Handlers added here are removed in OnDisable. The pairing keeps an object that is
		// disabled and enabled again from firing each handler twice.
		exitButton.OnRelease += exitGamePressed;

		easyBtn.OnRelease += easyPressed;
		mediumBtn.OnRelease += mediumPressed;
		hardBtn.OnRelease += hardPressed;
	}
	void OnDisable()
	{
		exitButton.OnRelease -= exitGamePressed;

		easyBtn.OnRelease -= easyPressed;
		mediumBtn.OnRelease -= mediumPressed;
		hardBtn.OnRelease -= hardPressed;
	}

	public void showAchievementsMenu()
	{		
		// The achievements overlay takes over controller navigation. The current exit target is
		// stored in oldExitScript before being replaced, so hideAchiementMenu can restore it once
		// the overlay closes.
		UIControllerManager.Instance.setUIContainer(allAchievementMenuUIContainer);

		UIControllerManager.Instance.oldExitScript = UIControllerManager.Instance.currentExitScript;
		UIControllerManager.Instance.currentExitScript = allAchievementMenuUIContainer[0];
		UIControllerManager.Instance.currentSelB = allAchievementMenuUIContainer[0];
		unhideAndScale(achievementsMenuObj, Vector3.zero, Vector3.one, overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
	}
	public void closeAchievementsMenu()
	{
		UIControllerManager.Instance.setUIContainer(allMainMenuUIContainer);
		UIControllerManager.Instance.setSelectorTo(achievementsButtonSel, 0);
		// The string names the method iTween calls on gameObject when the shrink ends, so
		// hideAchiementMenu must keep that exact name. The overlay is only deactivated after the
		// tween finishes.
		scaleMenu(achievementsMenuObj, Vector3.zero, overlayScaleMenuTime, iTween.EaseType.easeInBack, "hideAchiementMenu", gameObject);
	}
	void hideAchiementMenu()
	{
		// Undoes the exit-target swap made in showAchievementsMenu and puts the selection on the
		// back button.
		UIControllerManager.Instance.currentExitScript = UIControllerManager.Instance.oldExitScript;
		
		UIControllerManager.Instance.currentSelB = backButtonSel;
		achievementsMenuObj.SetActive(false);
	}
	void changeToEnglish()
	{
		// The language is switched only if I2 Localization has it; otherwise CurrentLanguage is
		// left as it is.
		if(LocalizationManager.HasLanguage("English"))
		{
			LocalizationManager.CurrentLanguage = "English";
		}
	}
	void changeToGerman()
	{
		if(LocalizationManager.HasLanguage("German"))
		{
			LocalizationManager.CurrentLanguage = "German";
		}
	}
	
	/// <summary>
	/// Each difficulty handler hides the difficulty tutorial, sets the group index, clears every
	/// toggle under the group and turns on only the pressed one, then hands off to
	/// updateDifficulty.
	/// </summary>
	public void easyPressed()
	{
		print("EASY PRESSED");
		difficultyTutorialObj.SetActive(false);
		difficultyGroupButton.SelectedIndex = 0;
		tk2dUIToggleButton clickedButton = easyBtn.gameObject.GetComponent<tk2dUIToggleButton>();
		turnAllDifficultyTogglesOff();
		clickedButton.IsOn = true;
		updateDifficulty();
	}
	public void mediumPressed()
	{
		print("MEDIUM PRESSED");
		difficultyTutorialObj.SetActive(false);
		difficultyGroupButton.SelectedIndex = 1;
		tk2dUIToggleButton clickedButton = mediumBtn.gameObject.GetComponent<tk2dUIToggleButton>();
		turnAllDifficultyTogglesOff();
		clickedButton.IsOn = true;
		updateDifficulty();
	}
	public void hardPressed()
	{
		print("HARD PRESSED");
		difficultyTutorialObj.SetActive(false);
		difficultyGroupButton.SelectedIndex = 2;
		tk2dUIToggleButton clickedButton = hardBtn.gameObject.GetComponent<tk2dUIToggleButton>();
		turnAllDifficultyTogglesOff();
		clickedButton.IsOn = true;
		updateDifficulty();
	}
	
	void turnAllDifficultyTogglesOff()
	{
		// Collects every tk2dUIToggleButton under the group object, not only the three difficulty
		// buttons, and switches each one off.
		tk2dUIToggleButton[] arrayOfToggleButtons = difficultyGroupButton.gameObject.GetComponentsInChildren<tk2dUIToggleButton>();
		
		for (int i = 0; i < arrayOfToggleButtons.Length; i++) {
			arrayOfToggleButtons[i].IsOn = false;
		}
	}
	
	void updateDifficulty()
	{
		// The new difficulty is saved to the active save slot before the index is worked out again
		// below.
		GameManager.Instance.hasBeenPlayedBefore = true;
		GameManager.Instance.saveSettings(GameManager.Instance.currentActivatedSaveSlot);
		SoundManager.Instance.playSoundUI(purchaseUnlockSFX);
		playDifficultySwitch();
		
		// SelectedIndex is re-derived from child order. The last toggle found with IsOn wins; if
		// none is on, the index set by the press handler stays.
		tk2dUIToggleButton[] arrayOfToggleButtons = difficultyGroupButton.gameObject.GetComponentsInChildren<tk2dUIToggleButton>();
		
		for (int i = 0; i < arrayOfToggleButtons.Length; i++) {
			if(arrayOfToggleButtons[i].IsOn)
			{
				difficultyGroupButton.SelectedIndex = i;
			}
		}
		GameManager.Instance.updateDifficulty();
		// GameManager.updateDifficulty runs before currentDifficultyIndex is copied over. Map,
		// level and main-menu widgets are refreshed after both are set, so they show the new
		// difficulty.
		GameManager.Instance.currentDifficultyIndex = difficultyGroupButton.SelectedIndex;
		
		updateAllMapButtons();
		updateAllLevelButtons();
		
		updateMainMenu();
	}
	
	

	public void playDifficultySwitch()
	{
		difficultySwitchEffect.gameObject.SetActive(true);
		difficultySwitchEffect.Play();
		// Each completion delegate hides its animator and clears itself, so it fires once per
		// play. It is assigned with = rather than +=, so repeated presses replace the handler
		// instead of piling up handlers.
		difficultySwitchEffect.AnimationCompleted = delegate(tk2dSpriteAnimator Sprite, tk2dSpriteAnimationClip Clip){
			difficultySwitchEffect.gameObject.SetActive(false);
			difficultySwitchEffect.AnimationCompleted = null;
		}; 
		
		
		difficultySwitchEffectFlash.gameObject.SetActive(true);
		difficultySwitchEffectFlash.Play();
		difficultySwitchEffectFlash.AnimationCompleted = delegate(tk2dSpriteAnimator Sprite, tk2dSpriteAnimationClip Clip){
			difficultySwitchEffectFlash.gameObject.SetActive(false);
			difficultySwitchEffectFlash.AnimationCompleted = null;
		}; 
		
		// Shakes the UI holder by up to 60 units on x and y for a quarter second. Time scale is
		// ignored via startShake.
		startShake(uiShaker, new Vector3(60, 60, 0), .25f);
	}
	
	public void exitGamePressed()
	{
		NoodleNewsClient.ShowMoreGames();
	}
	
	//yes-no callback
	void exitYesPressed()
	{
		StartCoroutine(DelayedQuit());
	}
	//yes-no callback
	void exitNoPressed()
	{
	}

	
	IEnumerator DelayedQuit()
	{
		// Play time is the seconds since the level loaded minus GameManager.startedGameTime. It is
		// sent as a string parameter with the end-of-game event.
		float secondsPlayedGame = Time.timeSinceLevelLoad - GameManager.Instance.startedGameTime;
		Dictionary<string, string> paramDict = new Dictionary<string, string>();
		paramDict.Add ("SecondsPlayed", secondsPlayedGame.ToString());
		FlurryInitializer.Instance.logEvent("PlayerEndedGame", paramDict);
		// Application.Quit is called one second after the event is logged.
		yield return new WaitForSeconds(1f);
		
		Application.Quit(); 
	}

	
	
	//-----------------
	//startbutton in mainmenu
	//-----------------
	public void moveOutPlayButton()
	{
		// Play button positions are local. Leaving moves it to y -100 with an ease-in-back, and
		// returning brings it to y 210 with an ease-out-back; x and z stay the same both ways.
		moveMenu(playButton.gameObject,new Vector3(-471,-100,150), menuMoveInOutTime, iTween.EaseType.easeInBack, "none", gameObject);
	}
	
	public void moveInPlayButton()
	{
		moveMenu(playButton.gameObject,new Vector3(-471,210,150), menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
	}
	
	//-----------------
	//backbutton in mainmenu
	//-----------------
	public void moveOutBackButton()
	{
		// The back button follows the same y -100 / 210 pattern as the play button, at its own x
		// and z.
		moveMenu(backButton.gameObject,new Vector3(290,-100,190), menuMoveInOutTime, iTween.EaseType.easeInBack, "none", gameObject);
	}
	
	public void moveInBackButton()
	{
		moveMenu(backButton.gameObject,new Vector3(290,210,190), menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
	}
	
	public void loadSettingsFromGameManager()
	{
		welcomeUserNameText.text = GameManager.Instance.currentUserName;
		upgradeMenuText.text = GameManager.Instance.currentUserName;
		// Coins are first written with N0 grouping, e.g. 12345 as "12,345". updateMainMenu, called
		// at the end, writes the text again with a plain ToString.
		totalCoinsCollectedText.text = GameManager.Instance.totalCoinsCollected.ToString("N0");
		
		
		// Only a multiplier of exactly 1 counts as on. Any other value, including a fraction,
		// shows the off icon and hides the sound pool object.
		if(GameManager.Instance.soundSFXMultiplier == 1)
		{
			soundSFXOffIconObj.SetActive(false);
			soundSFXPoolObj.SetActive(true);
		}
		else
		{
			soundSFXPoolObj.SetActive(false);
			soundSFXOffIconObj.SetActive(true);
		}
		
		// Same exact-1 rule for music. The existing track is paused or resumed rather than
		// restarted, and nothing plays if Start never created one.
		if(GameManager.Instance.musicMultiplier == 1)
		{

			if(currentBGMusic != null)
			{
				currentBGMusic.Play();
			}
			musicOffIconObj.SetActive(false);
		}
		else
		{
			if(currentBGMusic != null)
			{
				currentBGMusic.Pause();
			}
			musicOffIconObj.SetActive(true);
		}
		
		
		// Maps the stored difficulty enum to toggle index 0, 1 or 2. Any other value leaves
		// SelectedIndex as it was, and that value is still copied to currentDifficultyIndex.
		switch(GameManager.Instance.currentLevelDifficulty)
		{
		case GameManager.levelDifficulties.easy:
			difficultyGroupButton.SelectedIndex = 0;
			break;
		case GameManager.levelDifficulties.medium:
			difficultyGroupButton.SelectedIndex = 1;
			break;
		case GameManager.levelDifficulties.hard:
			difficultyGroupButton.SelectedIndex = 2;
			break;
		}
		
		GameManager.Instance.currentDifficultyIndex = difficultyGroupButton.SelectedIndex;
		
		updateMainMenu();
		updateLanguageText();
	}
	
	
	public void updateLanguageText()
	{
		// Turns I2's language name into the label shown to the player in that language. A language
		// not listed here leaves the previous label text unchanged.
		string currentLanguage = I2.Loc.LocalizationManager.CurrentLanguage;
		
		
		switch (currentLanguage) {
						case "German": 
								languageNameText.text = "Deutsch";
								break;
						case "English": 
								languageNameText.text = "English";
								break;
						case "Japanese":
								languageNameText.text = "日本語";
								break;
						case "Chinese":
								languageNameText.text = "中文";
								break;
						case "Polish":
								languageNameText.text = "Polski";
								break;
						case "Spanish":
								languageNameText.text = "Español";
								break;
						case "French":
								languageNameText.text = "Français";
								break;
						case "Russian":
								languageNameText.text = "русский";
								break;
			            case "Mexico":
								languageNameText.text = "Mexico";
								break; 
						}
		
	}
	
	public void updateMainMenu()
	{
		// Checked for null because volumeCTRL may be left unassigned in the scene.
		if(volumeCTRL != null)
		{
			volumeCTRL.updateVolumeBasedOnAudioListener();
		}
		
		// Every slide box goes back to its first page on each refresh.
		foreach(SlideBoxMover slideBoxMover in allSlideBoxMovers)
		{
			slideBoxMover.setToIndex(0);
		}
		
		foreach(SliderBehaviour slide in allWeaponSlides)
		{
			// Weapon and powerup slides refresh both their progress bar and their info text for
			// the entry each is currently showing.
			slide.progressScript.updateStats(slide.getCurrentLevel(slide.currentIndex));			
			slide.updateInformation(slide.currentIndex);
		}
		
		foreach(SliderBehaviour slide in allPowerupSlides)
		{
			slide.progressScript.updateStats(slide.getCurrentLevel(slide.currentIndex));			
			slide.updateInformation(slide.currentIndex);
		}
		
		foreach(ArmorSliderBehaviour slide in allArmorSlides)
		{
			// Armor stats are only refreshed for unlocked entries, with the level taken as index +
			// 1. For example, index 0 gives level 1. Locked entries keep whatever their progress
			// bar last showed.
			if(GameManager.Instance.allArmorUnlocks[slide.currentIndex].isUnlocked)
			{
				slide.progressScript.updateStats((slide.currentIndex+1));
			}
		}
		
		healthTankInfoText.text = GameManager.Instance.totalHealthTanks.ToString() + "x";
		totalCoinsCollectedText.text = GameManager.Instance.totalCoinsCollected.ToString();
		updateSuitProfileInfo();
		updateStarProgress();
	}
	
	public void updateStarProgress()
	{
		// GameManager's progress value is clamped to 0..10000 and used as 1 minus the value on the
		// mask's x scale. Progress 0 gives scale 1, and 0.25 gives 0.75, so the mask shrinks as
		// progress grows. y and z scale are kept.
		float scaleValue = Mathf.Clamp(( GameManager.Instance.getProgressData()) , 0, 10000);
		progressBarMask.transform.localScale = new Vector3(1-scaleValue, progressBarMask.transform.localScale.y , progressBarMask.transform.localScale.z);
        // Both the yellow and the black text get the same "earned/available" string, for example
        // "12/60".
        totalStarsAchievedYellowText.text = GameManager.Instance.getTotalStarsEarned().ToString() + "/" + GameManager.Instance.getTotalStarsAvaiable().ToString();
        totalStarsAchievedBlackText.text = GameManager.Instance.getTotalStarsEarned().ToString() + "/" + GameManager.Instance.getTotalStarsAvaiable().ToString();
	}

	//*****************
	//SAVE LOAD 
	//**
	
	public void updateAllSlots()
	{
		// Slots are numbered 1 to 4 in the pref keys but stored at 0 to 3 in allSaveSlotScripts.
		// Slot 3, for example, reads "currentUserName_3" and updates script index 2.
		for(int i = 1; i<= 4; i++)
		{
			string checker = ObscuredPrefs.GetString("currentUserName_" + i.ToString());
			// An empty stored user name marks the slot as unused. Its coins are not read.
			if(checker == string.Empty)
			{
				allSaveSlotScripts[i-1].turnSlotEmpty();
			}
			else
			{
				
				allSaveSlotScripts[i-1].fullSlotUserText.text = checker;
				// Only the slot equal to currentSelectedSaveSlot is drawn as active. With the
				// default 0, every filled slot is drawn inactive.
				int activatedSlot = MainMenuBehaviour.Instance.currentSelectedSaveSlot;

				if(activatedSlot == i)
				{
					
					allSaveSlotScripts[i-1].turnSlotActive();
				}
				else
				{
					allSaveSlotScripts[i-1].turnSlotInActive();
				}

				string checkerCoins = ObscuredPrefs.GetInt("totalCoinsCollected_" + i.ToString()).ToString("N0");
				allSaveSlotScripts[i-1].fullSlotCoinsText.text = checkerCoins;
			}
		}
	}

		//	*************
	//MISSION MODE
	//********
	
	public void showLevelsMap(string levelMapName, int firstLevelIntInMap)
	{
		// A first level of 0 selects the tutorial layout: the play button slides in, the tutorial
		// text is shown, the info button and all level buttons are hidden, and level_00 becomes
		// the level to load.
		if(firstLevelIntInMap == 0)
		{
			moveInPlayButton();
			levelInfoTutorialText.gameObject.SetActive(true);
			levelInfoButton.gameObject.SetActive(false);
			currentLevelToLoad = "level_00";
			
			foreach(LevelButtonBehavoiur levelButton in allLevelButtonScripts)
			{
				levelButton.gameObject.SetActive(false);
			}
		}
		else
		{
			updateAllLevelButtons();
		}
		levelMapTextInfo.text = levelMapName;
	}
	
	public void updateAllMapButtons(bool canShowLevelMenu= true)
	{
		// The first two maps are forced to unlocked before each refresh, whatever was saved.
		GameManager.Instance.allMapUnlocks[0].IsUnlocked = true;
		GameManager.Instance.allMapUnlocks[1].IsUnlocked = true;
		
		bool atleastOneMapIsSelected = false;
		for(int i = 0; i < GameManager.Instance.allMapUnlocks.Length; i++)
		{
			// allMissionButtons is indexed in step with allMapUnlocks, so it needs at least as
			// many entries. A map is usable only when both its unlock flag and its entry in
			// allMapOverrideUnlocks are true.
			allMissionButtons[i].currentIndex = i;
			
			if(GameManager.Instance.allMapUnlocks[i].IsUnlocked && GameManager.Instance.allMapOverrideUnlocks[i])
			{
				// The button is reset to inactive first, then activated only if its map is the
				// selected one.
				allMissionButtons[i].deActivateButton();
				
				if(GameManager.Instance.allMapUnlocks[i].IsSelected)
				{
					atleastOneMapIsSelected = true;
					allMissionButtons[i].activateButton(canShowLevelMenu);
				}
				else
				{
					allMissionButtons[i].deActivateButton();
				}
			}
			else
			{
				allMissionButtons[i].setToLocked();
			}
		}
		
		if(!atleastOneMapIsSelected)
		{
			// When no usable map is marked selected, button 1 is activated for display. The
			// IsSelected flags in GameManager are left unchanged.
			allMissionButtons[1].activateButton(canShowLevelMenu);
		}
	}
	
	public void updateSelectedMapButton(int buttonIndexToSetToSelected)
	{
		// Clears every map's IsSelected and then sets just the given index, so exactly one map is
		// selected afterwards.
		for(int i = 0; i < GameManager.Instance.allMapUnlocks.Length; i++)
		{
			GameManager.Instance.allMapUnlocks[i].IsSelected = false;
		}
		
		GameManager.Instance.allMapUnlocks[buttonIndexToSetToSelected].IsSelected = true;
	}
	
	public void updateAllLevelButtons(bool updateSelector=false)
	{
		// The first two level entries are forced to unlocked on each refresh.
		GameManager.Instance.allLevelAchievements[0].Unlocked = true;
		GameManager.Instance.allLevelAchievements[1].Unlocked = true;
		
		// Level buttons are only rebuilt when map 0 is not selected. With map 0 selected, the
		// tutorial layout from showLevelsMap is left as it is.
		if(!GameManager.Instance.allMapUnlocks[0].IsSelected)
		{
			int currentLevelInt = 1;
			levelInfoTutorialText.gameObject.SetActive(false);
			levelInfoButton.gameObject.SetActive(false);	
			bool lastLevelBtnIsSelected = false;
			foreach(LevelButtonBehavoiur levelButton in allLevelButtonScripts)
			{
				levelButton.gameObject.SetActive(true);
				// Buttons are numbered from 1 in list order. Each button turns its running number
				// into an index for allLevelAchievements through getLevelNumber.
				levelButton.updateButton(currentLevelInt);
				levelButton.deActivateButton();
				if(updateSelector)
				{
					UIControllerSelector levelButtonSelector = levelButton.gameObject.GetComponent<UIControllerSelector>();
					if(levelButtonSelector != null)
					{
						// If several levels are marked selected, the selector is moved for each
						// one, so the last one found in list order keeps the focus.
						if(GameManager.Instance.allLevelAchievements[levelButton.getLevelNumber(currentLevelInt)].IsSelected)
						{
							lastLevelBtnIsSelected = true;
							UIControllerManager.Instance.setSelectorTo(levelButtonSelector,0);
						}
					}
				}


				
				currentLevelInt++;
				
			}

			// Controller focus falls back to the first level button when a refresh was asked to
			// move the selector and no selected level was found.
			if(!lastLevelBtnIsSelected && updateSelector)
			{
				UIControllerSelector levelButtonSelector = allLevelButtonScripts[0].gameObject.GetComponent<UIControllerSelector>();
				if(levelButtonSelector != null)
				{
					UIControllerManager.Instance.setSelectorTo(levelButtonSelector,0);
				}
			}
		}
	}
	
	public void openLevelsMenu()
	{
		// Opening slides the map panel left to x -410 and pops the level panel up from zero scale.
		// hideLevelsMenu moves the map back to x 0.
		moveMenu(missionMapMenuObj,new Vector3(-410,90,180), menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
		unhideAndScale(missionLevelsMenuObj,
		               Vector3.zero,
		               Vector3.one,
		               overlayScaleMenuTime,
		               iTween.EaseType.easeOutBack,
		               "none", 
		               gameObject);
	}
	
	public void hideLevelsMenu()
	{
		moveMenu(missionMapMenuObj,new Vector3(0,90,180), menuMoveInOutTime, iTween.EaseType.easeOutBack, "none", gameObject);
		// The level panel is shrunk to zero but stays active, so unhideAndScale must set its scale
		// again on the next open.
		unhideAndScale(missionLevelsMenuObj,
		               Vector3.one,
		               Vector3.zero,
		               overlayScaleMenuTime,
		               iTween.EaseType.easeInBack,
		               "none", 
		               gameObject);
	}
	
	public void updateLevelInfoTab(int inputLevelNumber)
	{
		levelInfoHighscoreText.text = GameManager.Instance.getCurrentLevelHighscore(inputLevelNumber).ToString("N0");
		// Level numbers are padded to two digits (7 becomes "07"). The star targets are fetched
		// again for each of the three texts.
		levelInfoLevelNumberText.text = inputLevelNumber.ToString("00");
		levelInfoStar1Text.text = GameManager.Instance.getStarScoreTargets(inputLevelNumber)[0].ToString(string.Empty);
		levelInfoStar2Text.text = GameManager.Instance.getStarScoreTargets(inputLevelNumber)[1].ToString(string.Empty);
		levelInfoStar3Text.text = GameManager.Instance.getStarScoreTargets(inputLevelNumber)[2].ToString(string.Empty);
		// The time limit is cut to whole seconds before formatting.
		levelInfoTimeLimitText.text = getFormatedTimer((int)GameManager.Instance.getTimeLimit(inputLevelNumber));
	}
	
	public void showLevelInfoButton()
	{
		unhideAndScale(levelInfoButton.gameObject,
		               Vector3.zero,
		               Vector3.one,
		               overlayScaleMenuTime,
		               iTween.EaseType.easeOutBack,
		               "none", 
		               gameObject);
	}
	
	public void hideLevelInfoButton()
	{
	}
	
	public string getFormatedTimer(float inputTime)
	{
		// Only the minutes and seconds parts of the TimeSpan are used. 125 seconds gives "02:05",
		// and 3700 seconds gives "01:40", because the hour is left out.
		TimeSpan t = TimeSpan.FromSeconds( inputTime );

		return string.Format("{0:D2}:{1:D2}",                 
		                     t.Minutes,
		                     t.Seconds);
	}
	
	public void showMessageMenu(string headLineText, string infoText, MessageMenu.messageType messageType)
	{
		// A new message menu is created on every call, placed 50 units along z from Camera.main,
		// which has to exist. Button visibility is updated after the message type is set, because
		// it depends on that type.
		GameObject currentMessageMenu = (GameObject) Instantiate(messageMenuObj);
		currentMessageMenu.transform.position = new Vector3(	
		                                                    Camera.main.transform.position.x,
			Camera.main.transform.position.y, 
			Camera.main.transform.position.z + 50);
		MessageMenu currentMessageMenuScript = currentMessageMenu.GetComponent<MessageMenu>();
		currentMessageMenuScript.headlineText.text = headLineText;
		currentMessageMenuScript.infoText.text = infoText;
		currentMessageMenuScript.currentMessageType = messageType;
		currentMessageMenuScript.updateButtonVisibility();
	}
	
	void destroyLoadingMenu()
	{
		
		// FindGameObjectWithTag returns a single object, so only one tagged loading menu is
		// removed per call.
		GameObject loadingObj = GameObject.FindGameObjectWithTag("smallLoadingMenu");
		
		if(loadingObj != null)
		{
			Destroy(loadingObj);
		}
	}
	
	public void showConfirmMessage()
	{	
		showMessageMenu("ARE YOU SURE?", "Do you want to delete all saved data and highscores?", MessageMenu.messageType.confirmMessage);
	}
	
	//***********************
	//ERROR
	//****
	
	public void showOfflineErrorMessage()
	{
		isLoading = false;
		
		showMessageMenu("ERROR", "You seem to be offline. A offline profile will be created for you! \n If you would like to compete with friends online please connect to the internet and create a new profile", MessageMenu.messageType.infoMessage);
	}
	public void showInvalidUserNameMessage()
	{
		
		showMessageMenu("ERROR", "Please choose a username with at least 4 characters!", MessageMenu.messageType.infoMessage);
	}
	
	public void showUserExistsMessage()
	{
		showMessageMenu("ERROR!" , "User exists already, please choose a different one", MessageMenu.messageType.infoMessage);
		// Stops every coroutine running on this behaviour, including a pending DelayedQuit.
		StopAllCoroutines();
	}

	public void showTimeOutMessage()
	{
		showMessageMenu("ERROR!" , "Connection Timeout. \nWe are sorry for the invoncinience. There seems to be a connection problem.", MessageMenu.messageType.infoMessage);
	}
	
	
	//----------------
	//generic
	//------------------
	
	public void startShake(GameObject inputObj, Vector3 shakePower, float shakeTime)
	{
		
		// Time scale is ignored, so the shake also runs while the game is paused.
		iTween.ShakePosition(inputObj, iTween.Hash("amount", shakePower,"time",shakeTime, "ignoretimescale", true));

	}
	
	public void scaleMenu(GameObject menuToScale, Vector3 scaleAmount, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		// Scale and move tweens act in local space and ignore time scale. The onCompleteCall
		// method is looked up by name on objectCaller, and the string "none" matches no method in
		// this class.
		iTween.ScaleTo(menuToScale, iTween.Hash(	"scale",scaleAmount,
												"islocal",true,
												"time",scaleTime,
												"easeType",inputEasyType,
		                                        "ignoretimescale",true,
		                                        "oncomplete", onCompleteCall,
                          							"onCompleteTarget", objectCaller));
	}
	
	public void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
	{
		iTween.MoveTo(menuToMove, iTween.Hash(	"position",position,
		                                      "islocal",true,
												"time",moveTime,
												"easeType",inputEasyType,
		                                        "ignoretimescale",true,
		                                        "oncomplete", onCompleteCall,
                          							"onCompleteTarget", objectCaller)); 
	}
	
	public void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType,string onCompleteCall, GameObject objectCaller)
	{
		// The object is activated and set to scaleFrom before the tween starts, so it always grows
		// or shrinks from that size, whatever scale it had before.
		inputObj.SetActive(true);
		inputObj.transform.localScale = scaleFrom;

		iTween.ScaleTo(inputObj, iTween.Hash(	"scale", scaleTo,
												"islocal",true,
												"time", scaleTime,
												"easeType", inputEasyType,
		                                        "ignoretimescale",true,
		                                        "oncomplete", onCompleteCall,
                          							"onCompleteTarget", objectCaller));
	}
	
	public void updateSuitProfileInfo()
	{
		// The Localize component on the perk text must exist. The current suit chooses which
		// localization term it shows, and a suit value not listed here keeps the previous term.
		Localize localizeScript = suitAdvantageText.GetComponent<Localize>();

		foreach(ArmorSliderBehaviour armorSlide in allArmorSlides)
		{
			armorSlide.updateInformation(armorSlide.currentIndex);
		}

		switch(GameManager.Instance.currentHarrySuit)
		{
			case GameManager.harrySuits.suit_03_combo:
				localizeScript.SetTerm("MainGUI_UpgradeMenu/PerkCombo");
				break;
			case GameManager.harrySuits.suit_01_speed:
				localizeScript.SetTerm("MainGUI_UpgradeMenu/PerkSpeed");
				break;
			case GameManager.harrySuits.suit_02_shield:
				localizeScript.SetTerm("MainGUI_UpgradeMenu/PerkShield");
				break;
			case GameManager.harrySuits.none:
				localizeScript.SetTerm("MainGUI_UpgradeMenu/None");
				break;

		}

		// Difficulty picks the suit animation clip and position. Hard places the sprite at x 91;
		// easy and medium use x 24, with the same y and z.
		switch(GameManager.Instance.currentLevelDifficulty)
		{
		case GameManager.levelDifficulties.easy:
			suitSpriteAnim.transform.localPosition = new Vector3(24f, -17f, -20f);
			SpriteHelper.playClip(suitSpriteAnim, "Main_Menu_Harry_RedSuit");
			break;
		case GameManager.levelDifficulties.medium:
			suitSpriteAnim.transform.localPosition = new Vector3(24f, -17f, -20f);
			SpriteHelper.playClip(suitSpriteAnim, "Main_Menu_Harry_BaseSuit");
			break;
		case GameManager.levelDifficulties.hard:
			suitSpriteAnim.transform.localPosition = new Vector3(91f, -17f, -20f);
			SpriteHelper.playClip(suitSpriteAnim, "Main_Menu_Harry_WhiteSuit");
			break;
		}
	}
	
	public void deletePerformanceMenu()
	{
		// Each tag lookup removes at most one performance menu and one leaderboard menu.
		GameObject performanceMenuObj = GameObject.FindGameObjectWithTag("performanceMenu");
		if(performanceMenuObj != null)
		{
			Destroy(performanceMenuObj);
		}
		
		GameObject leaderBoardMenuObj = GameObject.FindGameObjectWithTag("leaderBoardMenu");
		if(leaderBoardMenuObj != null)
		{
			Destroy(leaderBoardMenuObj);
		}
	}
}
