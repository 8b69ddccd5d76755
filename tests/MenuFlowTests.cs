using System.Linq;
using UnityEngine;
using Xunit;

// A story level started, an endless run set up, the leaderboards; played with keys from the main menu.
public class MenuFlowTests : GameTest
{
	// A launch after the tutorial has been played and the difficulty chosen: the portal opens on Return.
	void StartAfterTutorial()
	{
		StartGame();
		Run(2);
		GameManager.Instance.hasPlayedTutorial = true;
		GameManager.Instance.hasBeenPlayedBefore = true;
	}

	// portal -> game type (story in the middle, Right rotates endless in) -> main menu or endless menu
	void EnterStory() { Press(KeyCode.Return); Run(2); Press(KeyCode.Return); Run(2); }
	/// <summary>
	/// The Right before the second Return rotates endless into the middle; the third Return opens
	/// the endless menu.
	/// </summary>
	void EnterEndless() { Press(KeyCode.Return); Run(2); Press(KeyCode.RightArrow); Press(KeyCode.Return); Run(1); Press(KeyCode.Return); Run(2); }

	// main menu: Right to the play button (profile, weapons, power-ups, armour, play) -> mission map
	void OpenMissionMap()
	{
		EnterStory();
		for (int i = 0; i < 4; i++) Press(KeyCode.RightArrow);
		Press(KeyCode.Return);
		Run(2);
	}

	// mission map: the selector starts on map 1; Right `maps` times, Return; then Right `levels` times, Return on that level
	void PickLevel(int maps, int levels)
	{
		for (int i = 0; i < maps; i++) Press(KeyCode.RightArrow);
		Press(KeyCode.Return);
		Run(1);
		for (int i = 0; i < levels; i++) Press(KeyCode.RightArrow);
		Press(KeyCode.Return);
		Run(1);
	}

	static string Text(string name)
	{
		// Only active objects with a text component count, so a hidden object of the same name is
		// skipped. Returns null when none shows.
		GameObject go = EngineHost.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && (o.GetComponent<tk2dTextMesh>() != null || o.GetComponent<TextMesh>() != null));
		return go == null ? null : go.GetComponent<tk2dTextMesh>() != null ? go.GetComponent<tk2dTextMesh>().text : go.GetComponent<TextMesh>().text;
	}

	static void Submit(string player, string board, long score)
	{
		// The name is swapped only for this one submission and then restored, so later lookups and
		// the player's own rank use the signed-in name again.
		string me = Prime31.PlayGameServices.playerName;
		Prime31.PlayGameServices.playerName = player;
		Prime31.PlayGameServices.submitScore(board, score);
		Prime31.PlayGameServices.playerName = me;
	}

	[Fact]
	public void PickedLevelOfSecondMapStartsThroughLoadingScreen()
	{
		StartAfterTutorial();
		// The list index is the map or level number. Map 2 and level 8 are unlocked before the
		// mission map opens, so it shows them as playable.
		GameManager.Instance.allMapUnlocks[2].IsUnlocked = true;
		GameManager.Instance.allLevelAchievements[8].Unlocked = true;
		OpenMissionMap();
		Assert.Equal("State_mainGUI_showMissionMapMenu", StateOf("mainMenu"));
		PickLevel(1, 1);   // FLOOR 02, second level button
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);   // play
		Run(3);
		// After three seconds the loading screen is still up; the level only loads after a key.
		Assert.Equal("loadingUI", Application.loadedLevelName);
		Press(KeyCode.Space);    // any key once loaded
		Run(1);
		Assert.Equal("level_08", Application.loadedLevelName);
		Assert.Equal(8, GameManager.Instance.currentLevelNumber);
	}

	[Fact]
	public void LockedLevelDoesNotStart()
	{
		StartAfterTutorial();
		OpenMissionMap();
		PickLevel(0, 1);   // FLOOR 01, level 2: locked on a new game
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		Run(2);
		Assert.Equal("mainUI", Application.loadedLevelName);
		// -1 means no level is chosen: the locked button leaves it unset.
		Assert.Equal(-1, GameManager.Instance.currentLevelNumber);
		Assert.Equal("Select a level first.", Text("infoText"));
	}

	[Fact]
	public void LockedMapCannotBeChosen()
	{
		StartAfterTutorial();
		OpenMissionMap();
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);   // FLOOR 03: locked
		Press(KeyCode.Return);
		Run(1);
		// Two Rights from map 1 reach map 3, which is locked on a new game.
		Assert.NotEqual(3, GameManager.Instance.currentMapNumber);
		Assert.False(GameManager.Instance.allMapUnlocks[3].IsSelected);
	}

	[Fact]
	public void EndlessMapShowsItsBestsAndStartsInEndlessMode()
	{
		StartAfterTutorial();
		EndlessAchievements best = GameManager.Instance.allEndlessAchievements[1];
		best.HighestScore = 4200;
		best.HighestWave = 7;
		// 125 seconds show as "02:05", two minutes and five seconds.
		best.BestTime = 125;
		EnterEndless();
		Assert.Equal("State_mainGUI_showEndlessMenu", StateOf("mainMenu"));
		Press(KeyCode.RightArrow);
		Press(KeyCode.Return);   // map 2
		Run(1);
		Assert.Equal(new[] { "4200", "7", "02:05" }, new[] { Text("endlessMenuHighescoreText"), Text("endlessMenuHighestWaveText"), Text("endlessMenuBestTimeText") });
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);   // play
		Run(3);
		Press(KeyCode.Space);
		Run(1);
		Assert.Equal("map_02", Application.loadedLevelName);
		Assert.Equal(GameManager.gameMode.endless, GameManager.Instance.currentGameMode);
	}

	[Fact]
	public void HardSwitchesDifficultyAndLeaderboard()
	{
		StartAfterTutorial();
		EnterEndless();
		for (int i = 0; i < 6; i++) Press(KeyCode.RightArrow);   // maps 1-5, Normal, Hard
		Press(KeyCode.Return);
		Run(1);
		Assert.Equal(GameManager.levelDifficulties.hard, GameManager.Instance.currentLevelDifficulty);
		// Map 1 stays selected, so the board name carries map 1, hard and one player.
		Assert.Equal("map_01_hard_single", GameManager.Instance.getEndlessLeaderboardMapName());
	}

	[Fact]
	public void SubmittedLevelScoresAreListedRankedWhenALevelIsPicked()
	{
		StartAfterTutorial();
		_GameCenterManager.Instance.signInGooglePlay();
		Submit("Alice", "LEADERBOARD_ID_LEVEL_01", 9000);
		Submit("Bob", "LEADERBOARD_ID_LEVEL_01", 3000);
		// The signed-in player's 5000 sits between 9000 and 3000, so the world rank is 2.
		Submit(Prime31.PlayGameServices.playerName, "LEADERBOARD_ID_LEVEL_01", 5000);
		OpenMissionMap();
		PickLevel(0, 0);   // level 1: the performance popup loads the level's board
		Run(1);
		LeaderBoard_rankItem[] ranks = EngineHost.AllObjects.Where(o => o.activeInHierarchy && o.name.StartsWith("rankItem")
			&& o.transform.parent.name == "top3RanksGlobal").Select(o => o.GetComponent<LeaderBoard_rankItem>()).ToArray();
		// Sorting the joined strings puts them in rank order, since "1.", "2." and "3." lead each
		// string. This way the test does not depend on the order of the objects.
		Assert.Equal(new[] { "1. Alice 9000", "2. Player 5000", "3. Bob 3000" },
			ranks.Select(r => r.rankText.text + " " + r.userNameText.text + " " + r.scoreText.text).OrderBy(s => s).ToArray());
		Assert.Equal("2", Text("worldRankText"));
	}

	[Fact]
	public void SecondLevelsPopupReplacesTheFirst_KeysToggleAndCloseIt()
	{
		StartAfterTutorial();
		_GameCenterManager.Instance.signInGooglePlay();
		GameManager.Instance.allLevelAchievements[2].Unlocked = true;
		Submit("Alice", "LEADERBOARD_ID_LEVEL_01", 9000);
		Submit("Bob", "LEADERBOARD_ID_LEVEL_02", 3000);
		OpenMissionMap();
		PickLevel(0, 0);            // level 1's popup
		Press(KeyCode.RightArrow);
		Press(KeyCode.Return);      // then level 2's
		Run(1);
		// Level 1's popup is gone: only Bob's level 2 score shows, once in the friends list and
		// once in the world list.
		Assert.Equal(new[] { "Bob", "Bob" }, EngineHost.AllObjects.Select(o => o.GetComponent<LeaderBoard_rankItem>())
			.Where(r => r != null && r.gameObject.activeInHierarchy).Select(r => r.userNameText.text).ToArray());   // its friends and world lists
		LeaderBoardScores board = GameObject.FindGameObjectWithTag("leaderBoardMenu").GetComponent<LeaderBoardScores>();
		Press(KeyCode.UpArrow);     // the popup's leaderboard button
		Press(KeyCode.Return);      // the board, on the world list
		Run(0.5f);
		Press(KeyCode.RightArrow);
		Press(KeyCode.Return);      // friends
		Assert.True(board.friendsObj.activeSelf && !board.worldObj.activeSelf);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.Return);      // the board closes
		Run(0.5f);
		Press(KeyCode.LeftArrow);   // back on the popup
		for (int i = 0; i < 3; i++) Press(KeyCode.RightArrow);
		Press(KeyCode.Return);      // its close button
		Run(0.5f);
		Assert.Null(GameObject.FindGameObjectWithTag("performanceMenu"));
		Assert.Null(GameObject.FindGameObjectWithTag("leaderBoardMenu"));
	}

	[Fact]
	public void EndlessMenuLooksUpThePlayersRank()
	{
		StartAfterTutorial();
		_GameCenterManager.Instance.signInGooglePlay();
		GameManager.Instance.currentPlayers = GameManager.players.singlePlayer;
		GameManager.Instance.currentMapNumber = 1;
		// The board id comes from the current players and map. They are set before the
		// submissions, so the scores go to the board the endless menu reads.
		string board = GameManager.Instance.getEndlessLeaderboardAndroidID();
		Submit("Alice", board, 900);
		Submit(Prime31.PlayGameServices.playerName, board, 700);
		EnterEndless();
		Run(1);
		// 700 is below Alice's 900, so the player ranks 2.
		Assert.Equal("2", Text("endlessMenuWorldRankText"));
	}

	[Fact]
	public void NotSignedInNoPerformancePopup()
	{
		StartAfterTutorial();
		OpenMissionMap();
		PickLevel(0, 0);
		Run(1);
		// When not signed in, picking a level opens no performance popup.
		Assert.Null(GameObject.FindGameObjectWithTag("performanceMenu"));
	}
}
