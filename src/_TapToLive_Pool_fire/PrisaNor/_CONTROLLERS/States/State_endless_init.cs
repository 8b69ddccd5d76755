/*
 * Entry state for endless mode: on activation it spawns one player character or two, depending on
 * GameManager's player count. It stores the created controllers and their move scripts in
 * LevelManager, both as the current players and in allHarryCtrlScripts. Single-player switches off
 * the dialogue advancer and turns on touch controls. Two-player shows the two-player beams on both
 * characters and mutes player one's AudioListener. The endless UI's FSM manager is enabled last,
 * so onActivate relies on Awake having already found _UIManager_endless.
 */
using UnityEngine;
using I2.Loc;

	public class State_endless_init : FSM_GameState {

    private EndlessManager baseScript;
    private UIManager_endless uiScript;


    void Awake()
    {
        baseScript = EndlessManager.Instance;
        // GameObject.Find matches by exact name, so the scene must contain an object called
        // _UIManager_endless carrying UIManager_endless.
        uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
    }


    public override void onActivate()
    {
	
	//create harris
	if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer){ //create a harry gameobject
				// The spawn point name and index differ per mode: index 0 at HarrySpawnPos for one
				// player, indices 1 and 2 at the numbered spawn points for two.
				LevelManager.Instance.harryCtrlScript = LevelManager.Instance.createSinglePlayer("HarrySpawnPos",0); 
				LevelManager.Instance.allHarryCtrlScripts.Add(LevelManager.Instance.harryCtrlScript);
				
				//set harryMoveScripts & targetPos
				LevelManager.Instance.harryMoveScript = LevelManager.Instance.harryCtrlScript.moveScript;
				// A null targetPos starts the character with no movement target.
				LevelManager.Instance.harryMoveScript.targetPos = null;
				
				//set laser-beams
				LevelManager.Instance.harryCtrlScript.beamFor2Player.SetActive(false);
				
				//set DialogueAdvancer
				LevelManager.Instance.activateDialogueAdvancer(false);
				
				//show touch Controls
				LevelManager.Instance.activateTouchControls(true);
				
					
			} if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer){
			
			//create PLAYER 1HarryCtrlScript
				LevelManager.Instance.harryCtrlScript = LevelManager.Instance.createSinglePlayer("HarrySpawnPos_01",1); 
					LevelManager.Instance.allHarryCtrlScripts.Add(LevelManager.Instance.harryCtrlScript);
				
				//set harryMoveScripts & targetPos
				LevelManager.Instance.harryMoveScript = LevelManager.Instance.harryCtrlScript.moveScript;
				LevelManager.Instance.harryMoveScript.targetPos = null;
				
				//set laser-beams
				LevelManager.Instance.harryCtrlScript.beamFor2Player.SetActive(true);
				
				//deactivate the audiolistener of player 1
				AudioListener harryAudioListener = LevelManager.Instance.harryCtrlScript.GetComponent<AudioListener>();
				// Unity expects one active AudioListener, so player one's is turned off while
				// player two's is left as spawned.
				if(harryAudioListener != null) harryAudioListener.enabled = false;
				
				 //create PLAYER 2HarryCtrlScript
				LevelManager.Instance.harryCtrlScript_2 = LevelManager.Instance.createSinglePlayer("HarrySpawnPos_02",2); 
					LevelManager.Instance.allHarryCtrlScripts.Add(LevelManager.Instance.harryCtrlScript_2);
				
				//set harryMoveScripts & targetPos
				LevelManager.Instance.harryMoveScript_2 = LevelManager.Instance.harryCtrlScript_2.moveScript;
				LevelManager.Instance.harryMoveScript_2.targetPos = null;
				
				//set laser-beams
				LevelManager.Instance.harryCtrlScript_2.beamFor2Player.SetActive(true);
			}
		// Enabled only after the characters exist, so the UI state machine starts with players
		// already registered.
		uiScript.fsmManager.enabled = true;
    }


    //this is called when the state is deactivated
    public override void onDeactivate()
    {
    }


  
}
