/*
 * A tutorial dialogue step that teaches combos. While the component is enabled, each disc broken
 * by a bullet updates the player's combo. Once the highest combo reaches 10, the scientist
 * switches to chatting. Update advances the "_combo" dialogue on Space, Enter, Return or any
 * gamepad button release. It hides the combo message on any key after a 6-second lock, and it
 * shows a pointing finger from the first combo. callTutorial enables firing and puts the player in
 * the aiming state. callNextDialogueState moves on to the powerup step.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using InControl;

public class State_StartLevel_explainingCombo : State_StartLevel_dialogueBase {

	bool canHideMessageBox = false;

	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from calling
	/// updateCombo while this component is disabled.
	/// </summary>
	void OnEnable() {
		DiscBehavioiur.isDestroyed += updateCombo;
	}

	void OnDisable() {
		DiscBehavioiur.isDestroyed -= updateCombo;
	}

	public override void Update () {
		if (UIManager.Instance.dialogueFinished == false) {

			//KEYBOARD
			InputDevice inputDevice = InputManager.ActiveDevice;

			if (Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp (KeyCode.KeypadEnter) || Input.GetKeyUp (KeyCode.Return) || inputDevice.AnyButton.WasReleased) {
				if (UIManager.Instance.canShowNextDialogue) {
					UIManager.Instance.currentDialogueIndex++;
					UIManager.Instance.showDialogue ("_combo");
				}
			}
		}

		// canHideMessageBox stops the player from dismissing the message until 6 seconds after
		// callTutorial shows it.
		if (baseScript.comboMessageObj.activeSelf) {
			if (Input.anyKey) {
				if (canHideMessageBox) {
					baseScript.hideInfoMessage (baseScript.comboMessageObj);
				}
			}
		}

		// The finger stays on until callNextDialogueState hides it.
		if (LevelManager.Instance.harryCtrlScript.currentCombo >= 1) {
			baseScript.pointingFingerCombo.gameObject.SetActive (true);
		}
	}

	public override void onActivate() {
		base.onActivate ();
		StartCoroutine (callFirstDialogueAfter ("_combo"));
		// Multi-meter gain is switched off for the rest of this step.
		UIManager.Instance.canAddToMultiMeter = false;

		UIManager.Instance.comboExtraNotificationMover.SetActive (false);
		UIManager.Instance.comboNotificationMover.SetActive (false);
	}

	public override void onDeactivate() {
		base.onDeactivate ();
		UIManager.Instance.hideComboBar (LevelManager.Instance.harryCtrlScript, true);
	}

	IEnumerator lockMessageBoxFor() {
		canHideMessageBox = false;
		yield return new WaitForSeconds (6f);
		canHideMessageBox = true;
	}

	public override void callTutorial() {
		// The fire button's grandparent object is activated so the button can be seen.
		UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive (true);

		baseScript.showInfoMessage (baseScript.comboMessageObj);
		StartCoroutine (lockMessageBoxFor ());

		UIManager.Instance.comboExtraNotificationMover.SetActive (false);
		UIManager.Instance.comboNotificationMover.SetActive (true);
		
		LevelManager.Instance.harryCtrlScript.inputScript.canFire = true;
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim> ();
		baseScript.chattingTrigger.SetActive (false);

		moveScientistIntoShootingPos ();
	}

	public override void callNextDialogueState() {
		base.callNextDialogueState ();
		baseScript.pointingFingerCombo.gameObject.SetActive (false);
		baseScript.fsmManager.changeState<State_StartLevel_explainingPowerup> ();
	}

	void updateCombo() {
		LevelManager.Instance.updateComboCounter (LevelManager.Instance.harryCtrlScript);

		// The threshold applies to the highest combo, not the current one. After 10 is reached,
		// every later disc hit repeats the chatting change and the scientist move.
		if (LevelManager.Instance.harryCtrlScript.currentHighestCombo >= 10) {
			baseScript.scientistScript.fsmManager.changeState<State_Scientist_isChatting> ();
			moveScientistIntoChattingPos ();
		}
	}
}
