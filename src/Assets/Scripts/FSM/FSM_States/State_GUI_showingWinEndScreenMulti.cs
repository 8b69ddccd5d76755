/*
 * Shows the multiplayer end-of-match screen. It turns on the score, leaderboard and tablet objects
 * and writes the result text. It then opens the pause menu and hands input to the UI controller
 * with retry selected. Finally it resets both win counters, so the next match starts from zero.
 */
using UnityEngine;

public class State_GUI_showingWinEndScreenMulti : FSM_GameState 
{
	public State_GUI_showingWinEndScreenMulti()
	{

	}

	public override void onActivate()
	{
		UIManager.Instance.hideAllEndPauseMenuContents();
		UIManager.Instance.levelScoreMenuObj.SetActive(true);
		UIManager.Instance.leaderBoardMenuObj.SetActive(true);
		UIManager.Instance.tabletLeftHand.gameObject.SetActive(true);
		UIManager.Instance.tabletRightHand.gameObject.SetActive(true);
		UIManager.Instance.levelScoreMenuBGEffectScript.gameObject.SetActive(true);
		UIManager.Instance.levelScoreMenuObj.transform.localPosition = new Vector3(0, -25, -5);
		UIManager.Instance.endPauseScoreObj.SetActive(true);
		UIManager.Instance.endPauseScoreText.gameObject.SetActive(true);


		// The tie at 2 wins is checked first so it reads DOUBLE K.O.; otherwise a player with 2
		// wins is named, and with neither at 2 the text is left unchanged.
		if(GameManager.Instance.multiplayerWinsPlayerOne == 2 && GameManager.Instance.multiplayerWinsPlayerTwo == 2)
		{
			UIManager.Instance.endPauseScoreText.text = "DOUBLE K.O.";
		}
		else
		{
			if(GameManager.Instance.multiplayerWinsPlayerOne == 2)
			{
				UIManager.Instance.endPauseScoreText.text = "PLAYER 1 WINS";
			}
			if(GameManager.Instance.multiplayerWinsPlayerTwo == 2)
			{
				UIManager.Instance.endPauseScoreText.text = "PLAYER 2 WINS";
			}
		}

		UIManager.Instance.showPauseMenu("none");
		callUIControlls();
		// The counters are cleared only after the text is chosen, because the checks above read
		// them.
		GameManager.Instance.multiplayerWinsPlayerOne = 0;
		GameManager.Instance.multiplayerWinsPlayerTwo = 0;
	}

	public override void onDeactivate()
	{
		
	}

	private void OnEnable()
	{

	}

	private void OnDisable()
	{

	}

	private void callUIControlls()
	{
		UIManager.Instance.homeButton.gameObject.SetActive(true);
		UIManager.Instance.reloadButton.gameObject.SetActive(true);
		UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
		// The in-game container and the retry selection are set before activate() turns the
		// controller on.
		UIControllerManager.Instance.setUIContainer(UIManager.Instance.inGameUIContainer);
		UIControllerManager.Instance.currentSelScript = UIManager.Instance.retrySelector;
		UIControllerManager.Instance.activate();
	}

}
