/*
 * Runs the endless-mode ready screen as a GUI state. On activation it either jumps straight to the
 * countdown state, when the endless manager says no ready menu is wanted, or it resets the
 * confirmation flags and shows the menu. Update polls each player's fire key and controller
 * Action1 button until that player confirms. The confirm handlers count confirmations and switch
 * to the countdown state once enough players have pressed. Leaving the state fades out the
 * start-stage loop sound, starts a random background track, activates every Harry with the
 * starting coins and slides the ready panels off screen.
 */
using UnityEngine;

public class State_GUI_endless_showingReadyMenu : FSM_GameState 
{
	private UIManager_endless uiScript;
	private EndlessManager baseScript;
	/// <summary>
	/// Number of confirmations since the menu was shown; reset in onActivate and compared with 2 in
	/// two-player mode.
	/// </summary>
	private int okCounter;
	

	private HarryController harryCtrlScript;
	private HarryController harryCtrlScript_2;
	
	/// <summary>
	/// Per-player latches that stop Update from counting that player's input again after they have
	/// confirmed.
	/// </summary>
	bool playerOneIsActivated;
	bool playerTwoIsActivated;
	
	void Awake()
	{
		// Cached early; onActivate looks both references up again, so the values used while the
		// state runs come from there.
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
		baseScript = EndlessManager.Instance;
	}
	
	public override void onActivate()
	{
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
		baseScript = GameObject.Find("_EndlessManager").GetComponent<EndlessManager>();
		// Harry 2's controller can be null in single-player games; Update checks for that before
		// reading its input.
		harryCtrlScript = LevelManager.Instance.harryCtrlScript;
		harryCtrlScript_2 = LevelManager.Instance.harryCtrlScript_2;
		
		//start game if no ready menu is to be shown
		if(!EndlessManager.Instance.showReadyMenu)
		{
			// Skipping the menu goes straight to the countdown without resetting the flags or the
			// counter below.
			uiScript.fsmManager.changeState<State_GUI_endless_showingCountdown>();
		}
		else
		{
			// Reset on every visit so a second run of this state starts with nobody confirmed.
			playerOneIsActivated = false;
			playerTwoIsActivated = false;
			okCounter = 0;
			uiScript.showReadyMenu();
		}
	}
	
	public override void onDeactivate()
	{
		//fade out loop sound that played while harry was falling in
		if(UIManager.Instance.currentStartStageLoopSFX != null)
		{
			print("current loop sound is " + UIManager.Instance.currentStartStageLoopSFX.name);
			// This stops every coroutine on the sound manager, not only fades of this clip. The
			// new fade then runs as a coroutine on this state's object.
			SoundManager.Instance.StopAllCoroutines();	
			StartCoroutine(SoundManager.Instance.fadeSound(UIManager.Instance.currentStartStageLoopSFX, 
			                                               UIManager.Instance.currentStartStageLoopSFX.volume, 
			                                               2.0f, 
			                                               1.0f, 
			                                               0.0f,
			                                               SoundManager.fadeTypes.fadeOut ,false,
			                                               false));
		}
		
		
		//play main loop sounds
		if(EndlessManager.Instance.allBGAudioClips.Length > 0)
		{
			// The main background source's current volume is stored as the original music volume
			// before the new track replaces it.
			UIManager.Instance.origMusicVolume = LevelManager.Instance.audioMainBGSound.volume;
			// Random.Range with int bounds excludes the max, so with 3 clips the index is 0, 1 or
			// 2. The Length > 0 check above keeps an empty array from reaching here.
			LevelManager.Instance.currentBGMusic = SoundManager.Instance.playSoundMusic(EndlessManager.Instance.allBGAudioClips[ Random.Range(0,  EndlessManager.Instance.allBGAudioClips.Length) ]  , LevelManager.Instance.bgSoundFadeTime, true, true);
		}
		
		
		//activate both harry
		activateHarrys();
		//move ready menu out for current amount of players
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
		{
			// Single player: the one panel flies up to y 1500 at x 0, keeping its z, over 0.3 s
			// with an ease-in-back.
			uiScript.moveMenu(uiScript.readyMenuPlayerOne, 
			             new Vector3(0, 1500.0f, uiScript.readyMenuPlayerOne.transform.localPosition.z), 
			               0.3f, 
			               iTween.EaseType.easeInBack,
			               string.Empty,
			               gameObject);
		}
		// Two players: the panels leave at -readyMenuXOffset and +readyMenuXOffset, mirrored about
		// x 0, each rising to y 1500.
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			uiScript.moveMenu(uiScript.readyMenuPlayerOne, 
			             new Vector3(-uiScript.readyMenuXOffset, 1500.0f, uiScript.readyMenuPlayerOne.transform.localPosition.z), 
			               0.3f, 
			               iTween.EaseType.easeInBack,
			               string.Empty,
			               gameObject);
			
			uiScript.moveMenu(uiScript.readyMenuPlayerTwo, 
			             new Vector3(uiScript.readyMenuXOffset, 1500.0f, uiScript.readyMenuPlayerTwo.transform.localPosition.z), 
			               0.3f, 
			               iTween.EaseType.easeInBack,
			               string.Empty,
			               gameObject);
		}
	}
	
	void Update()
	{	
		//get fire 1 button of harry 1 to activate respectively
		if(!playerOneIsActivated)
		{
			// Either the keyboard fire key, on release, or the assigned controller's Action1
			// button confirms player one.
			if (Input.GetKeyUp(harryCtrlScript.inputScript.fire))
			{
				okPressedPlayerOne();
			}
			
			// A null inputDevice means no controller is assigned, so only the keyboard path can
			// confirm.
			if(harryCtrlScript.inputScript.inputDevice != null && harryCtrlScript.inputScript.inputDevice.Action1.WasPressed)
			{
				okPressedPlayerOne();
			}
		}
		

		//get fire 1 button of harry 2, when there is a harry 2 ;) 
		if(!playerTwoIsActivated && harryCtrlScript_2 != null)
		{
			// Reached only when a second Harry exists, so single-player games never read player
			// two's input.
			if (Input.GetKeyUp(harryCtrlScript_2.inputScript.fire))
			{
				okPressedPlayerTwo();
			}
			
			if(harryCtrlScript_2.inputScript.inputDevice != null && harryCtrlScript_2.inputScript.inputDevice.Action1.WasPressed)
			{
				okPressedPlayerTwo();
			}
		}
	}
	
	/// <summary>
	/// Public so the mission-box OK button can confirm player one from outside Update. It swaps the
	/// panel from its confirm group to its waiting group. In two-player mode it starts the
	/// countdown only when this is the second confirmation; in any other player mode it starts it
	/// at once.
	/// </summary>
	public void okPressedPlayerOne()
	{
		okCounter++;
		playerOneIsActivated = true;
		uiScript.readyMenuPlayerOneConfirmGroup.SetActive(false);
		uiScript.readyMenuPlayerOneWaitingGroup.SetActive(true);
		//if there are 2 players, we need to wait for the second one as well
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			if(okCounter == 2)
			{
				uiScript.fsmManager.changeState<State_GUI_endless_showingCountdown>();
			}
		}
		else
		{//in case of one player only we can trigger the countdown to start directly
			uiScript.fsmManager.changeState<State_GUI_endless_showingCountdown>();
		}
	}
	
	/// <summary>
	/// Called only from Update, and only when a second Harry exists. The countdown starts when the
	/// count reaches 2, whichever player confirmed first.
	/// </summary>
	private void okPressedPlayerTwo()
	{
		okCounter++;
		playerTwoIsActivated = true;
		uiScript.readyMenuPlayerTwoConfirmGroup.SetActive(false);
		uiScript.readyMenuPlayerTwoWaitingGroup.SetActive(true);
		
		if(okCounter == 2)
		{
			uiScript.fsmManager.changeState<State_GUI_endless_showingCountdown>();
		}
	}
	
	/// <summary>
	/// Goes over every Harry registered with the level manager, not only the two player
	/// controllers. For each one it activates the object and enables its state machine before
	/// changing state to idle with aim. It then gives that Harry the endless starting coins, both
	/// in the money display and on the controller.
	/// </summary>
	public void activateHarrys()
	{
		foreach(HarryController script in LevelManager.Instance.allHarryCtrlScripts)
	  	{
			script.moveScript.hasTouchedTargetPos = true;
			//enable gameobject
			script.fsmManager.gameObject.SetActive(true);
			script.fsmManager.enabled = true;
			
			//set to idle
			script.fsmManager.changeState<State_Harry_isIdleWithAim>();
					
			//show money in menu
			uiScript.updateMoneyText(script, baseScript.initCoins);
			script.currentLevelMoney = baseScript.initCoins;
	  	}
	}
}
