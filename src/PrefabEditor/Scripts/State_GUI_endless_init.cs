using UnityEngine;

/// <summary>
/// Sets the single-player UI and starting health, then moves straight on to the difficulty menu.
/// </summary>
public class State_GUI_endless_init : FSM_GameState {

	private EndlessManager baseScript;

	void Awake () {
		baseScript = EndlessManager.Instance;
	}

	// do everything that needs to be done, when we enter this state
	public override void onActivate () {
		// Read again on every activation; the value set in Awake is not relied on.
		baseScript = EndlessManager.Instance;

		
		//play sound
		UIManager.Instance.currentStartStageLoopSFX= SoundManager.Instance.playSoundMusic(UIManager.Instance.startStageLoopSFX , 0.10f , true , true);
		
		//show/hide singleplayer Harry Token
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			// make sure single player GUI is visible
			foreach (GameObject elem in UIManager.Instance.allSinglePlayerUIElements) {
				elem.SetActive(true);
			}
		}
		else {
			foreach (GameObject elem in UIManager.Instance.allSinglePlayerUIElements) {
				elem.SetActive(false);
			}
		}
		
		
		// Every difficulty except hard uses livesTotal and livesRegular. Hard uses livesHardcore
		// for both.
		if (GameManager.Instance.currentLevelDifficulty != GameManager.levelDifficulties.hard) {
			GameManager.Instance.totalHealthTanks = baseScript.livesTotal;
			//set the starting number of lives for heathIncrease un-do
			foreach (HarryController elem in LevelManager.Instance.allHarryCtrlScripts) {
				elem.harryHealthLevel = baseScript.livesRegular;
				UIManager.Instance.setHarryHealth(elem, baseScript.livesRegular);
			}					
		}
		else {
			GameManager.Instance.totalHealthTanks = baseScript.livesHardcore;
			foreach (HarryController elem in LevelManager.Instance.allHarryCtrlScripts) {
				elem.harryHealthLevel = baseScript.livesHardcore;
				UIManager.Instance. setHarryHealth(elem, baseScript.livesHardcore );
			}					
		}
		
		// This state is left from inside its own onActivate.
		UIManager.Instance.fsmManager.changeState<State_GUI_endless_showingDifficultyMenu>();
		
	}
	
	public override void onDeactivate () {
		
	}
}
