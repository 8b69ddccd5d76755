using UnityEngine;

public class State_GUI_showingStartLevel : FSM_GameState {

	//waits until harry has walked in to his target position, then the start dialogue is shown
	void Update() {
		if (LevelManager.Instance.harryCtrlScript.moveScript.hasTouchedTargetPos) {
			UIManager.Instance.fsmManager.changeState<State_GUI_showingDialogue>();
		}
	}

	public override void onActivate() {
	}

	public override void onDeactivate() {
	}
}
