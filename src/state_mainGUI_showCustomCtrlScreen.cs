/*
 * Runs the custom controls overlay. Activation focuses the controller on the save button, hooks
 * the back button to a key reset and the save button to save-and-close, then scales the menu in
 * over the vignette. Save plays a sound, stores the settings under the active save slot and scales
 * the menu out. The state then changes to the entrance portal from the animation's completion
 * callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class state_mainGUI_showCustomCtrlScreen : FSM_GameState
{
		MainMenuBehaviour baseScript;

		private void Awake ()
		{
				baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour> ();
		}

		public override void onActivate ()
		{
				UIControllerManager.Instance.setUIContainer (MainMenuBehaviour.Instance.allCustomCtrlUIContainer);

				UIControllerSelector backBtnSelector = baseScript.customCtrlBackBtn.gameObject.GetComponent<UIControllerSelector> ();
				UIControllerSelector saveBtnSelector = baseScript.customCtrlSaveBtn.gameObject.GetComponent<UIControllerSelector> ();
				UIControllerManager.Instance.currentExitScript = saveBtnSelector;

				UIControllerManager.Instance.setSelectorTo (saveBtnSelector, 0);

				// The back button does not leave the menu; it resets the custom keys and the menu
				// stays open.
				baseScript.customCtrlBackBtn.OnRelease += resetKeys;
				baseScript.customCtrlSaveBtn.OnRelease += saveSettingsPressed;

				baseScript.customCtrlMenuObj.SetActive (true);
				baseScript.vignetteHalfTransparent.SetActive (true);
				baseScript.scaleMenu (baseScript.customCtrlMenuObj, Vector3.one, baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "none", gameObject);
		}

		public override void onDeactivate ()
		{
				baseScript.customCtrlBackBtn.OnRelease -= resetKeys;
				baseScript.customCtrlSaveBtn.OnRelease -= saveSettingsPressed;

				baseScript.customCtrlMenuObj.SetActive (false);
				baseScript.vignetteHalfTransparent.SetActive (false);
		}

		private void resetKeys ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
				GameManager.Instance.resetCustomKeys ();

				// After the reset each slot's label is refreshed, because the slots hold their own
				// button text and would otherwise show the old bindings.
				foreach (var CustomCtrlSlotBehaviour in MainMenuBehaviour.Instance.allCtrlScripts) {
						CustomCtrlSlotBehaviour.updateButtonText ();
				}
		}

		private void hideMenu ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
				baseScript.scaleMenu (baseScript.customCtrlMenuObj, Vector3.zero, baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "disableMenu", gameObject);
		}

		private void disableMenu ()
		{
				baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal> ();
		}

		//only called when exiting the custom control menu
		private void saveSettingsPressed ()
		{
				SoundManager.Instance.playSoundUI (MainMenuBehaviour.Instance.selectButtonSFX, loop: false, time: 0f, pos: Vector3.zero);
				// The active save slot is cast to int for saveSettings, where the language menu
				// passes a fixed 1.
				GameManager.Instance.saveSettings ((int)GameManager.Instance.currentActivatedSaveSlot);
				hideMenu ();
		}
}
