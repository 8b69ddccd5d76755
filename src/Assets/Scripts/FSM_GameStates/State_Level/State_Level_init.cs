/*
 * Prepares a level each time it starts: it counts the try, clears the alarm lights and resets each
 * Harry, then sets health and health-powerup odds from the difficulty. Two-player games then
 * override health with per-player lives. Single-player games outside the tutorial apply the chosen
 * suit's perks and walking speed. The combo time is set along the way, and the UI controller is
 * hidden at the end.
 */
using UnityEngine;

public class State_Level_init : FSM_GameState {

	public override void onActivate()
	{
		GameManager.Instance.currentLevelTries+=1;

		LevelManager.Instance.turnOffAlarmLights();
		foreach(HarryController thisSplitScreen in LevelManager.Instance.allHarryCtrlScripts)
		{
			thisSplitScreen.inputScript.canFire = true;
			thisSplitScreen.harryIsGameOver = false;
			thisSplitScreen.harryIsGrounded = true;
		}

		// *** Set Health Stats ***
		switch(GameManager.Instance.currentLevelDifficulty)
		{
		case GameManager.levelDifficulties.easy:
			GameManager.Instance.totalHealthTanks = 8;
			UIManager.Instance.setHarryHealth(LevelManager.Instance.harryCtrlScript, 8f);
			LevelManager.Instance.powerupHealthProbability = (int)GameManager.Instance.powerupHealthProbabilityEasy;
			break;
			
		case GameManager.levelDifficulties.medium:
			GameManager.Instance.totalHealthTanks = 4;
			UIManager.Instance.setHarryHealth(LevelManager.Instance.harryCtrlScript, 4f);
			LevelManager.Instance.powerupHealthProbability = (int)GameManager.Instance.powerupHealthProbabilityMedium;
			break;
			
		case GameManager.levelDifficulties.hard:
			GameManager.Instance.totalHealthTanks = 1;
			UIManager.Instance.setHarryHealth(LevelManager.Instance.harryCtrlScript, 1f);
			LevelManager.Instance.powerupHealthProbability = (int)GameManager.Instance.powerupHealthProbabilityHard;
			break;
		}

		// additional lives based on number of players
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			foreach(HarryController thisSplitScreen in LevelManager.Instance.allHarryCtrlScripts)
			{
				// The shared tank total is overwritten on each pass, so after the loop it holds
				// the lives of the last player in the list.
				GameManager.Instance.totalHealthTanks = (int)thisSplitScreen.multiplayerLives;
				UIManager.Instance.setHarryHealth(thisSplitScreen, thisSplitScreen.multiplayerLives);
			}
		}

		// *** Set Combo & Perks ***
		if(LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel)
		{
			if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
			{
				switch(GameManager.Instance.currentHarrySuit)
				{
				case GameManager.harrySuits.suit_01_speed:
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harrySuperWalkSpeed;
					break;
				case GameManager.harrySuits.suit_02_shield:
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
					LevelManager.Instance.harryCtrlScript.shieldAnim.gameObject.SetActive(true);
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harryNormalWalkSpeed;
					break;
				// The combo suit lengthens the combo window, e.g. a comboTime of 3 plus an
				// extraComboTime of 2 gives 5.
				case GameManager.harrySuits.suit_03_combo:
					UIManager.Instance.comboPerkObj.SetActive(true);
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime + GameManager.Instance.extraComboTime;
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harryNormalWalkSpeed;
					break;
				// Any other suit turns off every perk visual and restores the base combo time and
				// normal walking speed.
				default:
					// extra failsafe
					UIManager.Instance.comboPerkObj.SetActive(false);
					LevelManager.Instance.harryCtrlScript.shieldAnim.gameObject.SetActive(false);
					LevelManager.Instance.harryCtrlScript.speedLinesObj.SetActive(false);
					LevelManager.Instance.harryCtrlScript.sprintSmokeObj.SetActive(false);
					GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
					SettingsManager.Instance.harryWalkingSpeed = GameManager.Instance.harryNormalWalkSpeed;
					break;
				}
			}
		}

		// This runs after the perk block, so two-player games always use the base combo time,
		// tutorial or not.
		if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
		{
			GameManager.Instance.currentComboTime = GameManager.Instance.comboTime;
		}

		UIManager.Instance.uiControllerManager.gameObject.SetActive(false);
	}

	public override void onDeactivate()
	{
	}
}
