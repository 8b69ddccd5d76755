/*
 * On entering the first round, both players' win displays are set to 0, the camera script is
 * turned off and the intro animation is played; on leaving, the UI elements are moved in.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_multiplayer_firstStart : FSM_GameState {
	private MultiplayerManager baseScript;

	private void Awake(){
		baseScript = MultiplayerManager.Instance;
	}

	public override void onActivate(){
		MultiplayerManager.Instance.setHarryWins(1, 0, true);
		MultiplayerManager.Instance.setHarryWins(2, 0, true);

		baseScript.camScript.enabled = false;
		baseScript.introAnim.Play();
	}

	public override void onDeactivate(){
		baseScript.moveInUIElements();
	}
} //End of class
