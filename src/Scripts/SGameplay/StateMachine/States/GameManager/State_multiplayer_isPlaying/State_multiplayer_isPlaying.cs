/*
 * Runs a timed round. onActivate starts the crate spawners, the music, the GUI state, the camera
 * and both players' state machines in idle-with-aim. Update counts up currentTime and shows
 * timeForRound minus currentTime as a timer. In the last seconds it shows a countdown in the
 * notification bar. Below 1 second it hides that bar, resets the timer and raises both elevators
 * by endOfRoundPushValue, so rounds repeat without leaving the state.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_multiplayer_isPlaying : FSM_GameState {
	private MultiplayerManager baseScript;

	private float currentTime;
	private float countDownTime;

	private void Awake(){
		baseScript = MultiplayerManager.Instance;
	}

	private void Update(){
		currentTime += Time.deltaTime;
		countDownTime = baseScript.timeForRound - currentTime;

		baseScript.waveTimerText.text = UIManager.Instance.getFormatedTimer(countDownTime);

		//last seconds of round
		if (countDownTime <= 4){
			UIManager.Instance.mainNotificationBar.SetActive(true);
			UIManager.Instance.mainNotificationText.gameObject.SetActive(true);
			UIManager.Instance.mainNotificationText.text = ((int)countDownTime).ToString();
		}

		// Between 0 and 1 the bar is switched on above and off again here in the same frame, so
		// "0" is never seen.
		if (countDownTime < 1){
			UIManager.Instance.mainNotificationBar.SetActive(false);
			UIManager.Instance.mainNotificationText.gameObject.SetActive(false);
			// Resetting here starts the next round's countdown at once inside the same state.
			currentTime = 0;
			countDownTime = baseScript.timeForRound;
			// The left elevator is always paired with player one and the right with player two.
			baseScript.leftElevator.raiseElevatorEndOfRound(LevelManager.Instance.harryCtrlScript, baseScript.endOfRoundPushValue);
			baseScript.rightElevator.raiseElevatorEndOfRound(LevelManager.Instance.harryCtrlScript_2, baseScript.endOfRoundPushValue);
		}
	}

	public override void onActivate(){
		currentTime = 0;
		baseScript.weaponCrateSpawnerLeft.SetActive(true);
		baseScript.weaponCrateSpawnerRight.SetActive(true);

		LevelManager.Instance.currentBGMusic = SoundManager.Instance.playSoundMusic(LevelManager.Instance.audioMainBGSound, 
		            LevelManager.Instance.bgSoundFadeTime, true, true);

		UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();

		MultiplayerManager.Instance.camScript.enabled = true;

		// The players' state machine objects are switched on before the state changes, so the new
		// idle state runs on active objects.
		LevelManager.Instance.harryCtrlScript.fsmManager.gameObject.SetActive(true);
		LevelManager.Instance.harryCtrlScript_2.fsmManager.gameObject.SetActive(true);

		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
		LevelManager.Instance.harryCtrlScript_2.fsmManager.changeState<State_Harry_isIdleWithAim>();

		LevelManager.Instance.harryCtrlScript.moveScript.hasTouchedTargetPos = true;
		LevelManager.Instance.harryCtrlScript_2.moveScript.hasTouchedTargetPos = true;

	}

	public override void onDeactivate(){

	}
} //End of class
