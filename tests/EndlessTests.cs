using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The endless runs (J10-J12): a map played from its ready menu to its end screen, an upgrade bought in the pause screen,
// two players in co-op.
public class EndlessTests : GameTest
{
	static UIManager_endless Ui { get { return GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>(); } }
	static HarryController Harry { get { return LevelManager.Instance.harryCtrlScript; } }

	// One player, map_01: fire to be ready, countdown, then the waves until the run ends (out of time or dead).
	void StartRun(string map = "map_01")
	{
		StartGame(map);
		Run(1);
		Press(KeyCode.RightShift); // the player's fire key (customCtrls[2].key)
		Run(4);
	}

	[Fact]
	public void RunEndsOnTheEndScreenAndSavesBestWaveAndTimeAndSubmitsTheScore()
	{
		StartGame("map_01");
		_GameCenterManager.Instance.signInGooglePlay();
		Run(1);
		Press(KeyCode.RightShift);
		Run(45);
		Assert.StartsWith("State_GUI_endless_showingWinEndScreen", StateOf("_UIManager_endless"));
		EndlessAchievements saved = GameManager.Instance.allEndlessAchievements[0];
		Assert.True(saved.HighestWave >= 1 && saved.BestTime > 0);
		int wave = saved.HighestWave;
		float time = saved.BestTime;
		saved.HighestWave = 0;
		saved.BestTime = 0;
		GameManager.Instance.loadSettings(1);
		Assert.Equal(wave, GameManager.Instance.allEndlessAchievements[0].HighestWave);
		Assert.Equal(time, GameManager.Instance.allEndlessAchievements[0].BestTime, 3);
		List<Prime31.GPGScore> scores = null;
		System.Action<List<Prime31.GPGScore>> got = s => scores = s;
		Prime31.GPGManager.loadScoresSucceededEvent += got;
		Prime31.PlayGameServices.loadScoresForLeaderboard(GameManager.Instance.getEndlessLeaderboardAndroidID(), Prime31.GPGLeaderboardTimeScope.AllTime, false, false);
		Run(0.1f);
		Prime31.GPGManager.loadScoresSucceededEvent -= got;
		Assert.Contains(scores, s => s.displayName == Prime31.PlayGameServices.playerName);
	}

	[Fact]
	public void ReadyMenuWaitsForTheFireKey()
	{
		StartGame("map_01");
		Run(3);
		Assert.Equal("State_GUI_endless_showingReadyMenu", StateOf("_UIManager_endless"));
		Press(KeyCode.RightShift);
		Run(4);
		Assert.Equal("State_GUI_endless_updateGUI", StateOf("_UIManager_endless"));
	}

	[Fact]
	public void UpgradeBoughtInThePauseScreenIsPaidFromTheRunsMoneyAndApplied()
	{
		StartRun();
		Press(KeyCode.Escape);
		Run(0.5f);
		Assert.Equal("State_GUI_endless_showingPausedScreen", StateOf("_UIManager_endless"));
		for (int i = 0; i < 11; i++) Press(KeyCode.RightArrow); // past the 6 weapons and 5 power-ups: the "faster" perk, 150
		Press(KeyCode.Return);
		Assert.Equal(0, Harry.currentLevelMoney);
		Assert.True(Harry.activatedEndlessSpeed);
		Assert.Equal((float)GameManager.Instance.harrySuperWalkSpeed, (float)SettingsManager.Instance.harryWalkingSpeed);
		Assert.True(EndlessManager.Instance.isUnlocked(1, HarryController.weaponTypes.none, HarryController.powerupTypes.none, HarryController.perkTypes.faster));
	}

	[Fact]
	public void UpgradeCostingMoreThanTheRunsMoneyIsNotBought()
	{
		StartRun("map_02");
		Press(KeyCode.Escape);
		Run(0.5f);
		for (int i = 0; i < 3; i++) Press(KeyCode.RightArrow); // the rocket launcher, 300
		Press(KeyCode.Return);
		Assert.Equal(150, Harry.currentLevelMoney);
		Assert.False(EndlessManager.Instance.isUnlocked(1, HarryController.weaponTypes.rocketLauncher, HarryController.powerupTypes.none, HarryController.perkTypes.none));
	}

	[Fact]
	public void TwoPlayersFromTheMultiChoiceBothGetReadyAndPlay()
	{
		StartGame();
		Run(2);
		Press(KeyCode.Return);   // the portal
		Run(2);
		Press(KeyCode.LeftArrow); Run(0.5f);
		Press(KeyCode.Return);   // rotate: two players to the middle
		Run(1);
		Press(KeyCode.Return);   // Multi
		Run(2);
		Assert.Equal(GameManager.players.twoPlayer, GameManager.Instance.currentPlayers);
		Press(KeyCode.DownArrow); Run(0.3f);
		Press(KeyCode.Return);   // play map 1
		Run(6);
		Press(KeyCode.Return);   // the loading screen's tip
		Run(3);
		Assert.Equal("map_01", Application.loadedLevelName);
		Assert.Equal(2, LevelManager.Instance.allHarryCtrlScripts.Count);
		Press(KeyCode.LeftShift);   // player 1's fire key
		Run(0.5f);
		Assert.Equal("State_GUI_endless_showingReadyMenu", StateOf("_UIManager_endless"));
		Press(KeyCode.LeftControl); // player 2's
		Run(4);
		Assert.Equal("State_GUI_endless_updateGUI", StateOf("_UIManager_endless"));
		Assert.Equal(new[] { 1, 2 }, LevelManager.Instance.allHarryCtrlScripts.Select(h => h.playerNumber).ToArray());
	}
}
