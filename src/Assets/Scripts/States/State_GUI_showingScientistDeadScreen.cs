/*
 * Shows the end screen used when the scientist dies. It plays the dead-popup and swipe sounds,
 * clears the end/pause menu and turns on the score, leaderboard, navigation, pause text and replay
 * arrow and glow objects. It then positions the panels, fills in score and coins, and shows the
 * pause menu. Unlike the failed screen, it leaves touch controls and the tablet hands as they are.
 */
using UnityEngine;

public class State_GUI_showingScientistDeadScreen : FSM_GameState {

	public override void onActivate () {

		SoundManager.Instance.playSoundUI(UIManager.Instance.popupDeadWindowSFX);
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
		
		UIManager.Instance.hideAllEndPauseMenuContents();
		UIManager.Instance.levelScoreMenuObj.SetActive(true);
		UIManager.Instance.leaderBoardMenuObj.SetActive(true);
		UIManager.Instance.homeButton.gameObject.SetActive(true);
		UIManager.Instance.reloadButton.gameObject.SetActive(true);
		UIManager.Instance.endPauseScoreObj.SetActive(true);
		UIManager.Instance.pauseText.gameObject.SetActive(true);
		UIManager.Instance.replayArrow.gameObject.SetActive(true);
		UIManager.Instance.replayGlow.gameObject.SetActive(true);

		UIManager.Instance.leaderBoardMenuObj.transform.localPosition = new Vector3(1500f, 0, -5f);
		UIManager.Instance.levelScoreMenuObj.transform.localPosition = new Vector3(0f, 0, 0f);

		setLevelScoreMenuCaption();
		// The score is written unformatted from harryCtrlScript.currentLevelScore.
		UIManager.Instance.endPauseScoreText.text = LevelManager.Instance.harryCtrlScript.currentLevelScore.ToString();
		// Coins use the N0 format, so 12345 becomes 12,345 with the current culture's group
		// separator.
		UIManager.Instance.levelScoreMenuCoinText.text = LevelManager.Instance.harryCtrlScript.currentLevelMoney.ToString("N0");

		UIManager.Instance.showPauseMenu();
	}

	public override void onDeactivate () {

	}

	/// <summary>
	/// Virtual so a subclass can change the red caption. The level number is padded to two digits,
	/// so 7 becomes 07.
	/// </summary>
	public virtual void setLevelScoreMenuCaption() {
		UIManager.Instance.changeLevelScoreMenuBorder("red", GameManager.Instance.currentLevelNumber.ToString("00"), new Color(0f, 0f, 0f, 1f), "SCIENTIST DIED", new Color(1f, 1f, 1f, 1f), "YOU DIED", new Color(1f, 1f, 1f, 0f));
	}
}
