/*
 * Starts a round after the first. It restores both players' win counts from GameManager, turns the
 * camera script back on, turns off the intro animation and runs the round text coroutine; on
 * leaving, the UI elements are moved in.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_multiplayer_restart : FSM_GameState {
	private MultiplayerManager baseScript;

	private void Awake(){
		baseScript = MultiplayerManager.Instance;
	}

	public override void onActivate(){
		MultiplayerManager.Instance.setHarryWins(1, GameManager.Instance.multiplayerWinsPlayerOne, true);
		MultiplayerManager.Instance.setHarryWins(2, GameManager.Instance.multiplayerWinsPlayerTwo, true);

		baseScript.camScript.enabled = true;
		baseScript.introAnim.enabled = false;

		// The coroutine runs on this state's component, so it stops if this state's GameObject is
		// deactivated.
		StartCoroutine(baseScript.callRoundTextFor());
	}
	

	public override void onDeactivate(){
		baseScript.moveInUIElements();
	}
} //End of class
