/*
 * Runs as the GUI state entered when the player dies. On activation it resets the stored win
 * count, evaluates achievements, plays the dead-window sound, and reloads the level after a
 * 2.5-second wait.
 */
using UnityEngine;
using System.Collections;

public class State_GUI_showingHarryDeadScreen : FSM_GameState {
	
	public override void onActivate() {
		SteamStats.Instance.totalNumWins = 0;
		SteamStats.Instance.evaluateAchievements(false, false);
		SoundManager.Instance.playSoundUI(UIManager.Instance.popupDeadWindowSFX);
		StartCoroutine(restartLevelAfter());
	}

	IEnumerator restartLevelAfter() {
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2.5f));
		// The reload is requested from UIManager only after the wait finishes. onDeactivate does
		// nothing, so deactivating the state does not stop this coroutine in the shown code.
		UIManager.Instance.callLevelReload();
	}
	
	public override void onDeactivate() {

	}

	public virtual void setLevelScoreMenuCaption() {
		// The level number is padded to two digits, so level 3 shows "03". The second "YOU DIED"
		// is given zero alpha.
		UIManager.Instance.changeLevelScoreMenuBorder("red", GameManager.Instance.currentLevelNumber.ToString("00"), new Color(0, 0, 0, 1.0f),
		                                              "YOU DIED", new Color(1, 1, 1, 1.0f), "YOU DIED", new Color(1, 1, 1, 0));
	}
}
