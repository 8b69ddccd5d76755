/*
 * Initial GUI state: it resets harryExcitedSFXIndex and hides the pause button. In single-player
 * it also shows every single-player UI element and moves on to State_GUI_showingStartLevel; in
 * other modes no state change happens here.
 */
using UnityEngine;

public class State_GUI_init : FSM_GameState {

	public override void onActivate () {
		UIManager.Instance.harryExcitedSFXIndex = 0;

		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) 
		{
			foreach (GameObject obj in UIManager.Instance.allSinglePlayerUIElements)
			{
				obj.SetActive(true);
			}
		}
		
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) 
		{
			UIManager.Instance.fsmManager.changeState<State_GUI_showingStartLevel>();
		} 
		UIManager.Instance.pauseButton.gameObject.SetActive(false);

		
	}

	public override void onDeactivate () {
	}

}
