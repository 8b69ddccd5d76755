/*
 * Draws an immediate-mode test panel that changes save data. Lock All resets every level's
 * achievements and locks every map except the first. Unlock All unlocks all levels with three
 * stars, plus all maps, weapons, power-ups and armor, then saves to the current slot. The level
 * and map sections apply typed values to one entry and refresh the menu buttons. The text fields
 * are drawn and read back on each OnGUI call, and the private strings hold the typed text between
 * frames.
 */
using UnityEngine;



public class UnlockTestGUI : MonoBehaviour
{
	/// <summary>
	/// These are raw field texts, parsed only when a Set button is pressed. bool.Parse accepts only
	/// "true" or "false", ignoring case.
	/// </summary>
	private string levelNumber = "0"; private string levelIsUnLocked = "false"; private string levelStarsAchieved = "3";
	private string mapNumber = "0"; private string mapIsUnlocked = "false";
	
	void OnGUI()
	{
		// Buttons are placed from the bottom of the screen upward, so the panel stays in the
		// lower-left corner at any resolution.
		if(GUI.Button(new Rect(10, Screen.height-20, 100, 30), "Lock All"))
		{
			foreach(LevelAchievements achievementData in GameManager.Instance.allLevelAchievements)
			{
				achievementData.resetAchievements();
			}

			foreach(MapUnlocks element in GameManager.Instance.allMapUnlocks)
			{
				element.IsUnlocked = false;
			}
			// Map 0 is unlocked again right after everything is locked, so a starting map stays
			// available; this needs the list to be non-empty.
			GameManager.Instance.allMapUnlocks[0].IsUnlocked = true;
			MainMenuBehaviour.Instance.updateAllMapButtons(true);
			MainMenuBehaviour.Instance.updateAllLevelButtons(false);
		}

		if(GUI.Button(new Rect(10, Screen.height-50, 100, 30), "UnLock All"))
		{
			foreach(LevelAchievements achievementData in GameManager.Instance.allLevelAchievements)
			{
				achievementData.Unlocked = true;
				achievementData.StarsAchieved = 3;
				achievementData.Highscore = 50;
				achievementData.HighestCombo = 32;
			}

			foreach(MapUnlocks element in GameManager.Instance.allMapUnlocks)
			{
				element.IsUnlocked = true;
			}
			MainMenuBehaviour.Instance.updateAllMapButtons(true);
			MainMenuBehaviour.Instance.updateAllLevelButtons(false);

			// unlcok all weapons and upgrades
			foreach(WeaponUnlocks element in GameManager.Instance.allWeaponUnlocks)
			{
				element.currentLevel = 1;
			}
			foreach(PowerupUnlocks element in GameManager.Instance.allPowerupUnlocks)
			{
				element.currentLevel = 1;
			}
			foreach(ArmorUnlocks element in GameManager.Instance.allArmorUnlocks)
			{
				element.isUnlocked = true;
			}


			// Only Unlock All saves. Lock All and the Set buttons change the data in memory only.
			GameManager.Instance.saveSettings((int)GameManager.Instance.currentActivatedSaveSlot);
		}

		// ![LEVEL SETTINGS]
		if(GUI.Button(new Rect(10, Screen.height-150, 260, 30), "Set Level Settings"))
		{
			GameManager.Instance.allLevelAchievements[int.Parse(levelNumber)].Unlocked = bool.Parse(levelIsUnLocked);
			GameManager.Instance.allLevelAchievements[int.Parse(levelNumber)].StarsAchieved= int.Parse(levelStarsAchieved);
			MainMenuBehaviour.Instance.updateAllLevelButtons(false);
		}
		GUI.Label(new Rect(10, Screen.height-180, 150, 30), "Level Number");
  		// Input is capped at 25 characters.
  		levelNumber = GUI.TextField ( new Rect (160, Screen.height-180, 100, 30), levelNumber, 25);

		GUI.Label(new Rect(10, Screen.height-210, 150, 30), "Level isUnLocked");
  		levelIsUnLocked = GUI.TextField ( new Rect (160, Screen.height-210, 100, 30), levelIsUnLocked, 25);

		GUI.Label(new Rect(10, Screen.height-240, 150, 30), "Level Stars Achived");
  		levelStarsAchieved = GUI.TextField ( new Rect (160, Screen.height-240, 100, 30), levelStarsAchieved, 25);


		// ![MAP SETTINGS]
		if(GUI.Button(new Rect(10, Screen.height-350, 260, 30), "Set Map Settings"))
		{
			GameManager.Instance.allMapUnlocks[int.Parse(mapNumber)].IsUnlocked = bool.Parse(mapIsUnlocked);
			MainMenuBehaviour.Instance.updateAllMapButtons(true);
		}
		GUI.Label(new Rect(10, Screen.height-380, 150, 30), "map Number");
  		mapNumber = GUI.TextField ( new Rect (160, Screen.height-380, 100, 30), mapNumber, 25);

		GUI.Label(new Rect(10, Screen.height-410, 150, 30), "map isUnLocked");
  		mapIsUnlocked = GUI.TextField ( new Rect (160, Screen.height-410, 100, 30), mapIsUnlocked, 25);

	}


}
