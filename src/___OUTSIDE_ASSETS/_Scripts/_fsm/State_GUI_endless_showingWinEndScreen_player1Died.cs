/*
 * Ends an endless run with the headline PLAYER 1 DIED; the base end screen handles everything
 * else.
 */
using UnityEngine;

public class State_GUI_endless_showingWinEndScreen_player1Died : State_GUI_endless_showingWinEndScreen {

	public override void setYouDiedText () {
		uiScript.winMenuScript.youDiedText.text = "PLAYER 1 DIED";
	}
}
