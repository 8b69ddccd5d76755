/*
 * Weapon tutorial built on the dialogue base. After the "_weapon" dialogue it shows the fire
 * button and a mug counter, lets Harry aim and fire, and sends the scientist to throw disks. Each
 * destroyed disc, reported through a static event, raises the counter. At explainWeaponTarget the
 * scientist walks back, and his arrival moves the start-level machine to the power-up step.
 */
using UnityEngine;
using System.Collections;

public class State_StartLevel_explainingWeapon : State_StartLevel_dialogueBase
{
	private InControl.InputDevice 							inputDevice;
	private int 											diskKillCounter;
	private bool 											canHideMessageBox;

	private void OnEnable()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps the static event from calling
		// this handler while the object is inactive.
		DiscBehavioiur.isDestroyed += updateCounter;
	}

	private void OnDisable()
	{
		DiscBehavioiur.isDestroyed -= updateCounter;
	}


	


	//check for input for dialogue
	public override void Update()
	{
		if(UIManager.Instance.dialogueFinished == false)
		{
			// This replaces the base input check without calling it, using the "_weapon" suffix
			// and UIManager's own canShowNextDialogue flag.
			inputDevice 										= InControl.InputManager.ActiveDevice;

			if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || inputDevice.AnyButton.WasPressed)
			{
				if(UIManager.Instance.canShowNextDialogue == true)
				{
					UIManager.Instance.currentDialogueIndex++;

					UIManager.Instance.showDialogue("_weapon");
				}
			}
		}

		// The fire hint closes only once fire is held and the 6-second lock from lockMessageBoxFor
		// has run out.
		if(baseScript.fireButtonMessageObj.activeSelf == true && LevelManager.Instance.harryCtrlScript.inputScript.fireIsDown == true && canHideMessageBox == true)
		{
			baseScript.hideInfoMessage(baseScript.fireButtonMessageObj);
			baseScript.pointingFingerFire.gameObject.SetActive(false);
		}

		//the dialogue finished without the tutorial being called
		if(UIManager.Instance.dialogueFinished == true && tutorialCalled == false)
		{
			tutorialCalled 										= true;

			callTutorial();
		}
	}

	public override void onActivate()
	{
		base.onActivate();

		StartCoroutine(callFirstDialogueAfter("_weapon"));

		UIManager.Instance.canAddToMultiMeter					= false;
	}



	public override void callTutorial()
	{
		//show help text
		UIManager.Instance.fireButton_up.transform.parent.parent.gameObject.SetActive(true);
		baseScript.hitMugsInfo.gameObject.SetActive(true);
		baseScript.showInfoMessage(baseScript.fireButtonMessageObj);

		StartCoroutine(lockMessageBoxFor());
		//allow harry to fire && go to pointing state
		LevelManager.Instance.harryCtrlScript.inputScript.canFire 				= true;
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();

		baseScript.chattingTrigger.SetActive(false);

		moveScientistIntoShootingPos();	

		LevelManager.Instance.activateFireControls(true);
	}

	IEnumerator lockMessageBoxFor()
	{
		canHideMessageBox 					= false;


		yield return new WaitForSeconds(6f);

		canHideMessageBox 					= true;
	}

	public override void callNextDialogueState()
	{
		print("callNextDialogueState caled");

		base.callNextDialogueState();
		
		baseScript.fsmManager.changeState<State_StartLevel_explainingPowerup>();
	}

	private void updateCounter()
	{
		diskKillCounter++;

		baseScript.hitMugsInfo.text 											= diskKillCounter.ToString() + "/5 MUGS SHOT";

		// For example, with a target of 5 the fifth destroyed disc triggers the hand-off; the
		// label text is rebuilt from the count on each call.
		if(diskKillCounter >= baseScript.explainWeaponTarget)
		{
			print("has shot 5 disks");

			baseScript.hitMugsInfo.gameObject.SetActive(false);

			SoundManager.Instance.playSoundSFX(baseScript.tutorialFinishedSFX);
	
			baseScript.scientistScript.fsmManager.changeState<State_Scientist_isChatting>();

			moveScientistIntoChattingPos();
		}
	}
}
