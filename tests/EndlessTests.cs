using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

// The endless runs: a map played from its ready menu to its end screen, an upgrade bought in the pause screen,
// two players in co-op (ready, revive, per-player end screen and upgrade menus).
public class EndlessTests : GameTest
{
	/// <summary>
	/// Looked up on each use, so it finds the UI manager again after Retry reloads the map.
	/// </summary>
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
		// Signed in before the run, so the end screen's score reaches the leaderboard that is read
		// below.
		_GameCenterManager.Instance.signInGooglePlay();
		Run(1);
		Press(KeyCode.RightShift);
		Run(45);
		Assert.StartsWith("State_GUI_endless_showingWinEndScreen", StateOf("_UIManager_endless"));
		EndlessAchievements saved = GameManager.Instance.allEndlessAchievements[0];
		Assert.True(saved.HighestWave >= 1 && saved.BestTime > 0);
		int wave = saved.HighestWave;
		float time = saved.BestTime;
		// Zeroed so the values checked after loadSettings(1) can only come from what the run
		// saved.
		saved.HighestWave = 0;
		saved.BestTime = 0;
		GameManager.Instance.loadSettings(1);
		Assert.Equal(wave, GameManager.Instance.allEndlessAchievements[0].HighestWave);
		// Compared to 3 decimals because the time is a float read back by loadSettings.
		Assert.Equal(time, GameManager.Instance.allEndlessAchievements[0].BestTime, 3);
		List<Prime31.GPGScore> scores = null;
		// Held in a variable so the same delegate can be removed again after the load.
		System.Action<List<Prime31.GPGScore>> got = s => scores = s;
		Prime31.GPGManager.loadScoresSucceededEvent += got;
		Prime31.PlayGameServices.loadScoresForLeaderboard(GameManager.Instance.getEndlessLeaderboardAndroidID(), Prime31.GPGLeaderboardTimeScope.AllTime, false, false);
		// Gives the leaderboard load time to raise its event.
		Run(0.1f);
		// Removed so later loads cannot write into this test's list.
		Prime31.GPGManager.loadScoresSucceededEvent -= got;
		Assert.Contains(scores, s => s.displayName == Prime31.PlayGameServices.playerName);
		// by keys: Retry, confirmed, reloads the map; the next end screen shows the rank of the score submitted, Home leads to the menu
		Press(KeyCode.RightArrow);
		Press(KeyCode.Return);
		Run(0.5f);
		Press(KeyCode.LeftArrow);   // the box opens on No
		Press(KeyCode.Return);
		Run(1);
		Press(KeyCode.RightShift);
		Run(4);
		Harry.updateHarryHealth(-3f); // the hit an enemy deals
		Run(8);
		Assert.Equal("1", Ui.winMenuScript.rankTextMesh.text);
		Press(KeyCode.Return);      // Home
		Run(2);
		Assert.Equal("State_mainGUI_showEndlessMenu", StateOf("mainMenu"));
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
		// Buying the 150 perk leaves 0, so the run's money was exactly 150.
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
		// The 300 launcher is refused, so the run's 150 is left as it was.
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
		// player 1 is knocked down (the hit an enemy deals); player 2 walks to him with his pad (InputManager.Devices[1]) and kicks him up
		HarryController p1 = LevelManager.Instance.harryCtrlScript, p2 = LevelManager.Instance.harryCtrlScript_2;
		// pad1 is attached first so that pad2 becomes InputManager.Devices[1], player 2's pad.
		InputDevice pad1 = new InputDevice("pad1"), pad2 = new InputDevice("pad2");
		InputManager.AttachDevice(pad1);
		InputManager.AttachDevice(pad2);
		p1.updateHarryHealth(-3f);
		Run(0.5f);
		Assert.IsType<State_Harry_isWaitingToBeRevived>(p1.fsmManager.currentState);
		// Capped at 60 tries, so the test fails instead of hanging if the revive never happens.
		for (int i = 0; i < 60 && p1.fsmManager.currentState is State_Harry_isWaitingToBeRevived; i++) // (enemies may push him away)
		{
			// Once within 150 units, player 2 kicks instead of walking; the loop goes on until the
			// state changes.
			if (Mathf.Abs(p2.transform.position.x - p1.transform.position.x) < 150) { PadPress(pad2, InputControlType.Action1); continue; }
			InputControlType towards = p1.transform.position.x < p2.transform.position.x ? InputControlType.DPadLeft : InputControlType.DPadRight;
			// The direction is held for 0.1 s and then released.
			pad2.SetControl(towards, true);
			Run(0.1f);
			pad2.SetControl(towards, false);
			// One more frame, so the release is read before the next press.
			EngineHost.Step();
		}
		Run(0.5f);
		Assert.False(p1.harryIsGameOver);
		Assert.Equal(1f, p1.harryHealthLevel);
		Assert.Equal(1, p2.numberOfRevives);
		Assert.Equal("State_GUI_endless_updateGUI", StateOf("_UIManager_endless"));
	}

	/// <summary>
	/// One frame with the control down and one with it up, so the game sees a single press and
	/// release.
	/// </summary>
	static void PadPress(InputDevice pad, InputControlType control)
	{
		pad.SetControl(control, true);
		EngineHost.Step();
		pad.SetControl(control, false);
		EngineHost.Step();
	}

	// Two players on a map played first (the endless menu would have set currentPlayers), both ready with their fire keys.
	void StartCoop()
	{
		StartGame("map_02");
		GameManager.Instance.currentPlayers = GameManager.players.twoPlayer;
		Run(1);
		Press(KeyCode.LeftShift);
		Press(KeyCode.LeftControl);
		Run(4);
	}

	[Fact]
	public void PlayerNotRevivedBeforeHisCountdownEndsTheRunOnHisEndScreen()
	{
		StartCoop();
		LevelManager.Instance.harryCtrlScript_2.updateHarryHealth(-3f);
		// Player 2's revive countdown has to run out within these 10 s for his end screen to show.
		Run(10);
		Assert.Equal("State_GUI_endless_showingWinEndScreen_player2Died", StateOf("_UIManager_endless"));
		Assert.Equal("PLAYER 2 DIED", Ui.winMenuScript.youDiedText.text);
		Assert.IsType<State_Harry_isIdleWithGunDown>(LevelManager.Instance.harryCtrlScript.fsmManager.currentState);
	}

	[Fact]
	public void EachPlayerBuysInHisOwnHalfOfThePauseScreenWithHisOwnMoney()
	{
		StartCoop();
		HarryController p1 = LevelManager.Instance.harryCtrlScript, p2 = LevelManager.Instance.harryCtrlScript_2;
		Press(KeyCode.Escape);
		Run(0.5f);
		for (int i = 0; i < 11; i++) Press(KeyCode.RightArrow); // player 2's keys: the "faster" perk, 150
		Press(KeyCode.Return);
		Assert.Equal(0, p2.currentLevelMoney);
		Assert.Equal(150, p1.currentLevelMoney);
		Assert.True(EndlessManager.Instance.isUnlocked(2, HarryController.weaponTypes.none, HarryController.powerupTypes.none, HarryController.perkTypes.faster));
		Assert.False(EndlessManager.Instance.isUnlocked(1, HarryController.weaponTypes.none, HarryController.powerupTypes.none, HarryController.perkTypes.faster));
		Assert.True(p2.activatedEndlessSpeed && !p1.activatedEndlessSpeed);
		Press(KeyCode.S); Press(KeyCode.LeftShift);           // player 1: down to his done button
		List<string> log = new List<string>();
		// Collects the log, so that a second press on the done button while the other player is
		// still buying is checked to raise no error.
		EngineHost.LogHandler = s => log.Add(s);
		Press(KeyCode.LeftShift);                             // pressed again while player 2 still buys
		Assert.DoesNotContain(log, l => l.StartsWith("Error"));
		Press(KeyCode.DownArrow); Press(KeyCode.Return);      // player 2: his
		Run(0.5f);
		Assert.Equal("State_GUI_endless_updateGUI", StateOf("_UIManager_endless"));
	}
}
