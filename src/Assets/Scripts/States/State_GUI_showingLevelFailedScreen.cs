/*
 * Builds the mission-failed end screen when the GUI state machine enters this state. Touch
 * controls are switched off and the end/pause menu is cleared. Only the score, leaderboard, home,
 * reload and tablet-hand objects are turned back on. The score panel is then captioned and filled
 * with the player's level score, and the pause menu is shown with the failed-menu animation name.
 * setLevelScoreMenuCaption is virtual so a subclass can change the caption, and onDeactivate does
 * nothing.
 */
using UnityEngine;

public class State_GUI_showingLevelFailedScreen : FSM_GameState {

	public override void onActivate () {

		LevelManager.Instance.activateTouchControls(false);

		UIManager.Instance.hideAllEndPauseMenuContents();
		UIManager.Instance.levelScoreMenuObj.SetActive(true);
		UIManager.Instance.leaderBoardMenuObj.SetActive(true);
		UIManager.Instance.homeButton.gameObject.SetActive(true);
		UIManager.Instance.reloadButton.gameObject.SetActive(true);
		UIManager.Instance.endPauseScoreObj.SetActive(true);
		UIManager.Instance.tabletLeftHand.gameObject.SetActive(true);
		UIManager.Instance.tabletRightHand.gameObject.SetActive(true);

		// The leaderboard is moved 1500 units along x while the score panel sits at the local
		// origin.
		UIManager.Instance.leaderBoardMenuObj.transform.localPosition = new Vector3(1500f, 0, -5f);
		UIManager.Instance.levelScoreMenuObj.transform.localPosition = new Vector3(0f, 0, 0f);
		setLevelScoreMenuCaption();
		// The score is read from the single LevelManager.harryCtrlScript, not from
		// allHarryCtrlScripts, and is passed through getFormattedScoreText.
		UIManager.Instance.endPauseScoreText.text = UIManager.Instance.getFormattedScoreText(LevelManager.Instance.harryCtrlScript.currentLevelScore);
		UIManager.Instance.showPauseMenu("callMissionFailedMenuAnim");
	}

	public override void onDeactivate () {

	}

	public virtual void setLevelScoreMenuCaption() {
		// The level number is padded to two digits, so level 7 is shown as 07.
		UIManager.Instance.changeLevelScoreMenuBorder("red", GameManager.Instance.currentLevelNumber.ToString("00"), new Color(0f, 0f, 0f, 1f), "MISSION FAILED", new Color(1f, 1f, 1f, 1f), "none", new Color(0f, 0f, 0f, 0f));
	}
}
