/*
 * Idle GUI state whose enter and leave hooks do nothing, so switching to it parks the GUI state
 * machine.
 */
using UnityEngine;

public class State_GUI_none : FSM_GameState {

	public override void onActivate () {
	}

	public override void onDeactivate () {
	}
}
