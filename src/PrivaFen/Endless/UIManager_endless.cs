/*
 * Drives the endless-mode HUD and menus by overriding the base UIManager. Weapon, health, powerup
 * and notification calls go to per-player scripts indexed by the controller's playerNumber, and
 * the single- or two-player layout is chosen from GameManager's currentPlayers. End-of-game
 * outcomes and pausing become GUI state-machine changes through fsmManager. Upgrade-available
 * banners slide on and off screen through moveMenu, and two hidden flags keep repeated show or
 * hide calls from moving a banner twice. The cheer flash is hooked to EndlessWaves' end-of-waves
 * event while this component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager_endless : UIManager
{
	public delegate void UIendlessEvent();
	/// <summary>
	/// Static events that other objects can subscribe to. showUpgrade is raised when an upgrade
	/// banner first appears, and hideUpgrade when one is dismissed. Both are null-checked before
	/// raising, because an event with no subscribers is null.
	/// </summary>
	public static event UIendlessEvent showUpgrade;
	public static event UIendlessEvent hideUpgrade;
	
	//endless-related
	[Header("ENDLESS")]
	public SideNotificationEndless[] allNotificationScripts;
	/// <summary>
	/// Used only in two-player mode. Single player uses the base class's allHealthTankScripts
	/// instead.
	/// </summary>
	public HealthTankBehaviourEndless[] allEndlessHealthTankScripts;
	public tk2dTextMesh endlessTotalTimerTextSingle;
	public tk2dTextMesh endlessTotalTimerTextMulti;
	public EndlessUpgradeMenuBehaviour upgradeMenuPlayer1;
	public EndlessUpgradeMenuBehaviour upgradeMenuPlayer2;
	public List<UIControllerSelector> upgradeMenuPlayer1Selectors;
	public List<UIControllerSelector> upgradeMenuPlayer2Selectors;
	
	public GameObject vignetteForPauseObj;
	public GameObject vignetteForUpgrade;
	
	[Header("Difficulty Menu")]
	public List<UIControllerSelector> difficultyMenuSelectors;
	public GameObject difficultyMenuObj;
	public tk2dUIItem difficultyRegularButton;
	public tk2dUIItem difficultyHardButton;
	public tk2dUIItem difficultyOKButton;
	
	[Header("Ready Menu")]
	public tk2dUIItem readyMenuPlayerOneOkButton;
	public tk2dUIItem readyMenuPlayerTwoOkButton;
	public GameObject readyMenuPlayerOneWaitingGroup, readyMenuPlayerTwoWaitingGroup;
	public GameObject readyMenuPlayerOneConfirmGroup, readyMenuPlayerTwoConfirmGroup;
	public GameObject readyMenuPlayerOne, readyMenuPlayerTwo;
	/// <summary>
	/// In two-player mode, player one's ready panel is placed at x = -350 and player two's at x =
	/// +350, so the two panels sit side by side around the centre.
	/// </summary>
	public float readyMenuXOffset = 350;
	
	[Header("Pause Menu")]
	public List<UIControllerSelector> pauseEndlessMenuSelectors;
	public List<UIControllerSelector> pauseEndlessMenuSelectorsPlayer1;
	public List<UIControllerSelector> pauseEndlessMenuSelectorsPlayer2;
	public UIControllerSelector pauseEndlessPlayer1DoneSel;
	public UIControllerSelector pauseEndlessPlayer2DoneSel;
	
	public GameObject pauseEndlessStatsContainerSingle;
	public GameObject pauseEndlessStatsContainerMulti;
	
	public GameObject pauseEndlessPauseElements;
	public GameObject pauseEndlessWinElements;
	public GameObject pauseEndlessBaseElements;
	public GameObject pauseEndlessStatsElements;
	public GameObject pauseEndlessUpgradeElements;
	
	public EndlessUpgradeMenuBehaviour pauseEndlessUpgradeMenuSingle;
	public EndlessUpgradeMenuBehaviour pauseEndlessUpgradeMenuPlayer1;
	public EndlessUpgradeMenuBehaviour pauseEndlessUpgradeMenuPlayer2;
	
	/// <summary>
	/// Both flags start true, meaning hidden, so the first show call gets past its guard. Show sets
	/// a flag to false and hide sets it back to true. This keeps the relative slide offsets paired,
	/// so a banner never drifts further on screen.
	/// </summary>
	bool upgradeReminderHidden = true;
	bool upgradeFirstReminderHidden = true;
	public float upgradeMenuXOffset = 550;

	public GameObject winEndEndlessStatsContainerSingle;
	public GameObject winEndEndlessStatsContainerMulti;
	
	public tk2dTextMesh winEndEndlessRoomText;
	public tk2dTextMesh winEndEndlessRoomNumberText;
	
	public List<UIControllerSelector> winEndEndlessMenuSelectors;
	public UIControllerSelector winEndEndlessBackSelector;
	public UIControllerSelector winEndEndlessHomeSelector;
	public UIControllerSelector winEndEndlessRetrySelector;
	
	[Header("Waves Related")]
	public GameObject cheerFlashObjEndOfWave;
	public GameObject upgradeAvaiableNotificationFirstTime;
	public GameObject upgradeAvaiableNotificationReminder;	
	public GameObject upgradeAvaiableVignette;
	public GameObject waveNotificationBar;
	public tk2dTextMesh waveNotificationTextMesh;
	public tk2dTextMesh waveNotificationBonusTextMesh;
	public GameObject waveNotificationEndOfWaveContainer;
	public tk2dTextMesh waveNotificationEndOfWaveNextText;
	public tk2dTextMesh waveNotificationEndOfWaveNumberText;
	public GameObject waveNotificationEndOfWaveBar;
	public GameObject waveNotificationWaveClearedContainer;
	public GameObject waveNotificationBonusTarget;
	public tk2dSpriteAnimator waveNotificationBonusEffect;
	
	public tk2dTextMesh waveNumberInfoText;
	
	[Header("Win Menu")]
	public EndlessWinMenu winMenuScript;
	public GameObject endlessLeaderboardPrefab;
	
	[Header("Endless Sounds")]
	public AudioSource endlessAlarmSound;
	public AudioSource endlessUpgradeMenuPopupSFX;
	public AudioSource endlessUpgradeMenuBackSFX;
	
	public override void OnEnable()
	{
		// The base calls keep the base class's own subscriptions. The extra handler is added here
		// and removed in OnDisable, so the static event never calls into a disabled or destroyed
		// manager.
		base.OnEnable();
		EndlessWaves.waveScriptEndOfWavesReached +=  callCheerFlash;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		EndlessWaves.waveScriptEndOfWavesReached -=  callCheerFlash;
	}
	
	public override void Start()
	{
		// Only the controller manager is fetched here; base.Start is not called from this
		// override.
		uiControllerManager = UIControllerManager.Instance;
	}
	
	/// <summary>
	/// Progress advances by unscaled time times speed, so the count still runs while Time.timeScale
	/// is 0. With speed 2 it takes about half a second. Mathf.Lerp clamps t at 1, so the last frame
	/// shows targetScore exactly. Source and target can be in either order, so the same routine
	/// counts up or down, and values are truncated to int for display.
	/// </summary>
	public IEnumerator countDownScore(int sourceScore, int targetScore, tk2dTextMesh inputTextMesh, float speed)
	{
		float lerpValue = 0;
		while (lerpValue <= 1) {
			lerpValue += Time.unscaledDeltaTime*speed;
			float newValue = Mathf.Lerp(sourceScore, targetScore, lerpValue);
			inputTextMesh.text = ((int)newValue).ToString();
			yield return new WaitForEndOfFrame();
		}
	}	
	
	public override void updateWeaponIcon(HarryController inputHarryCtrlScript)
	{
		//if multiplayer
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			// In two-player mode, the player's ammo bar is given this controller before it is
			// shown or hidden. The machine gun hides the bar; every other weapon shows a side
			// notification and the bar.
			allAmmoBarScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
			
			if (inputHarryCtrlScript.currentWeaponType != HarryController.weaponTypes.machineGun) {
				allNotificationScripts[inputHarryCtrlScript.playerNumber].showWeaponNotification(inputHarryCtrlScript);
				allAmmoBarScripts[inputHarryCtrlScript.playerNumber].showAmmoBar();
			} else {
				allAmmoBarScripts[inputHarryCtrlScript.playerNumber].hideAmmoBar();
			}
		}
		
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			// In single player, the fire button and the notification icon always play the same
			// clip. The machine gun hides the ammo bar and each other listed weapon shows it. A
			// weapon type not listed here changes nothing.
			switch(inputHarryCtrlScript.currentWeaponType) {
				case HarryController.weaponTypes.machineGun:
					SpriteHelper.playClip( fireIcon, "Icon_FireWeapon" );
					SpriteHelper.playClip( weaponNotificationIcon, "Icon_FireWeapon" );
					hideAmmoBar();
					break;
				case HarryController.weaponTypes.gatlingGun:
					SpriteHelper.playClip( fireIcon, "Icon_GatlingGun" );
					SpriteHelper.playClip( weaponNotificationIcon, "Icon_GatlingGun" );
					showAmmoBar();
					break;
				case HarryController.weaponTypes.lightningGun:
					SpriteHelper.playClip( fireIcon, "Icon_ChainLightning" );
					SpriteHelper.playClip( weaponNotificationIcon, "Icon_ChainLightning" );
					showAmmoBar();
					break;
				case HarryController.weaponTypes.railGun:
					SpriteHelper.playClip( fireIcon, "Icon_RailGun" );
					SpriteHelper.playClip( weaponNotificationIcon, "Icon_RailGun" );
					showAmmoBar();
					break;
				case HarryController.weaponTypes.rocketLauncher:
					SpriteHelper.playClip( fireIcon, "Icon_Rockts" );
					SpriteHelper.playClip( weaponNotificationIcon, "Icon_Rockts" );
					showAmmoBar();
					break;
				default:
					break;
			}
		}	
	}
	
	public override void showAmmoBar(HarryController inputHarryCtrlScript = null)
	{
		// The fire button holder is moved to a fixed position on every call. The spawn animation,
		// however, runs only when the bar is not already out; later calls just refresh the scale
		// and the notification.
		moveMenu( fireButtonMoverObj, new Vector3(-341, 586, 77 ), 0.3f, iTween.EaseType.easeOutExpo, "none", gameObject );
		ammoBarFull.gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		callWeaponNotification();
		if( ammoBarIsOut == false ) {
			playFireButtonFlash();
			ammoBarIsOut = true;
			
			ammoBar.gameObject.SetActive( true );
			SpriteHelper.playClip( ammoBar, "AmmoMeter_Spawn" );
			// After the spawn clip finishes, this switches to the meter clip and reveals the empty
			// and full parts. It then clears itself so that later clip completions on ammoBar
			// don't run it again.
			ammoBar.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
				SpriteHelper.playClip( ammoBar, "AmmoMeter" );
				ammoBarEmpty.gameObject.SetActive(true);
				ammoBarFull.gameObject.SetActive(true);
				ammoBar.AnimationCompleted = null;
			};
		}
	}	
	
	public override void callWeaponNotification(HarryController inputHarryCtrlScript = null)
	{
		// Only single player shows this side notification. Two-player weapon notices go through
		// the per-player scripts in updateWeaponIcon.
		if( GameManager.Instance.currentPlayers == GameManager.players.singlePlayer ) {
			showWeaponNotificationText();
			showSideNotification( weaponNotificationMover, new Vector3( -740, -310, 25 ), sideBarMoveInMoveOutTime, "moveOutWeaponNotification" );
		}
	}
	
	public void stopAllScreenshakes()
	{
		CameraShake.Instance.stopShake();
	}
	
	public override IEnumerator callHarryDeathMenuAfter( float waitingTime ) {
		// The wait uses real seconds, so it finishes even while the game is paused. callWinMenu
		// with no controller leads to the out-of-time end screen.
		yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds( waitingTime ) );
		callWinMenu();
	}
	
	public override void callScientistDeathMenu()
	{
		hideDeathScreen();
		StartCoroutine( showScientistDeathMenuAfter());
	}
	
	private IEnumerator showScientistDeathMenuAfter()
	{
		// Unlike the real-seconds wait above, WaitForSeconds uses scaled time, so this delay
		// follows Time.timeScale.
		yield return new WaitForSeconds( 1.5f );
		fsmManager.changeState<State_GUI_endless_showingWinEndScreen_scientistDied>();
	}
	
	public void callCheerFlash()
	{
		// Subscribed to the end-of-waves event, and uses the base class's cheerFlashObj. The
		// end-of-wave variant below uses this class's own object.
		StartCoroutine(animateCheerFlash(cheerFlashObj));
		SoundManager.Instance.playSoundSFX( endOfRoundCheerSFX, false, 0, Vector3.zero );
	}
	
	public void callCheerFlashEndOfWave()
	{
		print("CHEER: Now animating cheerFlash");
		StartCoroutine(animateCheerFlash(cheerFlashObjEndOfWave));
		SoundManager.Instance.playSoundSFX( endOfRoundCheerSFX, false, 0, Vector3.zero );
	}
	
	private IEnumerator animateCheerFlash(GameObject obj)
	{
		obj.SetActive(true);
		float lerpValue = 0;
		// The object grows from scale 0.1 to 2 over about one second of scaled time and is then
		// deactivated. At 30 fps each frame adds about 0.033, so the flash lasts roughly 30
		// frames. Because it uses Time.deltaTime, a paused game freezes the flash.
		while (lerpValue < 1) {
			lerpValue += Time.deltaTime;
			float scaleVal = Mathf.Lerp(0.1f, 2f, lerpValue);
			obj.transform.localScale = new Vector3(scaleVal, scaleVal, scaleVal);
			yield return new WaitForEndOfFrame();
		}
		obj.SetActive(false);
	}
	
	public void showDifficultyMenu()
	{
		pauseVignette.SetActive( true );
		difficultyMenuObj.SetActive( true );
		// The menu slides to the local origin and keeps its current depth.
		moveMenu( difficultyMenuObj, new Vector3( 0, 0, difficultyMenuObj.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "", gameObject );
	}
	
	public void showReadyMenu()
	{
		// Turns off the vignette that showDifficultyMenu switched on. Both ready panels take
		// difficultyMenuObj's z, so they share its depth.
		pauseVignette.SetActive( false );
		if( GameManager.Instance.currentPlayers == GameManager.players.singlePlayer ) {
			readyMenuPlayerOne.SetActive (true);
			moveMenu( readyMenuPlayerOne, new Vector3( 0, 0, difficultyMenuObj.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "", gameObject );
		}
		if( GameManager.Instance.currentPlayers == GameManager.players.twoPlayer ) {
			readyMenuPlayerOne.SetActive (true);
			readyMenuPlayerTwo.SetActive (true);
			moveMenu( readyMenuPlayerOne, new Vector3( -readyMenuXOffset, 0, difficultyMenuObj.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "", gameObject );
			moveMenu( readyMenuPlayerTwo, new Vector3( readyMenuXOffset, 0, difficultyMenuObj.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "", gameObject );
		}
	}
	
	public override void callHidePauseMenu()
	{
		pauseVignette.SetActive( false );
		
		// Returns the GUI to the in-game state. Touch controls come back on but the dialogue
		// advancer stays off. The tween ignores timescale, so the menu leaves even while time is
		// stopped.
		fsmManager.changeState<State_GUI_endless_updateGUI>();
		
		LevelManager.Instance.activateDialogueAdvancer( false );
		LevelManager.Instance.activateTouchControls( true );
		
		Vector3 hideThisMenuPosition = new Vector3( 0, -2000, -150 );
		iTween.MoveTo( endPauseMenuMoverObj, iTween.Hash( "position", hideThisMenuPosition, "islocal", true, "time", tabletMoveInMoveOutTime, "easeType", iTween.EaseType.easeInExpo, "ignoretimescale", true ) );
		
		// Any upgrade banners still showing are dismissed along with the menu. Their guards make
		// these calls do nothing if the banners are already hidden.
		hideUpgradeFirstTimeNotification();
		hideUpgradeReminderNotification();
	}
	
	public IEnumerator callWinMenuAfter( HarryController inputHarryCtrlScript )
	{
		// Waits two real seconds, then passes the controller on, so callWinMenu picks a screen for
		// a specific player rather than the out-of-time one.
		yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds( 2 ) );
		callWinMenu( inputHarryCtrlScript );		
	}
	
	public override void callWinMenu( HarryController inputHarryCtrlScript = null )
	{
		// A null controller means time ran out, in both modes. In single player a controller
		// selects the general end screen. In two-player, playerNumber 1 selects player1Died and
		// any other number selects player2Died.
		if( GameManager.Instance.currentPlayers == GameManager.players.singlePlayer ) {
			if( inputHarryCtrlScript == null ) {
				fsmManager.changeState<State_GUI_endless_showingWinEndScreen_outOfTime>();
			} else {
				fsmManager.changeState<State_GUI_endless_showingWinEndScreen>();
			}
		}
		else {
			if( inputHarryCtrlScript == null ) {
				fsmManager.changeState<State_GUI_endless_showingWinEndScreen_outOfTime>();
			} else if( inputHarryCtrlScript.playerNumber == 1 ) {
				fsmManager.changeState<State_GUI_endless_showingWinEndScreen_player1Died>();
			} else {
				fsmManager.changeState<State_GUI_endless_showingWinEndScreen_player2Died>();
			}
		}
	}
	
	public override void callPauseMenu()
	{
		// Input is switched off before the GUI state changes, so touches don't reach gameplay
		// while the pause screen is up.
		LevelManager.Instance.activateDialogueAdvancer( false );
		LevelManager.Instance.activateTouchControls( false );
		
		fsmManager.changeState<State_GUI_endless_showingPausedScreen>();
	}
	
	public override void showPauseMenu( string onCompleteFunction = "none" )
	{
		pauseVignette.SetActive( true );
		freezeScreenLeft.SetActive( false );
		freezeScreenRight.SetActive( false );
		
		// The level state machine moves to its paused state first; the menu then tweens in.
		// onCompleteFunction names a method that iTween invokes on this gameObject when the tween
		// ends.
		LevelManager.Instance.fsmManager.changeState<State_Level_isPaused_endless>();
		
		Vector3 showThisMenuPosition = new Vector3( 0, 0, -150 );
		iTween.MoveTo( endPauseMenuMoverObj, iTween.Hash( "position", showThisMenuPosition, "islocal", true, "time", tabletMoveInMoveOutTime, "easeType", iTween.EaseType.easeOutExpo, "ignoretimescale", true, "oncomplete", onCompleteFunction, "onCompleteTarget", gameObject ) );
	}
	
	public void showUpgradeAvaiableReminderNotification()
	{
		// Returns at once if the reminder is already out, so the 1070 slide is applied only once
		// per show/hide pair.
		if( upgradeReminderHidden == false ) return;
		upgradeReminderHidden = false;
		print("now calling scientist dance");
		if(showUpgrade != null)
			showUpgrade();
		
		// The first-time banner is deactivated here, but its own flag is left unchanged.
		upgradeAvaiableNotificationFirstTime.gameObject.SetActive( false );
		upgradeAvaiableNotificationReminder.gameObject.SetActive( true );
		
		// Slides 1070 units left from the current position. hideUpgradeReminderNotification adds
		// the same 1070 back.
		moveMenu( upgradeAvaiableNotificationReminder, new Vector3( upgradeAvaiableNotificationReminder.transform.localPosition.x - 1070, upgradeAvaiableNotificationReminder.transform.localPosition.y, upgradeAvaiableNotificationReminder.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "", gameObject );
	}
	
	public void showUpgradeAvaiableFirstTimeNotification()
	{
		// Same guard pattern as the reminder banner, with an 1800-unit slide instead.
		if( upgradeFirstReminderHidden == false ) return;
		upgradeFirstReminderHidden = false;
		print("now calling scientist dance");
		if(showUpgrade != null)
			showUpgrade();
		
		upgradeAvaiableNotificationFirstTime.SetActive( true );

		moveMenu( upgradeAvaiableNotificationFirstTime, new Vector3( upgradeAvaiableNotificationFirstTime.transform.localPosition.x - 1800, upgradeAvaiableNotificationFirstTime.transform.localPosition.y, upgradeAvaiableNotificationFirstTime.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "", gameObject );
	}
	
	public void hideUpgradeFirstTimeNotification()
	{
		// Returns if the banner is already hidden, which keeps it from sliding right twice. After
		// moving 1800 back, iTween calls hideUpgradeNotifications by name to deactivate the
		// banners.
		if( upgradeFirstReminderHidden == true ) return;
		upgradeFirstReminderHidden = true;
		callScientistHackingState();
		moveMenu( upgradeAvaiableNotificationFirstTime, new Vector3( upgradeAvaiableNotificationFirstTime.transform.localPosition.x + 1800, upgradeAvaiableNotificationFirstTime.transform.localPosition.y, upgradeAvaiableNotificationFirstTime.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "hideUpgradeNotifications", gameObject );
	}
	
	/// <summary>
	/// Called only by name through iTween's oncomplete, after the first-time banner has slid away.
	/// It deactivates both banners.
	/// </summary>
	void hideUpgradeNotifications()
	{
		upgradeAvaiableNotificationFirstTime.SetActive( false );
		upgradeAvaiableNotificationReminder.SetActive( false );
	}
	
	/// <summary>
	/// Raises hideUpgrade for any subscribers. Both hide paths call this, but only when their
	/// banner was actually showing.
	/// </summary>
	public void callScientistHackingState()
	{
		print("now calling scientist hack");
		if(hideUpgrade != null)
			hideUpgrade();
	}
	
	public void hideUpgradeReminderNotification()
	{
		if( upgradeReminderHidden == true ) return;
		upgradeReminderHidden = true;
		callScientistHackingState();
		
		// No oncomplete is given, so the reminder slides off screen but stays active.
		moveMenu( upgradeAvaiableNotificationReminder, new Vector3( upgradeAvaiableNotificationReminder.transform.localPosition.x + 1070, upgradeAvaiableNotificationReminder.transform.localPosition.y, upgradeAvaiableNotificationReminder.transform.localPosition.z ), 0.3f, iTween.EaseType.easeOutExpo, "", gameObject );
	}
	
	public override void showComboNotification( HarryController inputHarryCtrlScript, string inputText )
	{
		// The player's notification script is given this controller before it shows anything, so
		// the notice is drawn for that player. The same pattern is used by the powerup and damage
		// notices below.
		allNotificationScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
		allNotificationScripts[inputHarryCtrlScript.playerNumber].showComboNotification( inputText );
	}
	
	public override void showFireratePowerupNotification( HarryController inputHarryCtrlScript )
	{
		allNotificationScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
		allNotificationScripts[inputHarryCtrlScript.playerNumber].showFirerateNotification();
	}
	
	public override void showDamagePowerupNotification( HarryController inputHarryCtrlScript )
	{
		allNotificationScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
		allNotificationScripts[inputHarryCtrlScript.playerNumber].showDamageNotification();
	}
	
	public override void setHarryHealth( HarryController inputHarryCtrlScript, float amount )
	{
		// Single player sets health on the base tank script. Two-player mode instead builds tanks
		// from the difficulty's life count.
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			allHealthTankScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
			allHealthTankScripts[inputHarryCtrlScript.playerNumber].setHarryHealth(amount);
		}
		
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			allEndlessHealthTankScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
			int playerNum = inputHarryCtrlScript.playerNumber;
			// Tank count is livesRegular, or livesHardcore on hard, plus one when the health perk
			// is unlocked for this player. For example, livesRegular 3 with the perk gives 4
			// tanks. The amount is truncated, so 2.7 becomes 2.
			if (GameManager.Instance.currentLevelDifficulty != GameManager.levelDifficulties.hard) {
				if (EndlessManager.Instance.isUnlocked(playerNum, HarryController.weaponTypes.none, HarryController.powerupTypes.none, HarryController.perkTypes.health) == true) {
					allEndlessHealthTankScripts[inputHarryCtrlScript.playerNumber].setHealthTanks(EndlessManager.Instance.livesRegular+1, (int)amount);
				} else {
					allEndlessHealthTankScripts[inputHarryCtrlScript.playerNumber].setHealthTanks(EndlessManager.Instance.livesRegular, (int)amount);
				}
			} else {
				if (EndlessManager.Instance.isUnlocked(playerNum, HarryController.weaponTypes.none, HarryController.powerupTypes.none, HarryController.perkTypes.health) == true) {
					allEndlessHealthTankScripts[inputHarryCtrlScript.playerNumber].setHealthTanks(EndlessManager.Instance.livesHardcore+1, (int)amount);
				} else {
					allEndlessHealthTankScripts[inputHarryCtrlScript.playerNumber].setHealthTanks(EndlessManager.Instance.livesHardcore, (int)amount);
				}
			}
		}
	}
	
	public override void updateHarryHealth( HarryController inputHarryCtrlScript, float amount )
	{
		// Routes the update to whichever tank set setHarryHealth filled for the current player
		// mode.
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			allHealthTankScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
			allHealthTankScripts[inputHarryCtrlScript.playerNumber].updateHarryHealth(amount);
		}
		
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			allEndlessHealthTankScripts[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
			allEndlessHealthTankScripts[inputHarryCtrlScript.playerNumber].updateHarryHealth(amount);
		}
	}
	
	public override void callPowerup( HarryController inputHarryCtrlScript )
	{
		// The player's powerup button is bound to this controller before it is triggered.
		// addToMultiMeter below does the same before adding to the meter.
		allPowerupButtons[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
		allPowerupButtons[inputHarryCtrlScript.playerNumber].callPowerup();
	}
	
	public override void addToMultiMeter( HarryController inputHarryCtrlScript )
	{
		allPowerupButtons[inputHarryCtrlScript.playerNumber].harryCtrlScript = inputHarryCtrlScript;
		allPowerupButtons[inputHarryCtrlScript.playerNumber].addToMultiMeter();
	}
	
	/// <summary>
	/// Crate notifications are overridden to do nothing in endless mode, and the other three crate
	/// methods below are empty in the same way.
	/// </summary>
	public override void showLeftCrateNotify( string inputIconAnimClip )
	{
	}
	
	public override void showRightCrateNotify( string inputIconAnimClip )
	{
	}
	
	public override void hideLeftCrateNotify()
	{
	}
	
	public override void hideRightCrateNotify()
	{
	}
}
