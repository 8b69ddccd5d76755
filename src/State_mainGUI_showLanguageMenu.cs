/*
 * Runs the language selection overlay as a menu state. Activation points controller navigation at
 * the language container, starts focus on the close button, hooks one handler per language button
 * and scales the menu in. Each language handler sets the localization language, re-syncs the
 * checkboxes so only the matching box shows on, and refreshes the menu's language text. The close
 * button saves the settings and scales the menu out, and the switch to the entrance portal state
 * waits until that animation completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class State_mainGUI_showLanguageMenu : FSM_GameState
{
		MainMenuBehaviour baseScript;

		private void Awake ()
		{
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
				// Syncs the checkboxes at load too, so they already show the current language
				// before the menu is first opened.
				updateLanguageCheckboxes ();
		}

		public override void onActivate ()
		{
				UIControllerManager.Instance.setUIContainer (MainMenuBehaviour.Instance.allLanguageMenuUIContainer);

				UIControllerSelector closeBtnSel = baseScript.languageCloseBtn.gameObject.GetComponent<UIControllerSelector> ();
				UIControllerManager.Instance.currentSelScript = closeBtnSel;
				UIControllerManager.Instance.currentExitScript = closeBtnSel;
				UIControllerManager.Instance.activate ();

				// Each += here has a matching -= in onDeactivate. A new button needs both, or its
				// handler stays attached and fires twice after re-entry.
				baseScript.languageCloseBtn.OnRelease += saveSettings;
				baseScript.languageEnglishBtn.OnRelease += switchToEnglish;
				baseScript.languageGermanBtn.OnRelease += switchToGerman;
				baseScript.languageJapaneseBtn.OnRelease += switchToJapanese;
				baseScript.languageChineseBtn.OnRelease += switchToChinese;
				baseScript.languageFrenchBtn.OnRelease += switchToFrench;
				baseScript.languagePolishBtn.OnRelease += switchToPolish;
				baseScript.languageSpanishBtn.OnRelease += switchToSpanish;
				baseScript.languageMexicoBtn.OnRelease += switchToMexican;
				baseScript.languageRussianBtn.OnRelease += switchToRussian;
				baseScript.languageMenuObj.SetActive (true);
				baseScript.vignetteHalfTransparent.SetActive (true);
				baseScript.scaleMenu (baseScript.languageMenuObj, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
				// Re-syncs on every opening, since the language may have changed since Awake.
				updateLanguageCheckboxes ();
		}

		public override void onDeactivate ()
		{
				baseScript.languageCloseBtn.OnRelease -= saveSettings;
				baseScript.languageEnglishBtn.OnRelease -= switchToEnglish;
				baseScript.languageGermanBtn.OnRelease -= switchToGerman;
				baseScript.languageJapaneseBtn.OnRelease -= switchToJapanese;
				baseScript.languageChineseBtn.OnRelease -= switchToChinese;
				baseScript.languageFrenchBtn.OnRelease -= switchToFrench;
				baseScript.languagePolishBtn.OnRelease -= switchToPolish;
				baseScript.languageSpanishBtn.OnRelease -= switchToSpanish;
				baseScript.languageMexicoBtn.OnRelease -= switchToMexican;
				baseScript.languageRussianBtn.OnRelease -= switchToRussian;
				baseScript.languageMenuObj.SetActive (false);
				baseScript.vignetteHalfTransparent.SetActive (false);
		}

		/// <summary>
		/// Runs in two passes: every box is switched off, then any box whose name equals the
		/// current language is switched on. turnOn checks again that the localization manager has
		/// the language, so a box with an unknown name stays off.
		/// </summary>
		private void updateLanguageCheckboxes ()
		{
				foreach (var LanguageCheckBox in baseScript.allLanguageCheckBoxScripts) {
						print ("now turning off " + LanguageCheckBox.languageName);
						LanguageCheckBox.turnOff ();
				}//foreach LanguageCheckBox
				
				// Matching is exact string equality, so a box's languageName must equal the string
				// its handler sets, for example "Mexico" rather than "Mexican".
				foreach (var LanguageCheckBox in baseScript.allLanguageCheckBoxScripts) {
						if (LanguageCheckBox.languageName == I2.Loc.LocalizationManager.CurrentLanguage) {
								LanguageCheckBox.turnOn ();
						}
				}
		}

		/// <summary>
		/// Every switch handler uses the same order: it sets the language first, so the checkbox
		/// sync and the text refresh both read the new value.
		/// </summary>
		private void switchToPolish ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "Polish";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToChinese ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToRussian ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "Russian";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToMexican ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "Mexico";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToSpanish ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "Spanish";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToFrench ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "French";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToEnglish ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "English";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToGerman ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "German";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		private void switchToJapanese ()
		{
				I2.Loc.LocalizationManager.CurrentLanguage = "Japanese";
				updateLanguageCheckboxes ();
				baseScript.updateLanguageText ();
		}

		/// <summary>
		/// Scales the menu down to zero. disableMenu is the completion name, so the state change
		/// waits for the closing animation.
		/// </summary>
		private void hideMenu ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
				baseScript.scaleMenu (baseScript.languageMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "disableMenu", gameObject);
		}

		private void disableMenu ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal> ();
		}

		/// <summary>
		/// Close button handler; the save call runs before the closing animation starts.
		/// </summary>
		private void saveSettings ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
				GameManager.Instance.saveSettings (1); //only languagesettings
				hideMenu ();
		}
}
