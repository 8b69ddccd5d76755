/*
 * Ends a multiplayer round. It slows time to 0.3 and hides the notification bar. The round goes to
 * the player whose elevator is lower: the camera aims at that player, who cheers, and their
 * elevator's confetti turns on. At two wins for either player the win-screen sequence starts,
 * otherwise a level restart; both coroutines come from MultiplayerManager but run on this state.
 */
using UnityEngine;

public class State_multiplayer_win : FSM_GameState {

	public State_multiplayer_win()
	{

	}

	public override void onActivate()
	{
		Time.timeScale = 0.3f;
		UIManager.Instance.mainNotificationBar.SetActive(false);
		UIManager.Instance.mainNotificationText.gameObject.SetActive(false);
		MultiplayerElevatorBehaviour elevatorOneScript = LevelManager.Instance.harryCtrlScript.getElevator(true);
		MultiplayerElevatorBehaviour elevatorTwoScript = LevelManager.Instance.harryCtrlScript_2.getElevator(true);
		CameraBehaviour cameraScript = Camera.main.GetComponent<CameraBehaviour>();
		// A lower y wins, and equal heights give the round to player two. Example: elevator one at
		// y 100 and elevator two at y 250 give player one the win.
		if(elevatorOneScript.transform.position.y < elevatorTwoScript.transform.position.y)
		{
			GameManager.Instance.multiplayerWinsPlayerOne++;
			cameraScript.aimForHarryScript = LevelManager.Instance.harryCtrlScript;
			LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isCheering>();
			LevelManager.Instance.harryCtrlScript.getElevator(true).confettiParticles.gameObject.SetActive(true);
		}
		else
		{
			GameManager.Instance.multiplayerWinsPlayerTwo++;
			cameraScript.aimForHarryScript = LevelManager.Instance.harryCtrlScript_2;
			LevelManager.Instance.harryCtrlScript_2.fsmManager.changeState<State_Harry_isCheering>();
			LevelManager.Instance.harryCtrlScript_2.getElevator(true).confettiParticles.gameObject.SetActive(true);
		}
		// Checked after the increment, so the round that brings a player to two wins leads to the
		// win screen, which then resets the counters.
		if(GameManager.Instance.multiplayerWinsPlayerOne == 2 || GameManager.Instance.multiplayerWinsPlayerTwo == 2)
		{
			StartCoroutine(MultiplayerManager.Instance.showWinScreenAfter());
		}
		else
		{
			StartCoroutine(MultiplayerManager.Instance.restartLevelAfter());
		}
	}

	public override void onDeactivate()
	{
		
	}
}
