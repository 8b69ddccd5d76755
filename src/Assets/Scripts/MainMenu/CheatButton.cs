/*
 * Developer button that, after repeated presses, asks for confirmation and then either unlocks all
 * progress or wipes every saved setting. Each press before the count reaches 5 increments it,
 * marks this button active and marks its partner inactive. Once the count is 5, presses show a
 * confirmation message instead. The yes event reaches every enabled instance, but only the active
 * one with at least five presses applies its cheat, resets its count and reloads the main menu
 * data.
 */
using UnityEngine;

public class CheatButton : MonoBehaviour 
{
	public enum cheatType {unlockAll, deletePlayerPrefs}
	
	public tk2dUIItem cheatButton;
	public CheatButton otherCheatScript;
	public CheatButton.cheatType currentCheatType;
	
	//checking whether there was 5x pressed until other one is suddenly pressed
	int hitCounter;
	[HideInInspector]
	public bool isActive;
	
	void OnEnable()
	{
		cheatButton.OnRelease += doCheat;
		MessageMenu.yesPressed += messageConfirmed;
	}
	
	void OnDisable()
	{
		cheatButton.OnRelease -= doCheat;	
		MessageMenu.yesPressed -= messageConfirmed;
	}
	
	void messageConfirmed()
	{
		// The isActive check stops a yes meant for the other button's message from also triggering
		// this one.
		if(isActive && hitCounter >= 5)
		{
			hitCounter = 0;
			//unlock all curtain things
			if(currentCheatType == CheatButton.cheatType.unlockAll)
			{
				print("Everything is getting unlocke");
				foreach(LevelAchievements achievements in GameManager.Instance.allLevelAchievements)
				{
					achievements.Unlocked = true;
					achievements.StarsAchieved = 3;
					achievements.Highscore = 0;
					achievements.HighestCombo = 0;
				}
				GameManager.Instance.allLevelAchievements[0].StarsAchieved = 3;
				
				
				foreach(MapUnlocks maps in GameManager.Instance.allMapUnlocks)
				{
					maps.IsUnlocked = true;	
				}
				
				GameManager.Instance.hasPlayedTutorial = true;
				GameManager.Instance.hasBeenPlayedBefore = true;
				
				foreach(WeaponUnlocks weapon in GameManager.Instance.allWeaponUnlocks)
				{
					weapon.currentLevel = 1;
				}
				
				foreach(PowerupUnlocks powerup in GameManager.Instance.allPowerupUnlocks)
				{
					powerup.currentLevel = 1;
				}
				
				// Unlocking also sets three stars and zero scores and combos everywhere, weapon
				// and powerup levels to 1 and the coin total to 200000 before saving.
				GameManager.Instance.totalCoinsCollected = 200000;
				GameManager.Instance.saveSettings(1);
			}
			
			//delete all playerprefs
			if(currentCheatType == CheatButton.cheatType.deletePlayerPrefs)
			{
				print("now deleting all player prefs");
				
				// Both the obscured store and plain PlayerPrefs are cleared, then the in-memory
				// settings are reset and saved again.
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
				PlayerPrefs.DeleteAll();
				GameManager.Instance.resetSettings();
				GameManager.Instance.saveSettings(1);
			}
			
			//reload data in menu
			MainMenuBehaviour.Instance.loadSettingsFromGameManager();
		}
	}
	
	void doCheat()
	{
		if(hitCounter == 5)
		{
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.purchaseUnlockSFX, false, 0.0f, Vector3.zero);
			//unlock all curtain things
			if(currentCheatType == CheatButton.cheatType.unlockAll)
			{
				MainMenuBehaviour.Instance.showMessageMenu("ATTENTION", "Do you want to unlock all the game!  \nCHEATER!!!", MessageMenu.messageType.confirmMessage);
			}
			
			//delete all playerprefs
			if(currentCheatType == CheatButton.cheatType.deletePlayerPrefs)
			{
				MainMenuBehaviour.Instance.showMessageMenu("ATTENTION", "This will reset ALL the saved game data!  \nDo you really want that???", MessageMenu.messageType.confirmMessage);
			}
		}
		else
		{
			isActive = true;
			otherCheatScript.isActive = false;
			
			hitCounter++;
		}
	}
}
