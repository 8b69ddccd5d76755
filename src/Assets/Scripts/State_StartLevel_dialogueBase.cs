/*
 * Shared base for the start-level dialogue steps. Entering resets the dialogue index, shows the
 * scientist and Harry, disables firing and touch controls, and walks Harry to the chat position.
 * Update advances the dialogue on a released key or controller button and, once the dialogue is
 * finished, calls the overridable callTutorial once per activation. The movement helpers tween
 * Harry and the scientist with iTween, which calls the named completion methods on this object.
 * Those methods chain into the scientist's disk-throwing state or the next dialogue step.
 */
using UnityEngine;
using System.Collections;

public class State_StartLevel_dialogueBase : FSM_GameState
{
	//public
	[HideInInspector]
	public StartLevelStateManager 						baseScript; 

	[HideInInspector]
	public bool 										canShowNextDialogue;
	
	[HideInInspector]
	public bool 										tutorialCalled;
	
	private void Awake () 
	{
		
		// StartLevelStateManager sits two levels up, above the state manager object that parents
		// this state.
		baseScript 										= transform.parent.parent.GetComponent<StartLevelStateManager>();

	}

	//check for input for dialogue
	public virtual void Update()
	{
		InControl.InputDevice 						inputDevice		= InControl.InputManager.ActiveDevice;

		if(UIManager.Instance.dialogueFinished == false)
		{
			if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return) || inputDevice.AnyButton.WasReleased)
			{
				// canShowNextDialogue gates advancing, so presses made while it is false are
				// ignored rather than queued.
				if(canShowNextDialogue == true)
				{
					UIManager.Instance.currentDialogueIndex++;
					UIManager.Instance.showDialogue("");
				}
			}
		}

		//the dialogue finished without the tutorial being called
		if(UIManager.Instance.dialogueFinished == true && tutorialCalled == false)
		{
			// The flag is set before callTutorial so the tutorial runs once per activation, even
			// though this check repeats every frame.
			tutorialCalled 								= true;

			callTutorial();
		}
	}

	public override void onActivate()
	{
		tutorialCalled 									= false;
		// Starting at 0 means the first line shown is index 1, after callFirstDialogueAfter
		// increments it.
		UIManager.Instance.currentDialogueIndex			= 0;
		UIManager.Instance.dialogueFinished 			= false;
		UIManager.Instance.showScientistAndHarry();

		LevelManager.Instance.harryCtrlScript.inputScript.canFire		= false;


	//set harry to goDown
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithGunDown>();

		moveHarryToChatPos();
		
	//deactivate all controls
		LevelManager.Instance.activateTouchControls(false);
		LevelManager.Instance.activateDialogueAdvancer(true);
	}

	public override void onDeactivate()
	{
		UIManager.Instance.hideScientistAndHarry();

		LevelManager.Instance.activateTouchControls(true);
		LevelManager.Instance.activateDialogueAdvancer(false);
	}

	public IEnumerator callFirstDialogueAfter(string addedString)
	{
		// Waits 1.5 seconds after entry, then moves the index from 0 to 1 and shows the dialogue
		// with the given suffix appended.
		yield return new WaitForSeconds(1.5f);

		UIManager.Instance.currentDialogueIndex++;
		UIManager.Instance.showDialogue(addedString);
	}

	public virtual void callTutorial()
	{

	}

	#region movement

	void moveHarryToChatPos()
	{
		Debug.Log("[Zalmevel] MOVE HARRY TO CHAT");

		SpriteHelper.playClip(LevelManager.Instance.harryCtrlScript.currentMainAnimator, "Run_Idle");

		// The sign of the sprite's X scale sets facing: positive when the chat spot lies to
		// Harry's right, negative otherwise, with the magnitude kept.
		if(baseScript.harryChattingPos.position.x > LevelManager.Instance.harryCtrlScript.transform.position.x)
		{
			LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale	= new Vector3(Mathf.Abs(LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.x),LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.y ,LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.z) ;
		}
		else
		{
			LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale	= new Vector3(-Mathf.Abs(LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.x),LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.y ,LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.z) ;
		}
		
		// iTween calls the completion method by its name string on this object, so renaming
		// callHarryIdleGunDownState stops it from running. At speed 500, a 1000-unit walk takes 2
		// seconds.
		iTween.MoveTo(LevelManager.Instance.harryCtrlScript.gameObject, iTween.Hash("position", baseScript.harryChattingPos.position,"speed",500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "callHarryIdleGunDownState", "onCompleteTarget", gameObject)); 
	}

	void callHarryIdleGunDownState()
	{
		Debug.Log("[Zalmevel] GUN DOWN STATE");

		// Facing is reset to positive X once Harry arrives, whichever way he walked.
		LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale						= new Vector3(Mathf.Abs(LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.x),LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.y ,LevelManager.Instance.harryCtrlScript.currentMainAnimator.Sprite.scale.z) ;

		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithGunDown>();
	}



	public virtual void moveScientistIntoShootingPos()
	{
		Debug.Log("[Zalmevel] SCIENTIST TO SHOOTING");

		baseScript.scientistScript.mainAnimator.Sprite.scale						= new Vector3(1f ,1f ,1f);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);

		// Controls switch back at once, while the tween is still running; the scientist's arrival
		// is what triggers callScientistDiskThrowState.
		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistThrowingPos.position,"speed",500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "callScientistDiskThrowState", "onCompleteTarget", gameObject)); 

		

		LevelManager.Instance.activateTouchControls(true);

		LevelManager.Instance.activateDialogueAdvancer(false);
	}

	public virtual void moveScientistIntoChattingPos()
	{
		Debug.Log("[Zalmevel] SCIENTIST TO SHOOTING");

		// A negative X scale turns the scientist the other way for the walk back;
		// callNextDialogueState restores it on arrival.
		baseScript.scientistScript.mainAnimator.Sprite.scale						= new Vector3(-1f ,1f ,1f);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isRunning);

		iTween.MoveTo(baseScript.scientistScript.gameObject, iTween.Hash("position", baseScript.scientistChattingPos.position,"speed",500.0f, "easeType", iTween.EaseType.linear, "oncomplete", "callNextDialogueState", "onCompleteTarget", gameObject)); 

		LevelManager.Instance.activateTouchControls(false);

		LevelManager.Instance.activateDialogueAdvancer(true);
	}

	
	public virtual void callNextDialogueState()
	{
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isWaiting);
		baseScript.scientistScript.mainAnimator.Sprite.scale						= new Vector3(1f ,1f ,1f);
	}



	void callScientistDiskThrowState()
	{
		Debug.Log("[Zalmevel] DISK THROW STATE");

		baseScript.scientistScript.mainAnimator.Sprite.scale						= new Vector3(1f ,1f ,1f);
		baseScript.scientistScript.setAnimState(Scientist_Base.animStates.isWaiting);

		// The scientist stays in the waiting animation for 2 seconds before his own state machine
		// starts throwing disks.
		StartCoroutine(callScientistDiskThrowStateAfter());
	}
	IEnumerator callScientistDiskThrowStateAfter()
	{
		Debug.Log("[Zalmevel] DISK THROW STATE AFTER");

		yield return new WaitForSeconds(2f);

		baseScript.scientistScript.fsmManager.changeState<State_Scientist_isThrowingDisks>();
	}



	#endregion
}
