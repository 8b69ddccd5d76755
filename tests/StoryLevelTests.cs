using System.Linq;
using UnityEngine;
using Xunit;

// A story level played with keys, from Harry walking in to its end (won, lost on time, lost by death, the boss).
public class StoryLevelTests : GameTest
{
	static GameManager GM { get { return GameManager.Instance; } }

	// fire (RightShift) held until the GUI leaves updateGUI (won, lost) or the seconds run out
	void FireUntilEnd(float seconds)
	{
		// RightShift is the fire key's default, customCtrls[2].
		EngineHost.KeyDown(KeyCode.RightShift);
		// walking left and right in turns, as a player chases the blobs
		for (float t = 0; t < seconds && StateOf("_UIManager") == "State_GUI_updateGUI"; t += 0.5f)
		{
			// The walking direction flips every 3 seconds: D for t 0 to 2.5, A for t 3 to 5.5, and
			// so on.
			KeyCode walk = (int)(t / 3) % 2 == 0 ? KeyCode.D : KeyCode.A;
			EngineHost.KeyDown(walk);
			Run(0.5f);
			EngineHost.KeyUp(walk);
		}
		EngineHost.KeyUp(KeyCode.RightShift);
	}

	[Fact]
	public void LevelWonByClearingTheWaves_SavesItsResults()
	{
		StartGame("level_03");   // its win unlocks the rail gun; not signed in, the popup's OK brings the leaderboard
		Random.seed = 1;
		Run(2);
		Assert.True(LevelManager.Instance.harryMoveScript.hasTouchedTargetPos); // Harry walked in
		PlayIntro();
		Assert.Equal("State_GUI_updateGUI", StateOf("_UIManager"));
		FireUntilEnd(60);
		Assert.Equal("State_GUI_showingCheering", StateOf("_UIManager"));
		// At most 10 seconds of cheering before the win screen must show.
		for (int i = 0; i < 20 && StateOf("_UIManager") == "State_GUI_showingCheering"; i++) Run(0.5f);
		Assert.Equal("State_GUI_showingWinEndScreen", StateOf("_UIManager"));
		// Time for the win screen's results and the unlock popup to come up.
		Run(10);
		Assert.Equal("unlockRailGunOkBtn", UIControllerManager.Instance.currentSelScript.name);   // the unlock popup
		int coins = GM.totalCoinsCollected;
		Press(KeyCode.Return);   // its OK: the leaderboard with the level's best time, the coins counted, Next
		Run(2);
		// Index 3 is level_03's own record.
		Assert.Equal(UIManager.Instance.getFormatedTimer(GM.allLevelAchievements[3].BestTime), GameObject.Find("bestTimeText").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(coins + LevelManager.Instance.harryCtrlScript.currentLevelMoney, (int)GM.totalCoinsCollected);
		Assert.Equal("nextButton", UIControllerManager.Instance.currentSelScript.name);
		int highscore = GM.allLevelAchievements[3].Highscore;
		Assert.True(highscore > 0);
		// read back by the next launch
		StartGame("mainUI");
		Run(1);
		Assert.Equal(highscore, (int)GM.allLevelAchievements[3].Highscore);
		// Index 4 is the level after level_03.
		Assert.True((bool)GM.allLevelAchievements[4].Unlocked);   // the next level
	}

	[Fact]
	public void StarsOfTheWinItselfUnlockTheNextLevel()
	{
		StartGame("level_06");   // level 7 asks for 2 stars
		GM.allLevelAchievements[0].StarsAchieved = 3;
		GM.allLevelAchievements[1].StarsAchieved = 1;   // 1 star counted before this win
		Random.seed = 1;
		Run(2);
		PlayIntro();
		FireUntilEnd(60);
		Run(10);
		// Index 6 is the level just won, index 7 the next one.
		Assert.True(GM.allLevelAchievements[6].StarsAchieved >= 1);
		Assert.True((bool)GM.allLevelAchievements[7].Unlocked);
	}

	[Fact]
	public void PauseResumeAndHome()
	{
		StartGame("level_01");
		Run(2);
		PlayIntro();
		Press(KeyCode.Escape);
		Run(0.2f);
		Assert.Equal("State_GUI_showingPausedScreen", StateOf("_UIManager"));
		Assert.Equal(0f, Time.timeScale);
		Press(KeyCode.Escape);   // resumes (once: the HUD state it returns to reads the next key-up only)
		Run(0.2f);
		Assert.Equal("State_GUI_updateGUI", StateOf("_UIManager"));
		Assert.Equal(1f, Time.timeScale);
		Press(KeyCode.Escape);
		Run(0.2f);
		Press(KeyCode.Return);   // Home, the first of Home, Retry, Back
		Run(2);
		Assert.Equal("mainUI", Application.loadedLevelName);
		Assert.Equal("State_mainGUI_showMissionMapMenu", StateOf("mainMenu"));
		Press(KeyCode.Return);   // the menu keys work again: map 1, its first level, play
		Run(1);
		Press(KeyCode.Return);
		Run(1);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Run(3);
		Press(KeyCode.Space);    // any key once loaded
		Run(1);
		Assert.Equal("level_01", Application.loadedLevelName);
	}

	// the GUI state after up to `seconds`, stepping while it stays `state`
	void RunWhile(string state, float seconds)
	{
		for (float t = 0; t < seconds && StateOf("_UIManager") == state; t += 0.25f) Run(0.25f);
	}

	[Fact]
	public void LevelLostOnTime_SmokeThenDeathScreenThenReload()
	{
		StartGame("level_01");
		Random.seed = 1;
		// allLevelSettings[1] belongs to level_01. It is set before the first Run, so the level
		// starts with a 20-second clock.
		GM.allLevelSettings[1].levelTime = 20; // the level's clock (its LevelSettings), short
		Run(2);
		PlayIntro();
		LevelManager level = LevelManager.Instance;
		RunWhile("State_GUI_updateGUI", 20);   // Harry stands still (easy: 8 health tanks)
		Assert.Equal("State_GUI_showingSmoke", StateOf("_UIManager"));
		Assert.True(level.currentLevelTimeLeft <= 0);
		RunWhile("State_GUI_showingSmoke", 10);
		Assert.Equal("State_GUI_showingHarryDeadScreen", StateOf("_UIManager"));
		// The dead screen reloads the level within these 3 seconds.
		Run(3);
		Assert.Equal("level_01", Application.loadedLevelName);
		Assert.NotSame(level, LevelManager.Instance);   // reloaded
	}

	[Fact]
	public void TimeUp_ClockStandsStillWhilePaused()
	{
		StartGame("level_01");
		Random.seed = 1;
		GM.allLevelSettings[1].levelTime = 12;
		Run(2);
		PlayIntro();
		Press(KeyCode.Escape);
		// 30 seconds paused is more than the 12-second clock, yet the level is not lost while time
		// stands at zero.
		Run(30);
		Assert.Equal("State_GUI_showingPausedScreen", StateOf("_UIManager"));
		// Only the seconds played before the pause are gone.
		Assert.True(LevelManager.Instance.currentLevelTimeLeft > 10);
		Press(KeyCode.Escape);
		RunWhile("State_GUI_updateGUI", 15);
		Assert.Equal("State_GUI_showingSmoke", StateOf("_UIManager"));
	}

	[Fact]
	public void LevelLostByDeath_EndsTheWinStreak_DeadScreenThenReload()
	{
		StartGame("level_01");
		Random.seed = 1;
		GM.currentLevelDifficulty = GameManager.levelDifficulties.hard;   // one health tank
		Run(2);
		PlayIntro();
		// Hard gives one health tank, so a single hit ends the level.
		Assert.Equal(1f, LevelManager.Instance.harryCtrlScript.harryHealthLevel);
		LevelManager level = LevelManager.Instance;
		// Set after the level has started, so its start does not overwrite the streak.
		SteamStats.Instance.totalNumWins = 3;   // three levels won in a row before
		RunWhile("State_GUI_updateGUI", 30);   // Harry stands still under the blobs
		Assert.Equal("State_GUI_showingHarryDeadScreen", StateOf("_UIManager"));
		Assert.Equal(0, SteamStats.Instance.totalNumWins);   // the streak ends
		Assert.True(level.currentLevelTimeLeft > 0);
		Run(2);
		Assert.Same(level, LevelManager.Instance);
		Run(1);   // 2.5 s after the dead screen
		Assert.Equal("level_01", Application.loadedLevelName);
		Assert.NotSame(level, LevelManager.Instance);
	}

	[Fact]
	public void Boss_ItsDeathClearsTheFieldAndWinsWithoutCheering()
	{
		StartGame("level_06");
		Random.seed = 1;
		Run(2);
		PlayIntro();
		EngineHost.KeyDown(KeyCode.RightShift);
		Enemy_BouncingBlob_Boss_01 boss = null;
		// At most 1,800 frames, 30 seconds at 60 per second; the boss is looked up each frame
		// until it appears.
		for (int i = 0; i < 60 * 30 && (boss == null || !boss.isDead); i++)
		{
			EngineHost.Step();
			if (boss == null) boss = EngineHost.AllObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Enemy_BouncingBlob_Boss_01>()).FirstOrDefault(b => b != null);
		}
		EngineHost.KeyUp(KeyCode.RightShift);
		Assert.True(boss.isDead);
		Run(0.1f);
		Assert.Empty(LevelManager.Instance.getAllVincibleEnemies(false, null));   // its blobs went with it
		Run(4.5f);
		Assert.Equal("State_GUI_updateGUI", StateOf("_UIManager"));   // the win screen comes 5 s after, not through the cheering
		Run(1);
		Assert.Equal("State_GUI_showingWinEndScreen", StateOf("_UIManager"));
	}

	[Fact]
	public void WinSavesStarsBestTimeAndCoins_ShownInTheMissionMap()
	{
		OpenFloor1();
		_GameCenterManager.Instance.signInGooglePlay();   // the win screen then shows the leaderboard (and counts the coins)
		int coins = GM.totalCoinsCollected;
		Press(KeyCode.Return);   // level 1
		Run(1);
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);   // play
		Run(3);
		Press(KeyCode.Space);    // the loading screen, loaded
		Run(1);
		Assert.Equal("level_01", Application.loadedLevelName);
		Random.seed = 1;
		Run(1);
		PlayIntro();
		FireUntilEnd(60);
		RunWhile("State_GUI_showingCheering", 10);
		Assert.Equal("State_GUI_showingWinEndScreen", StateOf("_UIManager"));
		float timeLeft = LevelManager.Instance.currentLevelTimeLeft;
		int money = LevelManager.Instance.harryCtrlScript.currentLevelMoney;
		Run(10);
		LevelAchievements level1 = GM.allLevelAchievements[1];
		int stars = level1.StarsAchieved;
		// The best time is the time left when the win screen came up, saved unchanged.
		Assert.Equal(timeLeft, level1.BestTime);
		Assert.True(stars >= 1);
		Assert.Equal(coins + money, (int)GM.totalCoinsCollected);
		Assert.Equal(1, SteamStats.Instance.totalNumWins);
		Assert.Contains("WIN_FIRST_LEVEL", SteamStats.Instance.allUnlockedAchievements);
		// the next launch
		OpenFloor1();
		Assert.Equal(timeLeft, GM.allLevelAchievements[1].BestTime);
		Assert.Equal((coins + money).ToString(), GameObject.Find("totalCoinsCollectedText").GetComponent<tk2dTextMesh>().text);
		// 90 stars in all: 30 levels with 3 each.
		Assert.Equal(stars + "/90", GameObject.Find("totalStarsAchievedYellowText").GetComponent<tk2dTextMesh>().text);
		LevelButtonBehavoiur button1 = EngineHost.AllObjects.Select(o => o.GetComponent<LevelButtonBehavoiur>()).First(b => b != null && b.gameObject.activeInHierarchy && b.currentLevelNumber == 1);
		// Level modes run in order of star count, so star0Unlocked plus the stars gives the
		// button's mode.
		Assert.Equal(LevelButtonBehavoiur.levelModes.star0Unlocked + stars, button1.currentLevelMode);
		Assert.True(button1.star1Full.gameObject.activeSelf);
	}

	[Fact]
	public void RetryAsksFirst_NoKeepsThePause_YesReloads()
	{
		StartGame("level_01");
		Random.seed = 1;
		Run(2);
		PlayIntro();
		LevelManager level = LevelManager.Instance;
		Press(KeyCode.Escape);
		Run(0.2f);
		Press(KeyCode.RightArrow);   // Home -> Retry
		Press(KeyCode.Return);
		Run(0.5f);
		Press(KeyCode.Return);       // the box opens on No
		Run(0.5f);
		Assert.Equal("State_GUI_showingPausedScreen", StateOf("_UIManager"));
		Assert.Same(level, LevelManager.Instance);
		Press(KeyCode.Return);       // Retry again
		Run(0.5f);
		Press(KeyCode.LeftArrow);    // Yes
		Press(KeyCode.Return);
		Run(1);
		Assert.NotSame(level, LevelManager.Instance);
		Assert.Equal("level_01", Application.loadedLevelName);
		// Reloading puts the time scale back from the pause's zero to one.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void WinningLevel30LeadsToTheCreditsAndBackToTheMissionMap()
	{
		StartGame("level_30");
		Random.seed = 1;
		Run(2);
		PlayIntro();
		FireUntilEnd(40);
		RunWhile("State_GUI_updateGUI", 6);
		Assert.Equal("State_GUI_showingWinEndScreen", StateOf("_UIManager"));
		Press(KeyCode.Return);   // Next
		Run(1);
		Assert.Equal("credits", Application.loadedLevelName);
		Press(KeyCode.Escape);
		Run(1);
		Press(KeyCode.Return);   // close the congratulation
		Run(2);
		Assert.Equal("mainUI", Application.loadedLevelName);
		Assert.Equal("State_mainGUI_showMissionMapMenu", StateOf("mainMenu"));
		// The way back through the credits leaves the save file in the data folder.
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataPath, "SavesDir", "saveData.sav")));
	}
}
