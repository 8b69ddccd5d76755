/*
 * Sets up a two-player match. It spawns both players, registers them with LevelManager, parks each
 * one idle inside an elevator and sets their lives in the health UI. It then moves on to the intro
 * or straight to the restart state. The later multiplayer states read harryCtrlScript and
 * harryCtrlScript_2, so they rely on this state having run first.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_multiplayer_init : FSM_GameState {
	private MultiplayerManager baseScript;

	private void Awake(){
		baseScript = MultiplayerManager.Instance;
	}

	public override void onActivate(){
		print("multiplayer init is called");
		baseScript.hideUIElements();
		// The combo timer starts each match at its full length.
		GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;

		LevelManager.Instance.harryCtrlScript = LevelManager.Instance.createSinglePlayer("HarrySpawnPos", 1);
		LevelManager.Instance.allHarryCtrlScripts.Add(LevelManager.Instance.harryCtrlScript);
		LevelManager.Instance.harryMoveScript = LevelManager.Instance.harryCtrlScript.moveScript;
		LevelManager.Instance.harryMoveScript.targetPos = null;
		SpriteHelper.playClip(LevelManager.Instance.harryCtrlScript.currentMainAnimator, "PostUp_Idle");
		
		// Only player one's AudioListener is turned off, and only if that object has one.
		AudioListener audioListener = LevelManager.Instance.harryCtrlScript.GetComponent<AudioListener>();
		if (audioListener != null){
			audioListener.enabled = false;
		}

		GameObject leftElevator = GameObject.Find("elevatorLeft");
		// As a child of the elevator, the player moves with it when the elevator is raised at the
		// end of a round.
		LevelManager.Instance.harryCtrlScript.transform.parent = leftElevator.transform;

		LevelManager.Instance.harryCtrlScript_2 = LevelManager.Instance.createSinglePlayer("HarrySpawnPos_02", 2);
		LevelManager.Instance.allHarryCtrlScripts.Add(LevelManager.Instance.harryCtrlScript_2);
		LevelManager.Instance.harryMoveScript_2 = LevelManager.Instance.harryCtrlScript_2.moveScript;
		LevelManager.Instance.harryMoveScript_2.targetPos = null;
		SpriteHelper.playClip(LevelManager.Instance.harryCtrlScript_2.currentMainAnimator, "PostUp_Idle");
		// Scale x of -1 mirrors player two's sprite so it faces the other way.
		LevelManager.Instance.harryCtrlScript_2.currentMainAnimator.Sprite.scale = new Vector3(-1, 1, 1);

		GameObject rightElevator = GameObject.Find("elevatorRight");
		LevelManager.Instance.harryMoveScript_2.transform.parent = rightElevator.transform;

		// totalHealthTanks is overwritten on each pass, so it ends up holding the lives of the
		// last player in the list, which is player two.
		foreach (HarryController harryScript in LevelManager.Instance.allHarryCtrlScripts){
			GameManager.Instance.totalHealthTanks = (int)harryScript.multiplayerLives;
			UIManager.Instance.setHarryHealth(harryScript, harryScript.multiplayerLives);
		}

		// When the intro flag is set, the intro state leads on to firstStart. Otherwise restart
		// starts a round at once using the stored win counts.
		if (GameManager.Instance.currentLevelShowIntro){
			baseScript.fsmManager.changeState<State_multiplayer_showIntro>();
		} else {
			baseScript.fsmManager.changeState<State_multiplayer_restart>();
		}
	}

	public override void onDeactivate(){

	}
} //End of class
