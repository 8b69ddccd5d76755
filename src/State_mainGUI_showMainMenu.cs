/*
 * Runs the main menu state that holds the profile and upgrade panels. onActivate hooks the button
 * events, hides the four tab toggles, and starts a coroutine that slides the menu in and pops the
 * tabs in one after another. It also maps the controller's B, Y and X selectors to back, home and
 * play. The tab handlers share one pattern: clear all toggles and panels, then turn on one toggle,
 * one panel and that tab's trigger selectors. Back and play slide the menu out and change state
 * from the animation's completion callback, and onDeactivate removes the hooks and clears the
 * controller mappings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using I2.Loc;

public class State_mainGUI_showMainMenu : FSM_GameState
{
		MainMenuBehaviour baseScript;

		private void Awake ()
		{
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
		}

		public override void onActivate ()
		{
				//base-events: backButton, homeButton, playButton
				baseScript.backButton.OnRelease += backButtonPressed;
				baseScript.homeButton.OnRelease += homeButtonPressed;
				baseScript.playButton.OnRelease += playButtonPressed;

				//events which are connected to slidation-menus (profile, weapon, powerup, armor)
				baseScript.profileBtn.OnRelease += showProfile;
				baseScript.weaponBtn.OnRelease += showWeaponUpgrades;
				baseScript.powerupBtn.OnRelease += showPowerupUpgrades;
				baseScript.armorBtn.OnRelease += showArmorUpgrades;

				//hide the toggle-buttons until after the animation is finished
				baseScript.profileToggleBtn.gameObject.SetActive (false);
				baseScript.weaponToggleBtn.gameObject.SetActive (false);
				baseScript.powerupToggleBtn.gameObject.SetActive (false);
				baseScript.armorToggleBtn.gameObject.SetActive (false);

				// The profile view shows the user name label instead of the localized section
				// title; the upgrade tab handlers swap the two.
				baseScript.upgradeMenuUserText.gameObject.SetActive (true);
				baseScript.upgradeMenuText.gameObject.SetActive (false);

				//set the username
				baseScript.upgradeMenuUserText.text = (string)GameManager.Instance.currentUserName;

				baseScript.mainMenuObj.SetActive (true);
				baseScript.upperRightCoinsObj.SetActive (true);
				baseScript.difficultyGroupButton.gameObject.SetActive (true);
				baseScript.deletePerformanceMenu ();

				baseScript.moveInBackButton ();

				// Runs as a coroutine, so the tabs and the play button appear in timed steps while
				// onActivate returns at once.
				StartCoroutine (animateMainMenu ());

				UIControllerManager.Instance.setUIContainer (baseScript.allMainMenuUIContainer);

				//dynamically set controls for this game state
				UIControllerManager.Instance.currentSelB = baseScript.backButtonSel;
				UIControllerManager.Instance.currentSelY = baseScript.homeButtonSel;
				UIControllerManager.Instance.currentSelX = baseScript.playButtonSel;

				//forcing selection of the difficulty button when it's first time into the menu after tutorial completion
				if (GameManager.Instance.hasBeenPlayedBefore == false) {

						baseScript.difficultyTutorialObj.SetActive (true);
						// Relies on the container's seventh entry (index 6); reordering that list
						// changes which control gets the forced focus.
						UIControllerManager.Instance.setSelectorTo (baseScript.allMainMenuUIContainer [6], 0);
				}
		}

		public override void onDeactivate ()
		{
				baseScript.backButton.OnRelease -= backButtonPressed;
				baseScript.homeButton.OnRelease -= homeButtonPressed;
				baseScript.playButton.OnRelease -= playButtonPressed;

				baseScript.profileBtn.OnRelease -= showProfile;
				baseScript.weaponBtn.OnRelease -= showWeaponUpgrades;
				baseScript.powerupBtn.OnRelease -= showPowerupUpgrades;
				baseScript.armorBtn.OnRelease -= showArmorUpgrades;

				//remove selectors
				UIControllerManager.Instance.currentSelB = null;
				UIControllerManager.Instance.currentSelY = null;
				UIControllerManager.Instance.currentSelX = null;
				// The trigger selectors are set by the upgrade tabs, so they are cleared too;
				// otherwise a later state would still route triggers to this menu.
				UIControllerManager.Instance.currentSelTriggerLeft = null;
				UIControllerManager.Instance.currentSelTriggerRight = null;

				// Deactivates whichever selector is current on exit; homeButtonPressed sets this
				// to the home button first.
				UIControllerManager.Instance.currentSelScript.deActivate ();

				baseScript.mainMenuObj.SetActive (false);
				// Resetting and hiding the toggles means the next activation starts with none
				// shown until the coroutine pops them in.
				turnAllToggleButtonsOff ();
				hideAllToggleButtons ();
		}

		/// <summary>
		/// Selects the profile tab, then slides the menu to its rest position. At 0.1 s steps it
		/// scales each tab from 1.15 to 1 over half the overlay scale time, and it moves the play
		/// button in last, after five waits (about 0.5 s).
		/// </summary>
		private IEnumerator animateMainMenu ()
		{
				showProfile (true); //call the toggle button to turn on the profile menu
				// The tabs start 15% oversized and shrink to normal size, which gives a small pop.
				Vector3 pScale = new Vector3 (1.15f, 1.15f, 1.15f);

				baseScript.moveMenu (baseScript.mainMenuObj, Vector3.zero, baseScript.menuMoveInOutTime, iTween.EaseType.easeInOutBack, "none", gameObject);

				yield return new WaitForSeconds (0.1f);

				baseScript.unhideAndScale (baseScript.profileToggleBtn.gameObject, pScale, Vector3.one, baseScript.overlayScaleMenuTime / 2, iTween.EaseType.linear, "none", gameObject);
				yield return new WaitForSeconds (0.1f);

				baseScript.unhideAndScale (baseScript.weaponToggleBtn.gameObject, pScale, Vector3.one, baseScript.overlayScaleMenuTime / 2, iTween.EaseType.linear, "none", gameObject);
				yield return new WaitForSeconds (0.1f);

				baseScript.unhideAndScale (baseScript.powerupToggleBtn.gameObject, pScale, Vector3.one, baseScript.overlayScaleMenuTime / 2, iTween.EaseType.linear, "none", gameObject);
				yield return new WaitForSeconds (0.1f);

				baseScript.unhideAndScale (baseScript.armorToggleBtn.gameObject, pScale, Vector3.one, baseScript.overlayScaleMenuTime / 2, iTween.EaseType.linear, "none", gameObject);
				yield return new WaitForSeconds (0.1f);

				baseScript.moveInPlayButton ();
		}

		private void Update ()
		{
				// The escape key takes the same path as the on-screen back button.
				if (Input.GetKeyUp ("escape")) {
						backButtonPressed ();
				}
		}

		private void homeButtonPressed ()
		{
				// The home button becomes the current selector, and that is the selector
				// onDeactivate deactivates.
				UIControllerManager.Instance.currentSelScript = MainMenuBehaviour.Instance.homeButton.GetComponent<UIControllerSelector> ();
				UIControllerManager.Instance.currentSelScript.activate ();

				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.portalDoorCloseSFX, loop: false, time: 0f, pos: Vector3.zero);

				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal> ();
		}

		private void backButtonPressed ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.backButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
				// The change to the game type menu happens in callMainMenu once the slide-out
				// finishes.
				moveOutMainMenu ("callMainMenu");
		}

		//because the moveOut() method doesn't support multiple methodnames at the end, call another method first which in turn changes the gameState
		private void callMainMenu ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showGameTypeMenu> ();
		}

		private void playButtonPressed ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);

				// With the tutorial played, the menu slides out and the mission map opens after
				// the animation. Otherwise the menu music is despawned and the pending
				// asynchronous scene load is allowed to activate with level number 0.
				if (GameManager.Instance.hasPlayedTutorial) {
						baseScript.moveInBackButton ();
						moveOutMainMenu ("callMissionMapMenu");
				} else {
						
						SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);

						// The null check and reset keep the music from being despawned twice if
						// this branch runs again.
						if (MainMenuBehaviour.Instance.currentBGMusic != null) {
								SoundManager.Instance.despawnSound (MainMenuBehaviour.Instance.currentBGMusic, "soundsMusic");
								MainMenuBehaviour.Instance.currentBGMusic = null;
						}

						// The level number is set before activation is allowed, so it is in place
						// when the loaded scene takes over.
						GameManager.Instance.currentLevelNumber = 0;
						GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation = true;
						
				}
		}

		/// <summary>
		/// Slides the menu to x = 1800 and invokes the named method on this object when the move
		/// ends; every caller here passes its own callback name.
		/// </summary>
		private void moveOutMainMenu (string onCompleteCall = "hideMainMenu")
		{
				baseScript.moveMenu (baseScript.mainMenuObj, new Vector3 (1800, 0, 0), baseScript.menuMoveInOutTime, iTween.EaseType.easeInBack, onCompleteCall, gameObject);
		}

		//then it changes the gameState to mission map screen
		private void callMissionMapMenu ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showMissionMapMenu> ();
		}

		/// <summary>
		/// Parameterless overload so the method can be attached to the button's OnRelease event.
		/// </summary>
		private void showProfile ()
		{
				showProfile (true);
		}

		/// <summary>
		/// Switches the header to the user name, pops the upgrade frame, turns on only the profile
		/// toggle, hides every panel before enabling the profile one, and clears the trigger
		/// selectors that the upgrade tabs set.
		/// </summary>
		public void showProfile (bool withSound = true)
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.toggleButtonSFX, loop: false, time: 0f, pos: Vector3.zero);

				baseScript.upgradeMenuUserText.gameObject.SetActive (true);
				baseScript.upgradeMenuText.gameObject.SetActive (false);

				baseScript.upgradeMenuUserText.text = (string)GameManager.Instance.currentUserName;

				animUpgradeMenu (baseScript.upgradeMenuObj);

				// Clearing all four toggles and then setting one leaves exactly one toggle on.
				turnAllToggleButtonsOff ();
				baseScript.profileToggleBtn.IsOn = true;

				turnAllMainMenusOff ();

				baseScript.profileMenuObj.SetActive (true);

				UIControllerManager.Instance.currentSelTriggerLeft = null;
				UIControllerManager.Instance.currentSelTriggerRight = null;
		}

		/// <summary>
		/// Each upgrade tab enables one entry of allSlideMenues (0 weapons, 1 powerups, 2 perks)
		/// after all panels are off. It also sets the localized header term and points the left and
		/// right triggers at that tab's selectors.
		/// </summary>
		private void showWeaponUpgrades ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.toggleButtonSFX, loop: false, time: 0f, pos: Vector3.zero);

				animUpgradeMenu (baseScript.upgradeMenuObj);

				turnAllToggleButtonsOff ();
				baseScript.weaponToggleBtn.IsOn = true;

				turnAllMainMenusOff ();

				baseScript.upgradeMenuUserText.gameObject.SetActive (false);
				baseScript.upgradeMenuText.gameObject.SetActive (true);

				// Setting a term on the Localize component lets it supply the translation for the
				// current language, instead of fixed text.
				Localize menuTextLoc = baseScript.upgradeMenuText.GetComponent<Localize> ();
				menuTextLoc.SetTerm ("MainGUI_UpgradeMenu/Weapons");

				baseScript.upgradeMenuObj.SetActive (true);
				baseScript.allSlideMenues [0].SetActive (true);

				UIControllerManager.Instance.currentSelTriggerLeft = MainMenuBehaviour.Instance.leftTriggerWeaponSel;
				UIControllerManager.Instance.currentSelTriggerRight = MainMenuBehaviour.Instance.rightTriggerWeaponSel;
		}

		private void showPowerupUpgrades ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.toggleButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
	
				animUpgradeMenu (baseScript.upgradeMenuObj);

				turnAllToggleButtonsOff ();
				baseScript.powerupToggleBtn.IsOn = true;

				turnAllMainMenusOff ();

				baseScript.upgradeMenuUserText.gameObject.SetActive (false);
				baseScript.upgradeMenuText.gameObject.SetActive (true);

				Localize menuTextLoc = baseScript.upgradeMenuText.GetComponent<Localize> ();
				menuTextLoc.SetTerm ("MainGUI_UpgradeMenu/Powerups");

				baseScript.upgradeMenuObj.SetActive (true);
				baseScript.allSlideMenues [1].SetActive (true);

				UIControllerManager.Instance.currentSelTriggerLeft = MainMenuBehaviour.Instance.leftTriggerPowerupSel;
				UIControllerManager.Instance.currentSelTriggerRight = MainMenuBehaviour.Instance.rightTriggerPowerupSel;
		}

		private void showArmorUpgrades ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.toggleButtonSFX, loop: false, time: 0f, pos: Vector3.zero);

				animUpgradeMenu (baseScript.upgradeMenuObj);

				turnAllToggleButtonsOff ();
				baseScript.armorToggleBtn.IsOn = true;

				turnAllMainMenusOff ();

				baseScript.upgradeMenuUserText.gameObject.SetActive (false);
				baseScript.upgradeMenuText.gameObject.SetActive (true);

				Localize menuTextLoc = baseScript.upgradeMenuText.GetComponent<Localize> ();
				menuTextLoc.SetTerm ("MainGUI_UpgradeMenu/Perks");

				baseScript.upgradeMenuObj.SetActive (true);
				baseScript.allSlideMenues [2].SetActive (true);

				UIControllerManager.Instance.currentSelTriggerLeft = MainMenuBehaviour.Instance.leftTriggerPerksSel;
				UIControllerManager.Instance.currentSelTriggerRight = MainMenuBehaviour.Instance.rightTriggerPerksSel;
		}

		private void turnAllToggleButtonsOff ()
		{
				baseScript.profileToggleBtn.IsOn = false;
				baseScript.weaponToggleBtn.IsOn = false;
				baseScript.powerupToggleBtn.IsOn = false;
				baseScript.armorToggleBtn.IsOn = false;
		}

		private void hideAllToggleButtons ()
		{
				baseScript.profileToggleBtn.gameObject.SetActive (false);
				baseScript.weaponToggleBtn.gameObject.SetActive (false);
				baseScript.powerupToggleBtn.gameObject.SetActive (false);
				baseScript.armorToggleBtn.gameObject.SetActive (false);
		}

		/// <summary>
		/// Hides the profile panel and every slide panel, so the show methods can then enable
		/// exactly one.
		/// </summary>
		private void turnAllMainMenusOff ()
		{
				baseScript.profileMenuObj.SetActive (false);

				foreach (var slideMenu in baseScript.allSlideMenues) {
						slideMenu.SetActive (false);
				}
		}

		private void moveSideTabsToSmallWindow ()
		{
				baseScript.profileToggleBtn.gameObject.transform.parent.localPosition = new Vector3 (407, 373, 230);
		}

		private void moveSideTabsToBigWindow ()
		{
				baseScript.profileToggleBtn.gameObject.transform.parent.localPosition = new Vector3 (522, 373, 230);
		}

		/// <summary>
		/// Scales the frame from 1.015 to 1 over a quarter of the overlay scale time, a slight
		/// pulse on each tab change.
		/// </summary>
		private void animUpgradeMenu (GameObject menuObj)
		{
				baseScript.unhideAndScale (menuObj, new Vector3 (1.015f, 1.015f, 1.015f), Vector3.one, baseScript.overlayScaleMenuTime / 4, iTween.EaseType.linear, "none", gameObject);
		}

		private void displayAchievements ()
		{
				Debug.Log ("[Zalmevel] Showing achievements");
		}
}//end of class
