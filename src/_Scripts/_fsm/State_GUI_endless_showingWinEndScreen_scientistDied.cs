/*
 * Ends an endless run with the headline SCIENTIST DIED; the base end screen handles everything
 * else.
 */
using UnityEngine;

public class State_GUI_endless_showingWinEndScreen_scientistDied : State_GUI_endless_showingWinEndScreen {

	public override void setYouDiedText () {
		uiScript.winMenuScript.youDiedText.text = "SCIENTIST DIED";
	}
}
