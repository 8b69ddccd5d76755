/*
 * Drives the in-game heads-up display and menus as one MonoBehaviour, reached through the static
 * Instance property. Most per-player calls take a HarryController and use its playerNumber to
 * index arrays of per-player behaviour scripts. The controller is stored on the chosen script
 * before the call is forwarded to it. Screen-level changes such as pause, win, death and mission
 * failed switch the child FSM_StateManager to a new state. Slides, pops and shakes are iTween
 * tweens that ignore time scale, so they still run while the game is paused; many chain on by
 * passing method names to iTween's oncomplete, and those names must match methods on this
 * GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
  public GameObject[] allSinglePlayerUIElements;
  public GameObject[] allMultiPlayerUIElements;

  /// <summary>
  /// Indexed by HarryController.playerNumber. callPowerup and addToMultiMeter use it only in
  /// single-player mode, callFadeOutPowerupMeter uses it in both modes, and
  /// hideUIElementsForTutorialLevel always uses entry 0.
  /// </summary>
  public PowerupButtonBehaviour[] allPowerupButtons;
  /// <summary>
  /// Indexed by playerNumber, so it needs an entry for every player number in play. Entry 0's
  /// parent is hidden in tutorial levels.
  /// </summary>
  public HealthTankBehaviour[] allHealthTankScripts;
  public ComboButtonBehaviour[] allComboButtonScripts;
  /// <summary>
  /// Indexed by playerNumber. A player number past the end of the array throws
  /// IndexOutOfRangeException in spawnScoreFrame, updateMoneyText and updateScoreText.
  /// </summary>
  public ScoreFrameBehaviour[] allScoreFrameScripts;
  /// <summary>
  /// Used only when currentPlayers is twoPlayer, by updateWeaponIcon and updateAmmoBarBullets.
  /// Single-player mode uses the shared ammoBar sprites instead.
  /// </summary>
  public AmmoBarBehaviourMultiplayer[] allAmmoBarScripts;

  public string SETTINGS = "XXXXXXXXXXX";
  public Color divider1 = Color.red;
  public GameObject mainNotificationBar;
  public tk2dTextMesh mainNotificationText;
  public tk2dSpriteAnimator moveLeftButton_down;
  public tk2dSpriteAnimator moveLeftButton_up;
  public tk2dSpriteAnimator moveRightButton_down;
  public tk2dSpriteAnimator moveRightButton_up;
  /// <summary>
  /// showAmmoBar slides this to local y 586 and hideAmmoBar slides it to y -480, both over 0.3 s.
  /// </summary>
  public GameObject fireButtonMoverObj;
  public tk2dSpriteAnimator fireButton_down;
  public tk2dSpriteAnimator fireButton_up;
  public tk2dSpriteAnimator fireIcon;
  public tk2dSpriteAnimator fireFlash;
  public tk2dSpriteAnimator ammoBar;
  /// <summary>
  /// Its local Y scale is the fill fraction of the single-player ammo bar. showAmmoBar resets it to
  /// 1, and updateAmmoBarBullets sets it to current divided by total ammo.
  /// </summary>
  public tk2dSpriteAnimator ammoBarFull;
  public tk2dSpriteAnimator ammoBarEmpty;
  public float comboMaxScale = 1.5f;
  public float comboScaleAdd = 0.02f;
  public float comboMaxRotate = 30f;
  [HideInInspector]
  public float newComboTextScaleValue;
  public GameObject[] allHealthTanks;
  public GameObject[] allEmptyHealthTanks;
  public GameObject freezeScreenLeft;
  public GameObject freezeScreenRight;
  public GameObject freezeBlueScreen;
  public GameObject speedUpScreen;
  [HideInInspector]
  public AudioSource currentStartStageLoopSFX;
  [HideInInspector]
  public bool powerupIsActivated;
  [HideInInspector]
  public float currentHackingLevel;
  public tk2dUISpriteAnimator powerupMeterCoolDown;

  public tk2dTextMesh scoreTextMesh;
  public tk2dTextMesh moneyTextMesh;
  public tk2dSpriteAnimator coinIcon;

  public GameObject weaponNotificationMover;
  public tk2dUISpriteAnimator weaponNotificationFlash;
  public tk2dSpriteAnimator weaponNotificationIcon;
  public tk2dTextMesh weaponNotificationText;

  public GameObject comboNotificationMover;
  public GameObject comboPerkObj;
  public GameObject comboExtraThumbIcon;
  public GameObject comboExtraNotificationMover;
  public tk2dUISpriteAnimator comboExtraNotificationFlash;
  public tk2dTextMesh comboExtraNotificationText;

  public GameObject weaponPowerupDamageNotificationMover;
  public GameObject weaponPowerupDamageProgressBar;
  public GameObject weaponPowerupRateNotificationMover;
  public GameObject weaponPowerupRateProgressBar;
  public GameObject weaponPowerupDamageMenuObj;
  public GameObject weaponPowerupRateMenuObj;

  public tk2dTextMesh levelTimerText;
  public tk2dSpriteAnimator levelTimerIcon;
  public tk2dSpriteAnimator freezeTimeFrame;

  public tk2dTextMesh timeValueText;
  public tk2dTextMesh countdownTimerText;
  public GameObject levelTimerMoverObj;
  public GameObject helpLeftObj;
  public GameObject helpRightObj;

  public GameObject crateBoxNotifyLeftObj;
  public tk2dSpriteAnimator crateBoxNotifyLeftIconAnim;
  public GameObject crateBoxNotifyRightObj;
  public tk2dSpriteAnimator crateBoxNotifyRightIconAnim;

  public GameObject deathScreenCenterObj;
  public GameObject deathScreenLeftObj;
  public GameObject deathScreenRightObj;
  public DeathScreenFader deathScreenFadeScript;

  public GameObject missionScreenMoverObj;
  public tk2dTextMesh missionScreenTimeText;
  public tk2dTextMesh missionScreenObjectiveText;
  /// <summary>
  /// showMissionBox calls setToEmpty on each entry before the box slides in.
  /// </summary>
  public StarSettings[] allStarSettingsMissionBox;

  [HideInInspector]
  public bool missionBoxIsVisible;
  [HideInInspector]
  public bool levelTimeHasFinished;

  public GameObject bigScientistMoverObj;
  public TextMesh bigScientistText;
  public tk2dSpriteAnimator bigScientistDialogueBox;
  public tk2dSpriteAnimator bigScientistDialogueArrow;
  public GameObject bigHarryMoverObj;
  public TextMesh bigHarryText;
  public tk2dSpriteAnimator bigHarryDialogueBox;
  public tk2dSpriteAnimator bigHarryDialogueArrow;
  [HideInInspector]
  public bool canShowNextDialogue;
  [HideInInspector]
  public int currentDialogueIndex;
  [HideInInspector]
  public bool dialogueFinished;

  public GameObject pauseVignette;
  public GameObject endPauseMenuMoverObj;
  public GameObject levelScoreMenuObj;
  public GameObject leaderBoardMenuObj;
  public GameObject totalCoinObj;
  public tk2dTextMesh totalCoinsText;
  public GameObject newHighScoreObj;
  public GameObject endPauseScoreObj;
  public tk2dTextMesh endPauseScoreText;
  public tk2dTextMesh levelScoreMenuText;
  public tk2dTextMesh levelScoreMenuCurrentLevelText;
  public tk2dTextMesh levelScoreMenuTimeLeftText;
  public tk2dTextMesh levelScoreMenuCoinText;
  public RotateMenu levelScoreMenuBGEffectScript;
  public tk2dSpriteAnimator levelScoreMenuBGEffectWeaponAnim;

  public tk2dUIItem pauseButton;
  public tk2dUIItem homeButton;
  public tk2dUIItem reloadButton;
  public tk2dUIItem pauseBackButton;
  public tk2dUIItem nextButton;
  public tk2dSpriteAnimator levelScoreMenuUpperBorderLeft;
  public tk2dSpriteAnimator levelScoreMenuUpperBorderRight;

  public tk2dUISpriteAnimator replayGlow;
  public tk2dSpriteAnimator replayArrow;
  public tk2dSpriteAnimator tabletLeftHand;
  public tk2dSpriteAnimator tabletRightHand;
  public List<StarAchievementsBehaviour> allStarAchievementScripts;
  public GameObject levelClearedBoxObj;
  public tk2dTextMesh levelClearedCoinText;
  public tk2dTextMesh pauseText;
  public tk2dUISpriteAnimator levelClearedTextAnim;
  public tk2dUISpriteAnimator levelClearedEffectAnim;
  public tk2dUISpriteAnimator highscoreBoomEffectAnim;
  public tk2dTextMesh levelBonusCoinsText;
  public tk2dSpriteAnimator unlockMenuEffect;
  public GameObject unlockBaseMenuObj;
  public GameObject unlockRailGunMenuObj;
  public tk2dUIItem unlockRailGunOkBtn;
  public GameObject unlockRocketLauncherMenuObj;
  public tk2dUIItem unlockRocketLauncherOkBtn;
  public GameObject unlockGatlingGunMenuObj;
  public tk2dUIItem unlockGatlingGunOkBtn;
  public GameObject unlockLightningGunMenuObj;
  public tk2dUIItem unlockLightningGunOkBtn;
  public GameObject unlockFreezeMenuObj;
  public tk2dUIItem unlockFreezeOkBtn;
  public GameObject unlockRocketsMenuObj;
  public tk2dUIItem unlockRocketsOkBtn;
  public GameObject lockedBossMenuObj;
  public tk2dUIItem lockedBossOkBtn;
  public tk2dTextMesh lockedBossUnlockAtText;
  public GameObject unlockBossMenuObj;
  public tk2dUIItem unlockBossOkBtn;
  public delegate void UIEvent();
  /// <summary>
  /// Raised by callDestroyAllEvent. Because the event is static, handlers stay attached across
  /// scene reloads until they unsubscribe themselves.
  /// </summary>
  public static event UIEvent levelTimeIsUp;
  public delegate void DialogueEvent();
  public static event DialogueEvent localized;

  public GameObject deadStampObj;
  public tk2dTextMesh timeBonusScoreText;
  public GameObject timeBonusMoverObj;
  public GameObject verticalStarsDividerObj;
  public GameObject[] allStarCoinTextObjs;
  public GameObject finalStatsMoverObj;
  public GameObject statsHighestComboObj;
  public tk2dTextMesh statsHighestComboScoreText;
  public GameObject statsClearTimeObj;
  public tk2dTextMesh statsClearTimeScoreText;
  public GameObject statsTimeBonusObj;
  public tk2dTextMesh statsTimeBonusScoreText;
  public GameObject statsMaskLeft;
  public GameObject statsMaskRight;

  public GameObject messageMenuObj;
  public GameObject demoMessageMenuObj;
  /// <summary>
  /// Holds the clone most recently created by showMessageMenu. Each new call overwrites the
  /// reference to an earlier clone. showDemoMessageMenu does not set it.
  /// </summary>
  public GameObject activeMessageMenu;

  public Animation sparksAnim;
  public GameObject cheerFlashObj;
  public GameObject scientistVignette;

  public GameObject achievementAllStarsObj;
  public GameObject achievement1StarObj;
  public GameObject achievement2StarObj;
  public GameObject achievement3StarObj;
  public tk2dTextMesh achievementObjectiveText;

  public tk2dUIItem soundSFXButton;
  public tk2dUIItem musicButton;
  /// <summary>
  /// Overwritten in Awake by a scene search for "poolSoundsSFX". soundEffectsButtonClicked toggles
  /// it without a null check.
  /// </summary>
  public GameObject soundSFXPool;
  public GameObject uiSFXPool;
  public AudioSource levelClearedSFX;
  public AudioSource scoreRevealedSFX;
  public AudioSource starsUnlockedSFX;
  public AudioSource weaponUnlockedSFX;
  public AudioSource weaponUnlockedHolySFX;
  public AudioSource menuSwipeSFX;
  public AudioSource clickSFX;
  public AudioSource popupWindowSFX;
  public AudioSource popupDeadWindowSFX;
  public AudioSource coinSoundSFX;
  public AudioSource endOfRoundCheerSFX;
  public AudioSource comboDroppedSFX;
  public AudioSource comboStartedSFX;
  public AudioSource comboCounterSFX;
  public AudioSource startStageLoopSFX;
  public AudioSource powerupStartSFX;
  public AudioSource powerupDownSFX;
  [HideInInspector]
  public AudioSource currentIdleSFX;
  public AudioSource powerupIdleSFX;
  /// <summary>
  /// Played in order by showDialogue, wrapping via scientistDialogueSFXIndex. It must hold at least
  /// one clip whenever a scientist line is shown, or the index lookup throws.
  /// </summary>
  public List<AudioSource> allScientistSpeechSFX;
  public List<AudioSource> allHarrySpeechSFX;
  [HideInInspector]
  public float currentMultiMeterValue;
  [HideInInspector]
  public float currentComboMeterValue;
  /// <summary>
  /// Optional, because hideAllEndPauseMenuContents checks it for null.
  /// </summary>
  public VolumeButton volumeCTRL;
  public tk2dSpriteAnimator[] retryButtonIconAnims;
  HarryController harryCtrlScript;

  /// <summary>
  /// Duration of every side-notification slide in and out: weapon, fire-rate, damage and combo.
  /// </summary>
  public float sideBarMoveInMoveOutTime = 0.35f;
  /// <summary>
  /// Duration of the pause tablet and mission box slides.
  /// </summary>
  public float tabletMoveInMoveOutTime = 0.35f;
  public float tabletStarActivationTime = 0.5f;
  [HideInInspector]
  public bool ammoBarIsOut;
  [HideInInspector]
  public bool comboBarIsOut;
  /// <summary>
  /// Set when the combo notification finishes sliding in. Both hide paths check it, so a delayed
  /// hide does nothing once the bar is already hidden.
  /// </summary>
  bool comboExtraBarIsOut;
  /// <summary>
  /// How long, in scaled seconds, the weapon notification stays in place before it slides back out.
  /// </summary>
  public float showWeaponNotificationFor = 0.5f;

  [HideInInspector]
  public int harryDialogueSFXIndex;
  [HideInInspector]
  public int scientistDialogueSFXIndex;
  [HideInInspector]
  public AudioSource currentScientistDialogueSFX;
  [HideInInspector]
  public AudioSource currentHarryDialogueSFX;

  //transition
  public float smokeWaitBeforeBGSmokeFadeIn = 0.5f;
  public float smokeBGFadeInTime = 1.0f;
  public float smokeBGFadeOutTime = 2.0f;
  public float smokeBGHoldFor = 4.0f;
  public float smokeBGWaitBeforeCallWinMenu = 1.0f;
  public float smokeTransparency = 0.35f;
  public float showAchievementsFor = 1.0f;

  [HideInInspector]
  public FSM_StateManager fsmManager;

  /// <summary>
  /// Replaced in Start with UIControllerManager.Instance, so a value set in the Inspector only
  /// applies until Start runs.
  /// </summary>
  public UIControllerManager uiControllerManager;
  public UIControllerSelector backSelector;
  public UIControllerSelector nextSelector;
  public UIControllerSelector homeSelector;
  public UIControllerSelector retrySelector;
  public List<UIControllerSelector> inGameUIContainer;

  [HideInInspector]
  public float comboStartTime;
  [HideInInspector]
  public string timerFormatted;

  [HideInInspector]
  public bool canAddToMultiMeter = true;

  /// <summary>
  /// Subscribes the six button handlers. OnDisable removes exactly the same six, so repeated enable
  /// and disable cycles never stack duplicate handlers.
  /// </summary>
  public virtual void OnEnable()
  {
    homeButton.OnRelease += callHomeMenu;

    pauseButton.OnRelease += callPauseMenu;
    pauseBackButton.OnRelease += callHidePauseMenu;
    reloadButton.OnRelease += retryButtonPressed;
    soundSFXButton.OnRelease += soundEffectsButtonClicked;
    musicButton.OnRelease += musicButtonClicked;
  }

  /// <summary>
  /// Must mirror OnEnable one to one. A handler added there but not removed here would fire more
  /// than once after re-enabling.
  /// </summary>
  public virtual void OnDisable()
  {
    homeButton.OnRelease -= callHomeMenu;

    pauseButton.OnRelease -= callPauseMenu;
    pauseBackButton.OnRelease -= callHidePauseMenu;
    reloadButton.OnRelease -= retryButtonPressed;
    soundSFXButton.OnRelease -= soundEffectsButtonClicked;
    musicButton.OnRelease -= musicButtonClicked;
  }

  /// <summary>
  /// Keeps the first UIManager that registers. A later one destroys its own GameObject and returns
  /// before it touches Instance, looks up the pools or hides the pause button. Unity delays Destroy
  /// until the end of the frame.
  /// </summary>
  void Awake()
  {
    if (UIManager.Instance != null && UIManager.Instance != this)
    {
      print("now destroying existing uiManager");
      Destroy(gameObject);
      return;
    }

    UIManager.Instance = this;

    fsmManager = GetComponentInChildren<FSM_StateManager>();

    // GameObject.Find only returns active objects. Both pools must therefore be active in the
    // scene at this point for the sound toggle to work.
    uiSFXPool = GameObject.Find("poolSoundsUI");
    soundSFXPool = GameObject.Find("poolSoundsSFX");

    // The pause button starts hidden, and showMissionBox hides it again. This class never turns it
    // back on.
    pauseButton.gameObject.SetActive(false);
  }

  /// <summary>
  /// Written only by Awake of the instance that wins. Callers across the game reach the HUD through
  /// this property.
  /// </summary>
  public static UIManager Instance { get; private set; }

  public string SETUP = "XXXXXXXXXXX";
  public Color divider2 = Color.red;
  public Color divider3 = Color.red;
  public Color divider4 = Color.red;
  public Color divider5 = Color.red;
  public Color divider6 = Color.red;
  public Color divider7 = Color.red;
  public Color divider8 = Color.red;
  public Color divider9 = Color.red;
  public Color divider10 = Color.red;
  public Color divider11 = Color.red;
  public Color divider12 = Color.red;
  public Color divider20 = Color.red;
  public Color divider13 = Color.red;
  public Color divider14 = Color.red;
  public Color divider15 = Color.red;
  public Color divider16 = Color.red;
  public Color divider17 = Color.red;
  public Color divider18 = Color.red;
  public Color divider22 = Color.red;
  public Color divider19 = Color.red;

  // Use this for initialization
  public virtual void Start()
  {
    fsmManager.enabled = true;
    uiControllerManager = UIControllerManager.Instance;
  }

  public void updateFireButton()
  {
  }

  /// <summary>
  /// The controller is assigned before the call so the score frame acts for the right player. The
  /// health, combo, powerup and ammo forwarders below follow the same pattern.
  /// </summary>
  public void spawnScoreFrame(HarryController inputHarryCtrlScript)
  {
    allScoreFrameScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
    allScoreFrameScripts[inputHarryCtrlScript.playerNumber].spawnScoreFrame();
  }

  public void updateMoneyText(HarryController inputHarryCtrlScript, int amount)
  {
    allScoreFrameScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
    allScoreFrameScripts[inputHarryCtrlScript.playerNumber].updateMoneyText(amount);
  }

  /// <summary>
  /// multiplyWithCombo is passed through unchanged, letting callers add score without the combo
  /// multiplier.
  /// </summary>
  public void updateScoreText(HarryController inputHarryCtrlScript, int amount, bool multiplyWithCombo = true)
  {
    allScoreFrameScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
    allScoreFrameScripts[inputHarryCtrlScript.playerNumber].updateScoreText(amount, multiplyWithCombo);
  }

  public virtual void setHarryHealth(HarryController inputHarryCtrlScript, float amount)
  {
    allHealthTankScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
    allHealthTankScripts[inputHarryCtrlScript.playerNumber].setHarryHealth(amount);
  }

  public virtual void updateHarryHealth(HarryController inputHarryCtrlScript, float amount)
  {
    allHealthTankScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
    allHealthTankScripts[inputHarryCtrlScript.playerNumber].updateHarryHealth(amount);
  }

  /// <summary>
  /// In single-player mode this triggers the powerup button. Outside tutorial levels it also sets
  /// SteamStats.powerupHasBeenUsed. The elevator call after it runs in every player mode.
  /// </summary>
  public virtual void callPowerup(HarryController inputHarryCtrlScript)
  {
    if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
    {
      allPowerupButtons[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
      allPowerupButtons[inputHarryCtrlScript.playerNumber].callPowerup();

      if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel)
      {
        SteamStats.Instance.powerupHasBeenUsed = true;
      }
    }
    inputHarryCtrlScript.inputScript.callElevatorRaise(); // Raise Elevator Of Other Harry
  }

  /// <summary>
  /// Does nothing unless the game is in single-player mode.
  /// </summary>
  public virtual void addToMultiMeter(HarryController inputHarryCtrlScript)
  {
    if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
    {
      allPowerupButtons[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
      allPowerupButtons[inputHarryCtrlScript.playerNumber].addToMultiMeter();
    }
  }

  /// <summary>
  /// Single-player and two-player modes forward the call the same way, and the two-player branch
  /// also prints a log line. Any other currentPlayers value does nothing.
  /// </summary>
  public void callFadeOutPowerupMeter(HarryController inputHarryCtrlScript, float duration)
  {
    if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
    {
      allPowerupButtons[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
      allPowerupButtons[inputHarryCtrlScript.playerNumber].callFadeOutPowerupMeter(duration);
    }
    if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
    {
      print("now fading out powerup meter");
      allPowerupButtons[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
      allPowerupButtons[inputHarryCtrlScript.playerNumber].callFadeOutPowerupMeter(duration);
    }
  }

  /// <summary>
  /// In two-player mode, first shows the player's own ammo bar for every weapon except machineGun,
  /// or hides it for machineGun. Then, in every mode, sets the shared fire icon and the
  /// notification icon and slides the shared fire button.
  /// </summary>
  public virtual void updateWeaponIcon(HarryController inputHarryCtrlScript)
  {
    if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
    {
      allAmmoBarScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;

      if (inputHarryCtrlScript.currentWeaponType != HarryController.weaponTypes.machineGun)
      {
        allAmmoBarScripts[inputHarryCtrlScript.playerNumber].showAmmoBar();
      }
      else
      {
        allAmmoBarScripts[inputHarryCtrlScript.playerNumber].hideAmmoBar();
      }
    }

    // A weapon type not listed here leaves both icons and the shared ammo bar as they were. The
    // showAmmoBar calls pass no controller, so the weapon notification reads the weapon from
    // LevelManager's controller.
    switch (inputHarryCtrlScript.currentWeaponType)
    {
      case HarryController.weaponTypes.machineGun:
        SpriteHelper.playClip(fireIcon, "Icon_FireWeapon");
        SpriteHelper.playClip(weaponNotificationIcon, "Icon_FireWeapon");
        hideAmmoBar();
        break;
      case HarryController.weaponTypes.gatlingGun:
        SpriteHelper.playClip(fireIcon, "Icon_GatlingGun");
        SpriteHelper.playClip(weaponNotificationIcon, "Icon_GatlingGun");
        showAmmoBar();
        break;
      case HarryController.weaponTypes.lightningGun:
        SpriteHelper.playClip(fireIcon, "Icon_ChainLightning");
        SpriteHelper.playClip(weaponNotificationIcon, "Icon_ChainLightning");
        showAmmoBar();
        break;
      case HarryController.weaponTypes.railGun:
        SpriteHelper.playClip(fireIcon, "Icon_RailGun");
        SpriteHelper.playClip(weaponNotificationIcon, "Icon_RailGun");
        showAmmoBar();
        break;
      case HarryController.weaponTypes.rocketLauncher:
        SpriteHelper.playClip(fireIcon, "Icon_Rockts");
        SpriteHelper.playClip(weaponNotificationIcon, "Icon_Rockts");
        showAmmoBar();
        break;
    }
  }

  /// <summary>
  /// The completion handler is assigned rather than added. A restarted flash therefore replaces the
  /// old handler, and the sprite is switched off once, when the last clip ends.
  /// </summary>
  public void playFireButtonFlash()
  {
    fireFlash.gameObject.SetActive(true);

    SpriteHelper.playClip(fireFlash, "Button_ActivateAndDeactivate");
    fireFlash.AnimationCompleted = delegate
    {
      fireFlash.gameObject.SetActive(false);
      fireFlash.AnimationCompleted = null;
    };
  }

  /// <summary>
  /// Every call slides the fire button up, refills the full bar and shows the weapon notification.
  /// The flash and spawn animation play only when the bar was not already out. For example,
  /// switching from gatling gun to rail gun while the bar is out shows the notification again but
  /// skips the spawn clip.
  /// </summary>
  public virtual void showAmmoBar(HarryController inputHarryCtrlScript = null)
  {
    moveMenu(fireButtonMoverObj, new Vector3(-341, 586, 77), 0.3f, iTween.EaseType.easeOutBack, "none", gameObject);
    ammoBarFull.gameObject.transform.localScale = new Vector3(1, 1, 1);
    callWeaponNotification(inputHarryCtrlScript);

    if (ammoBarIsOut == false)
    {
      playFireButtonFlash();
      ammoBarIsOut = true;
      ammoBar.gameObject.SetActive(true);

      SpriteHelper.playClip(ammoBar, "AmmoMeter_Spawn");
      // The full and empty sprites are switched on only after the spawn clip ends, so they do not
      // draw over the spawn animation.
      ammoBar.AnimationCompleted = delegate
      {
        SpriteHelper.playClip(ammoBar, "AmmoMeter");
        ammoBarEmpty.gameObject.SetActive(true);
        ammoBarFull.gameObject.SetActive(true);
        ammoBar.AnimationCompleted = null;
      };
    }
  }

  /// <summary>
  /// The fire button always slides down, but the flash, sprite hiding and despawn clip run only
  /// when the bar was out.
  /// </summary>
  public void hideAmmoBar()
  {
    moveMenu(fireButtonMoverObj, new Vector3(-341, -480, 77), 0.3f, iTween.EaseType.easeInBack, "none", gameObject);

    if (ammoBarIsOut == true)
    {
      playFireButtonFlash();

      ammoBarIsOut = false;
      ammoBarEmpty.gameObject.SetActive(false);
      ammoBarFull.gameObject.SetActive(false);
      SpriteHelper.playClip(ammoBar, "AmmoMeter_Despawn");
      // This replaces any spawn handler still pending. If the bar is hidden mid-spawn, the spawn
      // handler that would switch the full and empty sprites on never runs.
      ammoBar.AnimationCompleted = delegate
      {
        ammoBar.gameObject.SetActive(false);
        ammoBar.AnimationCompleted = null;
      };
    }
  }

  /// <summary>
  /// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the wait stalls, even though
  /// the slide that follows ignores time scale.
  /// </summary>
  public IEnumerator hideSideNotificationAfter(GameObject objectToMove, Vector3 targetPos, float moveTime, float hideAfter, string onCompleteCall)
  {
    yield return new WaitForSeconds(hideAfter);
    hideSideNotification(objectToMove, targetPos, moveTime, onCompleteCall);
  }

  /// <summary>
  /// The notification text comes from LevelManager.Instance.harryCtrlScript's weapon, whichever
  /// controller is passed in. The slide-in ends by calling moveOutWeaponNotification by name.
  /// </summary>
  public virtual void callWeaponNotification(HarryController inputHarryCtrlScript = null)
  {
    showWeaponNotificationText();

    showSideNotification(weaponNotificationMover, new Vector3(-440, -270, 25), sideBarMoveInMoveOutTime, "moveOutWeaponNotification");
  }

  /// <summary>
  /// Runs as the iTween oncomplete of the slide-in. It shows the icon, plays the flash once, then
  /// schedules the slide back to x 150 after showWeaponNotificationFor seconds, ending in
  /// hideWeaponNotification.
  /// </summary>
  public virtual void moveOutWeaponNotification()
  {
    weaponNotificationIcon.gameObject.SetActive(true);
    weaponNotificationFlash.gameObject.SetActive(true);
    weaponNotificationFlash.Play();
    weaponNotificationFlash.AnimationCompleted = delegate
    {
      weaponNotificationFlash.gameObject.SetActive(false);
      weaponNotificationFlash.AnimationCompleted = null;
    };

    StartCoroutine(hideSideNotificationAfter(weaponNotificationMover, new Vector3(150, -270, 25), sideBarMoveInMoveOutTime, showWeaponNotificationFor, "hideWeaponNotification"));
  }

  /// <summary>
  /// machineGun and any other unlisted weapon leave the previous text in place. The text object is
  /// activated in every case.
  /// </summary>
  public virtual void showWeaponNotificationText()
  {
    switch (LevelManager.Instance.harryCtrlScript.currentWeaponType)
    {
      case HarryController.weaponTypes.railGun:
        weaponNotificationText.text = "Laser Beam";
        break;
      case HarryController.weaponTypes.gatlingGun:
        weaponNotificationText.text = "Gatling Gun";
        break;
      case HarryController.weaponTypes.lightningGun:
        weaponNotificationText.text = "Lightning";
        break;
      case HarryController.weaponTypes.rocketLauncher:
        weaponNotificationText.text = "Rockets";
        break;
    }

    weaponNotificationText.gameObject.SetActive(true);
  }

  /// <summary>
  /// Only the icon is hidden. The text object stays active and moves out of view with the
  /// notification bar.
  /// </summary>
  public void hideWeaponNotification()
  {
    weaponNotificationIcon.gameObject.SetActive(false);
  }

  /// <summary>
  /// In single-player mode the fill is current divided by total ammo. For example, 15 of 60 gives a
  /// Y scale of 0.25. The update is ignored while the bar is hidden. If totalAmmo is 0, the float
  /// division yields Infinity, or NaN when currentAmmo is also 0, instead of throwing.
  /// </summary>
  public void updateAmmoBarBullets(HarryController inputHarryCtrlScript, int currentAmmo, int totalAmmo)
  {
    if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
    {
      if (ammoBarIsOut == true)
      {
        float newScale = ((float)currentAmmo / (float)totalAmmo);
        ammoBarFull.transform.localScale = new Vector3(1, newScale, 1);
      }
    }

    if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
    {
      allAmmoBarScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
      allAmmoBarScripts[inputHarryCtrlScript.playerNumber].updateAmmoBarBullets(currentAmmo, totalAmmo);
    }
  }

  /// <summary>
  /// Resets only the X scale of the progress bar to 1, meaning full, and keeps Y and Z. The bar
  /// then slides in at y -510, and updatePowerupNotification shrinks it afterwards.
  /// </summary>
  public virtual void showFireratePowerupNotification(HarryController inputHarryCtrlScript)
  {
    weaponPowerupRateProgressBar.transform.localScale = new Vector3(1, weaponPowerupRateProgressBar.transform.localScale.y, weaponPowerupRateProgressBar.transform.localScale.z);
    showSideNotification(weaponPowerupRateNotificationMover, new Vector3(-440, -510, 25), sideBarMoveInMoveOutTime, string.Empty);
  }

  public virtual void hideFireratePowerupNotification(HarryController inputHarryCtrlScript)
  {
    hideSideNotification(weaponPowerupRateNotificationMover, new Vector3(150, -510, 25), sideBarMoveInMoveOutTime, string.Empty);
  }

  /// <summary>
  /// Pops the menu from scale 4 down to 1 in 0.15 s. Stopping and restarting the coroutine by its
  /// string name restarts the hide timer on repeated calls, because StopCoroutine(string) only
  /// stops coroutines started with the string overload.
  /// </summary>
  public void showFireratePowerupNotificationMenu()
  {
    unhideAndScale(weaponPowerupRateMenuObj, new Vector3(4, 4, 4), Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
    StopCoroutine("hideFireratePowerupNotificationMenu");
    StartCoroutine("hideFireratePowerupNotificationMenu");
  }

  /// <summary>
  /// Timeline: after 0.3 s the camera shakes for 0.3 s, after a further 1.5 s the menu shrinks to
  /// zero over 0.15 s, and then hideFireRateMenu deactivates it.
  /// </summary>
  IEnumerator hideFireratePowerupNotificationMenu()
  {
    yield return new WaitForSeconds(0.3f);
    CameraShake.Instance.startShake(new Vector3(40, 40, 40), 0.3f);
    yield return new WaitForSeconds(1.5f);
    scaleMenu(weaponPowerupRateMenuObj, Vector3.zero, 0.15f, iTween.EaseType.easeInBack, "hideFireRateMenu", gameObject);
  }

  /// <summary>
  /// Called by name as the iTween oncomplete, so renaming it breaks the hide.
  /// </summary>
  void hideFireRateMenu()
  {
    weaponPowerupRateMenuObj.SetActive(false);
  }

  /// <summary>
  /// Same pattern as the fire-rate notification, but at y -395. The progress bar's X scale is reset
  /// to 1 before the slide-in.
  /// </summary>
  public virtual void showDamagePowerupNotification(HarryController inputHarryCtrlScript)
  {
    weaponPowerupDamageProgressBar.transform.localScale = new Vector3(1, weaponPowerupDamageProgressBar.transform.localScale.y, weaponPowerupDamageProgressBar.transform.localScale.z);
    showSideNotification(weaponPowerupDamageNotificationMover, new Vector3(-440, -395, 25), sideBarMoveInMoveOutTime, string.Empty);
  }

  /// <summary>
  /// Same restartable pop-in and timed hide as the fire-rate menu, using its own coroutine name so
  /// the two timers do not cancel each other.
  /// </summary>
  public void showDamagePowerupNotificationMenu()
  {
    unhideAndScale(weaponPowerupDamageMenuObj, new Vector3(4, 4, 4), Vector3.one, 0.15f, iTween.EaseType.easeOutBack, string.Empty, gameObject);
    StopCoroutine("hideDamagePowerupNotificationMenu");
    StartCoroutine("hideDamagePowerupNotificationMenu");
  }

  IEnumerator hideDamagePowerupNotificationMenu()
  {
    yield return new WaitForSeconds(0.3f);
    CameraShake.Instance.startShake(new Vector3(40, 40, 40), 0.3f);
    yield return new WaitForSeconds(1.5f);
    scaleMenu(weaponPowerupDamageMenuObj, Vector3.zero, 0.15f, iTween.EaseType.easeInBack, "hideDamageMenu", gameObject);
  }

  void hideDamageMenu()
  {
    weaponPowerupDamageMenuObj.SetActive(false);
  }

  public virtual void hideDamagePowerupNotification(HarryController inputHarryCtrlScript)
  {
    hideSideNotification(weaponPowerupDamageNotificationMover, new Vector3(150, -395, 25), sideBarMoveInMoveOutTime, string.Empty);
  }

  /// <summary>
  /// Changes only the X scale. For example, 0.5 halves the bar's width while its height and depth
  /// stay the same.
  /// </summary>
  public virtual void updatePowerupNotification(GameObject progressBar, float scaleValue)
  {
    progressBar.transform.localScale = new Vector3(scaleValue, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
  }

  public void updateCombo(HarryController inputHarryCtrlScript, int comboValue)
  {
    allComboButtonScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
    allComboButtonScripts[inputHarryCtrlScript.playerNumber].updateCombo(inputHarryCtrlScript, comboValue);
  }

  public void hideComboBar(HarryController inputHarryCtrlScript, bool showEffects = true)
  {
    allComboButtonScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
    allComboButtonScripts[inputHarryCtrlScript.playerNumber].hideComboBar();
  }

  public void showPistonInactive(HarryController inputHarryCtrlScript)
  {
    if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
    {
    }
  }

  /// <summary>
  /// Sets the text, slides the bar in at y -150 and plays the next clip from LevelManager's
  /// controller aodioHarryExcited list. With three clips the index runs 0, 1, 2, 0. The list must
  /// not be empty.
  /// </summary>
  public virtual void showComboNotification(HarryController inputHarryCtrlScript, string inputText)
  {
    comboExtraNotificationText.text = inputText;
    showSideNotification(comboExtraNotificationMover, new Vector3(-440, -150, 25), sideBarMoveInMoveOutTime, "showExtraComboText");

    SoundManager.Instance.playSoundSFX(LevelManager.Instance.harryCtrlScript.aodioHarryExcited[harryExcitedSFXIndex]);
    harryExcitedSFXIndex++;
    if (harryExcitedSFXIndex >= LevelManager.Instance.harryCtrlScript.aodioHarryExcited.Count)
    {
      harryExcitedSFXIndex = 0;
    }
  }

  /// <summary>
  /// Runs as the oncomplete of the slide-in. It marks the bar as out, punches the thumb icon and
  /// schedules the hide after LevelManager.showExtraComboTextFor seconds.
  /// </summary>
  void showExtraComboText()
  {
    comboExtraBarIsOut = true;
    comboExtraThumbIcon.SetActive(true);
    iTween.PunchScale(comboExtraThumbIcon, new Vector3(1.5f, 1.5f, 1.5f), 0.65f);
    StartCoroutine(hideComboNotificationAfter(LevelManager.Instance.showExtraComboTextFor));
  }

  /// <summary>
  /// The flag is checked again after the wait, so a bar already hidden in the meantime is left
  /// alone. The slide-out then starts with no further delay.
  /// </summary>
  public IEnumerator hideComboNotificationAfter(float inputTime)
  {
    yield return new WaitForSeconds(inputTime);

    if (comboExtraBarIsOut == true)
    {
      StartCoroutine(hideSideNotificationAfter(comboExtraNotificationMover, new Vector3(150, -150, 25), sideBarMoveInMoveOutTime, 0, "hideExtraComboText"));
    }
  }

  /// <summary>
  /// Runs when the slide-out completes. The flag check makes a second completion harmless.
  /// </summary>
  void hideExtraComboText()
  {
    if (comboExtraBarIsOut == true)
    {
      comboExtraBarIsOut = false;
      comboExtraThumbIcon.SetActive(false);
    }
  }

  /// <summary>
  /// Hides the death overlays first so they do not stay over the win screen.
  /// </summary>
  public virtual void callWinMenu(HarryController inputHarryCtrlScript = null)
  {
    hideDeathScreen();
    fsmManager.changeState<State_GUI_showingWinEndScreen>();
  }

  /// <summary>
  /// Fills the coin total with "N0" group separators, for example 12345 becomes "12,345" under an
  /// English culture. It then picks the pause state matching the player mode.
  /// </summary>
  public virtual void callPauseMenu()
  {
    totalCoinsText.text = GameManager.Instance.totalCoinsCollected.ToString("N0");

    if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
    {
      fsmManager.changeState<State_GUI_showingPausedScreen>();
    }
    else
    {
      fsmManager.changeState<State_GUI_showingPausedScreenMulti>();
    }
  }

  public virtual void callHarryDeathMenu()
  {
    hideDeathScreen();
    fsmManager.changeState<State_GUI_showingHarryDeadScreen>();
  }

  /// <summary>
  /// Waits through CoroutineUtil.WaitForRealSeconds as a nested coroutine before switching to the
  /// death screen state.
  /// </summary>
  public virtual IEnumerator callHarryDeathMenuAfter(float waitingTime)
  {
    yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(waitingTime));
    callHarryDeathMenu();
  }

  public virtual void callScientistDeathMenu()
  {
    hideDeathScreen();
    fsmManager.changeState<State_GUI_showingScientistDeadScreen>();
  }

  public void callMissionFailedMenu()
  {
    fsmManager.changeState<State_GUI_showingLevelFailedScreen>();
  }

  /// <summary>
  /// The iTween wrappers below all tween local values, ignore time scale and send the oncomplete
  /// message by name to objectCaller.
  /// </summary>
  public void scaleMenu(GameObject menuToScale, Vector3 scaleAmount, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
  {
    iTween.ScaleTo(menuToScale, iTween.Hash("scale", scaleAmount, "islocal", true, "time", scaleTime, "easeType", inputEasyType, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
  }

  public void moveMenu(GameObject menuToMove, Vector3 position, float moveTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
  {
    iTween.MoveTo(menuToMove, iTween.Hash("position", position, "islocal", true, "time", moveTime, "easeType", inputEasyType, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
  }

  /// <summary>
  /// Activates the object and sets its start scale before the tween, so it appears at scaleFrom at
  /// once. For example, scaling from (4,4,4) to one gives a shrinking pop-in.
  /// </summary>
  public void unhideAndScale(GameObject inputObj, Vector3 scaleFrom, Vector3 scaleTo, float scaleTime, iTween.EaseType inputEasyType, string onCompleteCall, GameObject objectCaller)
  {
    inputObj.SetActive(true);
    inputObj.transform.localScale = scaleFrom;
    iTween.ScaleTo(inputObj, iTween.Hash("scale", scaleTo, "islocal", true, "time", scaleTime, "easeType", inputEasyType, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", objectCaller));
  }

  /// <summary>
  /// Plays the animator's default clip once, then deactivates it and clears the handler so it does
  /// not fire on a later play.
  /// </summary>
  public void playEffectAnim(tk2dSpriteAnimator anim)
  {
    anim.gameObject.SetActive(true);
    anim.Play();
    anim.AnimationCompleted = delegate
    {
      anim.gameObject.SetActive(false);
      anim.AnimationCompleted = null;
    };
  }

  /// <summary>
  /// easeOutBack overshoots past targetPos and settles back. The oncomplete message always goes to
  /// this GameObject, and an empty name is passed when nothing should follow.
  /// </summary>
  public void showSideNotification(GameObject objectToMove, Vector3 targetPos, float moveTime, string onCompleteCall)
  {
    iTween.MoveTo(objectToMove, iTween.Hash("position", targetPos, "islocal", true, "time", moveTime, "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", gameObject));
  }

  /// <summary>
  /// easeInBack pulls back slightly before moving away, the mirror of showSideNotification.
  /// </summary>
  public void hideSideNotification(GameObject objectToMove, Vector3 targetPos, float moveTime, string onCompleteCall)
  {
    iTween.MoveTo(objectToMove, iTween.Hash("position", targetPos, "islocal", true, "time", moveTime, "easeType", iTween.EaseType.easeInBack, "ignoretimescale", true, "oncomplete", onCompleteCall, "onCompleteTarget", gameObject));
  }

  /// <summary>
  /// Shakes the pause and end tablet, not the camera, and keeps shaking while the game is paused.
  /// </summary>
  public void startShake(Vector3 shakePower, float shakeTime)
  {
    iTween.ShakePosition(endPauseMenuMoverObj, iTween.Hash("amount", shakePower, "time", shakeTime, "ignoretimescale", true));
  }

  /// <summary>
  /// Parses the current text with AllowThousands, so "1,250" plus 50 becomes "1,300". The text must
  /// hold a number in the current culture, or int.Parse throws FormatException.
  /// </summary>
  public void addToEndScreenCoins(int amount)
  {
    unhideAndScale(levelScoreMenuCoinText.gameObject, new Vector3(1.2f, 1.2f, 1.2f), Vector3.one, 0.1f, iTween.EaseType.easeOutBack, "none", gameObject);
    int currentValue = int.Parse(levelScoreMenuCoinText.text, System.Globalization.NumberStyles.AllowThousands);
    currentValue += amount;
    levelScoreMenuCoinText.text = currentValue.ToString("N0");
  }

  /// <summary>
  /// Zero-pads to at least six digits: 4321 becomes "004321". Longer values print in full, and
  /// negatives get a leading minus, as in "-000005".
  /// </summary>
  public string getFormattedScoreText(int inputScore)
  {
    return inputScore.ToString("000000");
  }

  /// <summary>
  /// The objects checked for null here are optional in the scene. Every other referenced object
  /// must be assigned, or this throws part way through.
  /// </summary>
  public void hideAllEndPauseMenuContents()
  {
    homeButton.gameObject.SetActive(false);
    nextButton.gameObject.SetActive(false);
    pauseBackButton.gameObject.SetActive(false);
    reloadButton.gameObject.SetActive(false);
    endPauseScoreObj.SetActive(false);
    totalCoinObj.SetActive(false);
    levelScoreMenuTimeLeftText.gameObject.SetActive(false);
    if (newHighScoreObj != null) newHighScoreObj.SetActive(false);
    levelScoreMenuObj.SetActive(false);
    leaderBoardMenuObj.SetActive(false);
    replayGlow.gameObject.SetActive(false);
    replayArrow.gameObject.SetActive(false);
    tabletLeftHand.gameObject.SetActive(false);
    tabletRightHand.gameObject.SetActive(false);
    if (levelClearedBoxObj != null) levelClearedBoxObj.SetActive(false);
    pauseText.gameObject.SetActive(false);
    if (levelClearedEffectAnim != null) levelClearedEffectAnim.gameObject.SetActive(false);
    if (levelClearedTextAnim != null) levelClearedTextAnim.gameObject.SetActive(false);
    levelScoreMenuBGEffectScript.gameObject.SetActive(false);
    levelScoreMenuBGEffectWeaponAnim.gameObject.SetActive(false);
    if (unlockBaseMenuObj != null) unlockBaseMenuObj.SetActive(false);
    soundSFXButton.gameObject.SetActive(false);
    musicButton.gameObject.SetActive(false);
    if (volumeCTRL != null) volumeCTRL.gameObject.SetActive(false);
  }

  /// <summary>
  /// Frame colour matching is exact and case-sensitive. Any value other than "yellow", "blue" or
  /// "red" leaves the header clips unchanged while the texts and colours still update.
  /// </summary>
  public void changeLevelScoreMenuBorder(string inputColorForFrame, string inputTextForLevelNumber, Color inputColorForLevelNumber,
    string inputTextForMenuText, Color inputColorForMenuText, string inputTextForTimeLeft, Color inputColorForTimeLeft)
  {
    levelScoreMenuText.text = inputTextForMenuText;
    levelScoreMenuText.color = inputColorForMenuText;
    levelScoreMenuCurrentLevelText.text = inputTextForLevelNumber;
    levelScoreMenuCurrentLevelText.color = inputColorForLevelNumber;
    levelScoreMenuTimeLeftText.text = inputTextForTimeLeft;
    levelScoreMenuTimeLeftText.color = inputColorForTimeLeft;

    switch (inputColorForFrame)
    {
      case "yellow":
        levelScoreMenuUpperBorderLeft.Play("Tablet_Header_Yellow");
        levelScoreMenuUpperBorderRight.Play("Tablet_Header_Yellow");
        break;
      case "blue":
        levelScoreMenuUpperBorderLeft.Play("Tablet_Header_Blue");
        levelScoreMenuUpperBorderRight.Play("Tablet_Header_Blue");
        break;
      case "red":
        levelScoreMenuUpperBorderLeft.Play("Tablet_Header_Red");
        levelScoreMenuUpperBorderRight.Play("Tablet_Header_Red");
        break;
    }
  }

  /// <summary>
  /// Unlike iTween.PunchScale, this jumps to scaleAmount and eases back to unit scale, activating
  /// the object first.
  /// </summary>
  public void punchScale(GameObject inputGameObject, Vector3 scaleAmount, float time)
  {
    inputGameObject.SetActive(true);
    inputGameObject.transform.localScale = scaleAmount;
    iTween.ScaleTo(inputGameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", time, "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true));
  }

  /// <summary>
  /// Hides the freeze overlays, switches the level to its paused state and turns off touch controls
  /// before the tablet slides to y 0. onCompleteFunction is sent by name to this GameObject when
  /// the slide ends.
  /// </summary>
  public virtual void showPauseMenu(string onCompleteFunction = "none")
  {
    pauseVignette.SetActive(true);
    UIManager.Instance.freezeScreenLeft.SetActive(false);
    UIManager.Instance.freezeScreenRight.SetActive(false);
    LevelManager.Instance.fsmManager.changeState<State_Level_isPaused>();
    LevelManager.Instance.activateTouchControls(false);

    Vector3 targetPos = new Vector3(0f, 0f, -150f);
    iTween.MoveTo(endPauseMenuMoverObj, iTween.Hash("position", targetPos, "islocal", true, "time", tabletMoveInMoveOutTime,
                                                    "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", onCompleteFunction, "onCompleteTarget", gameObject));
  }

  /// <summary>
  /// Reverses showPauseMenu. The GUI state returns to updateGUI, the level resumes, touch controls
  /// come back and the tablet slides to y -2000.
  /// </summary>
  public virtual void callHidePauseMenu()
  {
    pauseVignette.SetActive(false);
    fsmManager.changeState<State_GUI_updateGUI>();
    LevelManager.Instance.fsmManager.changeState<State_Level_isPlaying>();
    LevelManager.Instance.activateTouchControls(true);

    Vector3 targetPos = new Vector3(0f, -2000f, -150f);
    iTween.MoveTo(endPauseMenuMoverObj, iTween.Hash("position", targetPos, "islocal", true, "time", tabletMoveInMoveOutTime,
                              "easeType", iTween.EaseType.easeInBack, "ignoretimescale", true));
  }

  /// <summary>
  /// Only opens a confirmation message menu. The reload itself is done by callLevelReload.
  /// </summary>
  public void retryButtonPressed()
  {
    showMessageMenu("Retry?", "Do you really want to reload the current level?", MessageMenu.messageType.confirmMessage);
  }

  /// <summary>
  /// Time.timeScale persists across scene loads, so it is reset to 1 before reloading. Otherwise a
  /// reload from pause would start frozen.
  /// </summary>
  public void callLevelReload()
  {
    UIManager.Instance.uiControllerManager.gameObject.SetActive(false);
    Time.timeScale = 1f;
    SettingsManager.Instance.pauseIsOn = false;
    GameManager.Instance.currentLevelShowIntro = false;
    Application.LoadLevel(Application.loadedLevelName);
  }

  /// <summary>
  /// Resets time scale and pause, saves to the active slot, then loads the "mainUI" scene with the
  /// level-select flag set.
  /// </summary>
  public void callHomeMenu()
  {
    Time.timeScale = 1f;
    SettingsManager.Instance.pauseIsOn = false;
    GameManager.Instance.showLevelSelectOnStart = true;
    GameManager.Instance.saveSettings((int)GameManager.Instance.currentActivatedSaveSlot);
    GameManager.Instance.loadLevel("mainUI");
  }

  public void showLeftHelp()
  {
    helpLeftObj.SetActive(true);
  }

  public void showRightHelp()
  {
    helpRightObj.SetActive(true);
  }

  public void hideLeftHelp()
  {
    helpLeftObj.SetActive(false);
  }

  public void hideRightHelp()
  {
    helpRightObj.SetActive(false);
  }

  /// <summary>
  /// Activates the notifier and plays the given clip name on its icon. An unknown clip name is
  /// passed straight to SpriteHelper.playClip.
  /// </summary>
  public virtual void showLeftCrateNotify(string inputIconAnimClip)
  {
    crateBoxNotifyLeftObj.SetActive(true);
    SpriteHelper.playClip(crateBoxNotifyLeftIconAnim, inputIconAnimClip);
  }

  public virtual void showRightCrateNotify(string inputIconAnimClip)
  {
    crateBoxNotifyRightObj.SetActive(true);
    SpriteHelper.playClip(crateBoxNotifyRightIconAnim, inputIconAnimClip);
  }

  public virtual void hideLeftCrateNotify()
  {
    crateBoxNotifyLeftObj.SetActive(false);
  }

  public virtual void hideRightCrateNotify()
  {
    crateBoxNotifyRightObj.SetActive(false);
  }

  /// <summary>
  /// The loop fader type uses all three overlays. showDeathScreenAndFadeOut uses a single fade on
  /// the centre overlay only.
  /// </summary>
  public void showDeathScreen()
  {
    deathScreenFadeScript.currentFadingType = DeathScreenFader.fadingTypes.loop;
    deathScreenCenterObj.SetActive(true);
    deathScreenLeftObj.SetActive(true);
    deathScreenRightObj.SetActive(true);
  }

  public void showDeathScreenAndFadeOut()
  {
    deathScreenFadeScript.currentFadingType = DeathScreenFader.fadingTypes.single;
    deathScreenCenterObj.SetActive(true);
  }

  /// <summary>
  /// Switches off all three overlays whichever of the two show methods was used.
  /// </summary>
  public void hideDeathScreen()
  {
    deathScreenCenterObj.SetActive(false);
    deathScreenLeftObj.SetActive(false);
    deathScreenRightObj.SetActive(false);
  }

  public void setDeathScreenFadeSpeed(float inputSpeed)
  {
    deathScreenFadeScript.fadingSpeed = inputSpeed;
  }

  /// <summary>
  /// Only the minutes and seconds parts of the TimeSpan are used. 3725 s (1 h 2 min 5 s) shows as
  /// "02:05", and 65.9 s shows as "01:05" because the fraction is dropped.
  /// </summary>
  public string getFormatedTimer(float inputTime)
  {
    System.TimeSpan ts = System.TimeSpan.FromSeconds(inputTime);
    return string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
  }

  public void moveInLevelTimer()
  {
  }

  /// <summary>
  /// Uses scaled time, so the 0.5 s gap stalls while Time.timeScale is 0.
  /// </summary>
  IEnumerator waitBeforeNextDialogue()
  {
    canShowNextDialogue = false;
    yield return new WaitForSeconds(0.5f);
    canShowNextDialogue = true;
  }

  /// <summary>
  /// Blocks the next line for 0.5 s and resolves the term. With no term, both bubbles hide and the
  /// portraits slide out. Otherwise the speaker's previous sounds are despawned, their next clip
  /// plays, their bubble shows and the other hides, and LocalizeAll redraws the text for the new
  /// term.
  /// </summary>
  public void showDialogue(string addedString = "")
  {
    StartCoroutine(waitBeforeNextDialogue());
    string idString = getCurrentTerm(addedString);

    if (idString == null)
    {
      UIManager.Instance.hideBigHarryText();
      UIManager.Instance.hideBigScientistText();
      StartCoroutine(hideScientistAndHarryAfter());
    }

    if (idString != null)
    {
      if (idString.Contains("scientist"))
      {
        if (currentHarryDialogueSFX != null) SoundManager.Instance.despawnSound(currentHarryDialogueSFX, "soundsSFX");
        if (currentScientistDialogueSFX != null) SoundManager.Instance.despawnSound(currentScientistDialogueSFX, "soundsSFX");
        // The index wraps to 0 after the last clip, so speech sounds cycle per speaker,
        // independent of the dialogue index.
        currentScientistDialogueSFX = SoundManager.Instance.playSoundSFX(UIManager.Instance.allScientistSpeechSFX[scientistDialogueSFXIndex]);
        UIManager.Instance.showBigScientistText();
        UIManager.Instance.hideBigHarryText();
        I2.Loc.Localize bigScientistLocalizeScript = bigScientistText.GetComponent<I2.Loc.Localize>();
        bigScientistLocalizeScript.SetTerm(idString);
        I2.Loc.LocalizationManager.LocalizeAll();
        scientistDialogueSFXIndex++;
        if (scientistDialogueSFXIndex >= UIManager.Instance.allScientistSpeechSFX.Count)
        {
          scientistDialogueSFXIndex = 0;
        }
      }

      if (idString.Contains("harry"))
      {
        if (currentScientistDialogueSFX != null) SoundManager.Instance.despawnSound(currentScientistDialogueSFX, "soundsSFX");
        if (currentHarryDialogueSFX != null) SoundManager.Instance.despawnSound(currentHarryDialogueSFX, "soundsSFX");
        currentHarryDialogueSFX = SoundManager.Instance.playSoundSFX(UIManager.Instance.allHarrySpeechSFX[harryDialogueSFXIndex]);
        UIManager.Instance.showBigHarryText();
        UIManager.Instance.hideBigScientistText();
        I2.Loc.Localize bigHarryLocalizeScript = bigHarryText.GetComponent<I2.Loc.Localize>();
        bigHarryLocalizeScript.SetTerm(idString);
        I2.Loc.LocalizationManager.LocalizeAll();
        harryDialogueSFXIndex++;
        if (harryDialogueSFXIndex >= UIManager.Instance.allHarrySpeechSFX.Count)
        {
          harryDialogueSFXIndex = 0;
        }
      }
    }
  }

  /// <summary>
  /// Builds "Dialogue/" + level name + "_" + two-digit index + "_". For example, level "L1" at
  /// index 4 gives "Dialogue/L1_04_". It then checks "scientist" and "harry" plus addedString
  /// against the localization term list. An index of 123 keeps all three digits.
  /// </summary>
  string getCurrentTerm(string addedString = "")
  {
    string tempTerm = string.Empty;
    string levelName = GameManager.Instance.getCurrentLevelName();

    bool scientistFound = false;
    bool harryFound = false;

    string currentDialogueIndexString = currentDialogueIndex.ToString("00");
    tempTerm = "Dialogue/" + levelName + "_" + currentDialogueIndexString + "_";

    List<string> allTerms = I2.Loc.LocalizationManager.GetTermsList();
    if (allTerms.Contains(tempTerm + "scientist" + addedString) == true)
    {
      scientistFound = true;
      tempTerm += "scientist" + addedString;
    }
    if (allTerms.Contains(tempTerm + "harry" + addedString) == true)
    {
      harryFound = true;
      tempTerm += "harry" + addedString;
    }

    if (scientistFound == false && harryFound == false)
    {
      // Returning null signals showDialogue that the level's dialogue has ended.
      return null;
    }

    return tempTerm;
  }

  /// <summary>
  /// The 0.5 s delay lets the bubbles hide before the portraits slide out. dialogueFinished is set
  /// after the slide starts, not when it ends.
  /// </summary>
  IEnumerator hideScientistAndHarryAfter()
  {
    yield return new WaitForSeconds(0.5f);
    UIManager.Instance.hideScientistAndHarry();
    dialogueFinished = true;
  }

  /// <summary>
  /// Both portraits slide in over 0.5 s to y 10, at x -320 and x -230.
  /// </summary>
  public void showScientistAndHarry()
  {
    print("now showing scientist and Harry");
    Vector3 targetPos = new Vector3(-320, 10f, 0);
    iTween.MoveTo(bigScientistMoverObj, iTween.Hash("position", targetPos, "islocal", true, "time", 0.5f,
                              "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true));
    Vector3 targetPos2 = new Vector3(-230, 10f, 0);
    iTween.MoveTo(bigHarryMoverObj, iTween.Hash("position", targetPos2, "islocal", true, "time", 0.5f,
                              "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true));
  }

  /// <summary>
  /// The hide targets use different x values from the shown positions, so each portrait moves
  /// sideways as it drops to y -1000.
  /// </summary>
  public void hideScientistAndHarry()
  {
    Vector3 targetPos = new Vector3(-230, -1000f, 0);
    iTween.MoveTo(bigScientistMoverObj, iTween.Hash("position", targetPos, "islocal", true, "time", 0.5f,
                              "easeType", iTween.EaseType.easeInBack, "ignoretimescale", true));
    Vector3 targetPos2 = new Vector3(-340, -1000f, 0);
    iTween.MoveTo(bigHarryMoverObj, iTween.Hash("position", targetPos2, "islocal", true, "time", 0.5f,
                              "easeType", iTween.EaseType.easeInBack, "ignoretimescale", true));
  }

  /// <summary>
  /// Each mover object must have at least one child, because its first child is toggled together
  /// with the bubble. The three other show and hide helpers follow the same rule.
  /// </summary>
  public void showBigScientistText()
  {
    bigScientistText.gameObject.SetActive(true);
    bigScientistDialogueBox.gameObject.SetActive(true);
    bigScientistDialogueArrow.gameObject.SetActive(true);
    bigScientistMoverObj.transform.GetChild(0).gameObject.SetActive(true);
  }

  public void showBigHarryText()
  {
    bigHarryText.gameObject.SetActive(true);
    bigHarryDialogueArrow.gameObject.SetActive(true);
    bigHarryDialogueBox.gameObject.SetActive(true);
    bigHarryMoverObj.transform.GetChild(0).gameObject.SetActive(true);
  }

  public void hideBigScientistText()
  {
    bigScientistText.gameObject.SetActive(false);
    bigScientistDialogueBox.gameObject.SetActive(false);
    bigScientistDialogueArrow.gameObject.SetActive(false);
    bigScientistMoverObj.transform.GetChild(0).gameObject.SetActive(false);
  }

  public void hideBigHarryText()
  {
    bigHarryText.gameObject.SetActive(false);
    bigHarryDialogueArrow.gameObject.SetActive(false);
    bigHarryDialogueBox.gameObject.SetActive(false);
    bigHarryMoverObj.transform.GetChild(0).gameObject.SetActive(false);
  }

  /// <summary>
  /// The level time limit is cut to whole seconds and shown as mm:ss. For example, 150 becomes
  /// "02:30". Boss fights show "NO LIMIT". The box slides to y 140 and becomes visible on
  /// completion.
  /// </summary>
  public void showMissionBox()
  {
    pauseButton.gameObject.SetActive(false);
    foreach (StarSettings current in allStarSettingsMissionBox)
    {
      current.setToEmpty();
    }

    if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.bossFight)
    {
      missionScreenTimeText.text = getFormatedTimer((int)GameManager.Instance.getTimeLimit(GameManager.Instance.currentLevelNumber));
    }
    else
    {
      missionScreenTimeText.text = "NO LIMIT";
    }

    Vector3 targetPos = new Vector3(0f, 140f, 0f);
    iTween.MoveTo(missionScreenMoverObj, iTween.Hash("position", targetPos, "islocal", true, "time", tabletMoveInMoveOutTime,
                              "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", "setMissionBoxToVisible", "onCompleteTarget", gameObject));
  }

  /// <summary>
  /// In boss fights the score is read as seconds, so 95 shows "01:35". Other modes show the raw
  /// number, "95".
  /// </summary>
  void setMissionStarText(tk2dTextMesh inputTextMesh, int inputScore)
  {
    if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.bossFight)
    {
      inputTextMesh.text = getFormatedTimer(inputScore);
    }
    else
    {
      inputTextMesh.text = inputScore.ToString();
    }
  }

  void setMissionBoxToVisible()
  {
    missionBoxIsVisible = true;
  }

  void setMissionBoxToHidden()
  {
    missionBoxIsVisible = false;
  }

  /// <summary>
  /// Slides the box up to y 1500, and missionBoxIsVisible clears only once the slide completes.
  /// </summary>
  public void hideMissionBox()
  {
    Vector3 targetPos = new Vector3(0f, 1500f, 0f);
    iTween.MoveTo(missionScreenMoverObj, iTween.Hash("position", targetPos, "islocal", true, "time", tabletMoveInMoveOutTime,
                              "easeType", iTween.EaseType.easeInBack, "ignoretimescale", true, "oncomplete", "setMissionBoxToHidden", "onCompleteTarget", gameObject));
  }

  public void showEndSmoke()
  {
    fsmManager.changeState<State_GUI_showingSmoke>();
  }

  /// <summary>
  /// The null check skips raising the event when no handler is subscribed.
  /// </summary>
  public void callDestroyAllEvent()
  {
    if (levelTimeIsUp != null) levelTimeIsUp();
  }

  /// <summary>
  /// Hides the death overlays before the smoke state, so they do not stay behind the end sequence.
  /// </summary>
  public void callEndLevel()
  {
    hideDeathScreen();
    showEndSmoke();
  }

  /// <summary>
  /// Relies on the scene hierarchy. The fire button's grandparent, the parent of the first powerup
  /// button and of the score text, and the first health tank's parent are the containers being
  /// hidden.
  /// </summary>
  public void hideUIElementsForTutorialLevel()
  {
    fireButton_up.transform.parent.parent.gameObject.SetActive(false);
    allPowerupButtons[0].powerupButton.transform.parent.gameObject.SetActive(false);
    scoreTextMesh.transform.parent.gameObject.SetActive(false);
    moneyTextMesh.transform.gameObject.SetActive(false);
    allHealthTankScripts[0].transform.parent.gameObject.SetActive(false);
    coinIcon.transform.gameObject.SetActive(false);
  }

  /// <summary>
  /// Clones the prefab under the parent of "middleCenterUIAnchorOrig", which must exist. The clone
  /// is placed at x 0, at the main camera's height and 50 units ahead. updateButtonVisibility runs
  /// after the message type is set, so the buttons match the new type.
  /// </summary>
  public void showMessageMenu(string headLineText, string infoText, MessageMenu.messageType messageType)
  {
    GameObject msgMenuObj = (GameObject)Instantiate(messageMenuObj);
    GameObject originPoint = GameObject.Find("middleCenterUIAnchorOrig");
    msgMenuObj.transform.parent = originPoint.transform.parent;
    msgMenuObj.transform.position = new Vector3(0, Camera.main.transform.position.y, Camera.main.transform.position.z + 50f);
    MessageMenu messageMenuScript = msgMenuObj.GetComponent<MessageMenu>();
    messageMenuScript.headlineText.text = headLineText;
    messageMenuScript.infoText.text = infoText;
    messageMenuScript.currentMessageType = messageType;
    messageMenuScript.updateButtonVisibility();
    activeMessageMenu = msgMenuObj;
  }

  /// <summary>
  /// The demo message is placed at the camera's x and y, 50 units ahead, and stays at the root with
  /// no parent. Its reference is not kept.
  /// </summary>
  public void showDemoMessageMenu()
  {
    GameObject msgMenuObj = (GameObject)Instantiate(demoMessageMenuObj);
    msgMenuObj.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 50f);
  }

  /// <summary>
  /// The current toggle state is read from whether the on-state object is active. Turning off sets
  /// the SFX multiplier to 0 and deactivates both sound pools. Turning on reverses all four steps.
  /// </summary>
  void soundEffectsButtonClicked()
  {
    tk2dUIToggleButton toggleButton = soundSFXButton.gameObject.GetComponent<tk2dUIToggleButton>();
    if (toggleButton.onStateGO.activeSelf == true)
    {
      GameManager.Instance.soundSFXMultiplier = 0f;
      toggleButton.onStateGO.SetActive(false);
      toggleButton.offStateGO.SetActive(true);
      uiSFXPool.SetActive(false);
      soundSFXPool.SetActive(false);
    }
    else
    {
      GameManager.Instance.soundSFXMultiplier = 1f;
      toggleButton.onStateGO.SetActive(true);
      toggleButton.offStateGO.SetActive(false);
      uiSFXPool.SetActive(true);
      soundSFXPool.SetActive(true);
    }
  }

  /// <summary>
  /// Muting stops every coroutine on SoundManager and sets the current background music volume to
  /// 0. Unmuting restores origMusicVolume. If no music is playing, only the multiplier and the
  /// toggle visuals change.
  /// </summary>
  void musicButtonClicked()
  {
    tk2dUIToggleButton toggleButton = musicButton.gameObject.GetComponent<tk2dUIToggleButton>();
    if (toggleButton.onStateGO.activeSelf == true)
    {
      GameManager.Instance.musicMultiplier = 0f;
      toggleButton.onStateGO.SetActive(false);
      toggleButton.offStateGO.SetActive(true);
      SoundManager.Instance.StopAllCoroutines();
      if (LevelManager.Instance.currentBGMusic != null)
      {
        LevelManager.Instance.currentBGMusic.volume = 0;
      }
    }
    else
    {
      GameManager.Instance.musicMultiplier = 1f;
      toggleButton.onStateGO.SetActive(true);
      toggleButton.offStateGO.SetActive(false);
      if (LevelManager.Instance.currentBGMusic != null)
      {
        LevelManager.Instance.currentBGMusic.volume = origMusicVolume;
      }
    }
  }
  [HideInInspector]
  public float origMusicVolume;

  /// <summary>
  /// Waits 2.5 s, then blinks for the rest of the freeze. For example, a freezeHoldForTotal of 5 s
  /// leaves 2.5 s of blinking.
  /// </summary>
  public IEnumerator startFreezeBlinkAfter(tk2dSpriteAnimator animator)
  {
    float waitingTime = 2.5f;
    yield return new WaitForSeconds(waitingTime);
    StartCoroutine(SpriteHelper.blinkSpriteValue(animator, SettingsManager.Instance.freezeHoldForTotal - waitingTime, 0.2f, 0.02f, new Color(0f, 0f, 0f, 1f), new Color(0.5f, 0.5f, 0.5f, 1f)));
  }

  /// <summary>
  /// If two messages overlap, the earlier coroutine hides the bar when its own duration ends,
  /// cutting the later message short.
  /// </summary>
  public IEnumerator showNotificationMessageFor(string message, float duration)
  {
    mainNotificationBar.SetActive(true);
    mainNotificationText.gameObject.SetActive(true);
    mainNotificationText.text = message;

    yield return new WaitForSeconds(duration);

    mainNotificationBar.SetActive(false);
    mainNotificationText.gameObject.SetActive(false);
  }

  [HideInInspector]
  public int harryExcitedSFXIndex;

  public void setPunishIcon(HarryController inputHarryCtrlScript)
  {
  }

  public void hidePunishIcons(HarryController inputHarryCtrlScript)
  {
  }

  /// <summary>
  /// The starting local position is recorded first, so the object returns exactly there. The last
  /// 0.3 s wait matches the slide-back time before the object is deactivated.
  /// </summary>
  private IEnumerator showHarryAlarmFor(GameObject objectToShow, Vector3 localTargetPos, float duration)
  {
    Vector3 origLocalPos = objectToShow.transform.localPosition;
    objectToShow.SetActive(true);
    moveMenu(objectToShow, localTargetPos, 0.3f, iTween.EaseType.easeOutBack, "none", gameObject);

    yield return new WaitForSeconds(duration);

    moveMenu(objectToShow, origLocalPos, 0.3f, iTween.EaseType.easeInBack, "none", gameObject);

    yield return new WaitForSeconds(0.3f);

    objectToShow.SetActive(false);
  }

  /// <summary>
  /// Finds "_PoolManager" by name, which must exist and be active, then returns the first SpawnPool
  /// child object whose name matches exactly, or null if none does. GetComponentsInChildren without
  /// arguments skips inactive children.
  /// </summary>
  public GameObject getPoolObj(string name)
  {
    GameObject poolObj = null;
    GameObject gameObj = GameObject.Find("_PoolManager");
    PathologicalGames.SpawnPool[] allPools = gameObj.GetComponentsInChildren<PathologicalGames.SpawnPool>();
    for (int i = 0; i < allPools.Length; i++)
    {
      if (allPools[i].gameObject.name == name)
      {
        return allPools[i].gameObject;
      }
    }
    return poolObj;
  }
}
