/*
 * Holds Harry still and invincible while a yawn plays and a stretch animation runs, then shows the
 * tutorial's left/right message and waits for movement input to dismiss it. onActivate sets up the
 * animation callback, which shows the message and starts a short input lock. Update polls input
 * only while that message is active, then hands control to the aiming idle state and turns the
 * camera script back on.
 */
using UnityEngine;
using System.Collections;

public class State_Harry_isListeningToMusic : FSM_GameState {

	private FSM_StateManager fsmManager;
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;

	private GameObject startLevelManagerObj;
	private StartLevelStateManager tutorialScript;
	/// <summary>
	/// False by default, so input is ignored until lockMessageBoxFor has finished its 0.25 s delay
	/// after the message appears.
	/// </summary>
	private bool canHideMessageBox;

	private InControl.InputDevice inputDevice;


	void Awake()
	{
		// The state object sits under the FSM manager, which sits under Harry, so the manager is
		// the parent and Harry's scripts are on the grandparent.
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();

		startLevelManagerObj = GameObject.Find("startLevelStateManager");
		// tutorialScript stays null when no object by that name exists.
		if(startLevelManagerObj != null)
		{
			tutorialScript = startLevelManagerObj.GetComponent<StartLevelStateManager>();
		}
	}

	void Update ()
	{
		if(tutorialScript.leftRightMessageObj.activeSelf == true)
		{
			inputDevice = InControl.InputManager.ActiveDevice;

			// Either of the first two custom keys, or any change on the d-pad or left stick,
			// counts as a move once the lock has lifted.
			if((Input.GetKey(GameManager.Instance.customCtrls[0].key) == true || Input.GetKey(GameManager.Instance.customCtrls[1].key) == true || inputDevice.DPad.HasChanged == true || inputDevice.LeftStick.HasChanged == true) && canHideMessageBox == true)
			{
				StartCoroutine(tutorialScript.hideInfoMessageAfter());

				fsmManager.changeState<State_Harry_isIdleWithAim>();
				tutorialScript.cameraScript.enabled = true;
			}
		}
	}

    public override void onActivate()
	{
		harryCtrlScript.inputScript.canFire = false;
		harryCtrlScript.harryIsAnimated = true;
		harryCtrlScript.harryIsInvincible = true;
		harryCtrlScript.harryIsGrounded = true;
		harryMoveScript.currentXSpeed = 0;
		harryMoveScript.currentYSpeed = 0;

		SoundManager.Instance.playSoundSFX(harryCtrlScript.audioYawnSFX, false, 0, Vector3.zero);
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Stretch");
		// The handler clears itself at the end, so it fires only for the Stretch clip and not for
		// every later clip.
		harryCtrlScript.currentMainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
		{
			SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Idle_GunDown");
			tutorialScript.showInfoMessage(tutorialScript.leftRightMessageObj);
			StartCoroutine(lockMessageBoxFor());

			harryCtrlScript.currentMainAnimator.AnimationCompleted = null;
		};

	}

	IEnumerator lockMessageBoxFor()
	{
		canHideMessageBox = false;
		yield return new WaitForSeconds(0.25f);
		canHideMessageBox = true;
	}

	public override void onDeactivate()
	{
	}
}
