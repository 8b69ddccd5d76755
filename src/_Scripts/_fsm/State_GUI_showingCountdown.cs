/*
 * Starts a level by turning on the alarm lights and either playing the countdown or marking it
 * finished at once. Update then polls each frame in single- or two-player and switches the GUI to
 * State_GUI_updateGUI once it is done. Leaving the state turns the lights off and shows the pause
 * button.
 */
using UnityEngine;

public class State_GUI_showingCountdown : FSM_GameState {

	public override void onActivate () {
		LevelManager.Instance.turnOnAlarmLights();
		
		if (LevelManager.Instance.showCountdownAtStart && GameManager.Instance.currentLevelShowIntro) {
			NotificationManager.Instance.callCountDownRoutine();
		} else {
			// Skipping still sets both the flag and the finish time, so the Update check passes on
			// the next frame.
			NotificationManager.Instance.countDownHasFinished = true;
			NotificationManager.Instance.countDownHasFinishedAt = Time.timeSinceLevelLoad;
		}
	}

	void Update() {
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer || GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			if (NotificationManager.Instance.countDownHasFinished) {
				
				// In two-player, players whose move has reached its target are switched to
				// idle-with-aim before the GUI moves on.
				if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
					foreach (HarryController harryCtrl in LevelManager.Instance.allHarryCtrlScripts)
					{
						if (harryCtrl.moveScript.hasTouchedTargetPos) {
							harryCtrl.fsmManager.changeState<State_Harry_isIdleWithAim>();
						}
					}
					
				}
				UIManager.Instance.fsmManager.changeState<State_GUI_updateGUI>();
			}
		}
	}

	public override void onDeactivate () {
		LevelManager.Instance.turnOffAlarmLights();
		UIManager.Instance.pauseButton.gameObject.SetActive(true);
	}

}
