using UnityEngine;
using Xunit;

// The versus duel on two elevators (scene "versus" of the example), started as Unity plays a scene first.
public class VersusTests : GameTest
{
	// Return twice passes the two intro pages; the camera's intro calls the round and the fight.
	void StartFight()
	{
		StartGame(LevelScenes.Versus);
		Random.seed = 1; // the same blobs each run (passes with other seeds too)
		Run(1);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Run(4);
		Assert.Equal("State_multiplayer_isPlaying", StateOf("_MultiplayerManager"));
	}

	// Both players shoot the blobs over their elevator (fire: LeftShift / LeftControl); player 2 pushes the piston (UpArrow)
	// whenever his combo is 3 or more, which raises player 1's elevator until player 1 touches the roof and is electrocuted,
	// one round after the other (the scene reloads between rounds); at two wins the match ends on the multiplayer end screen.
	[Fact]
	public void PlayerWhoPushesTheOtherIntoTheRoofWinsTheMatch()
	{
		StartFight();
		EngineHost.KeyDown(KeyCode.LeftShift);
		EngineHost.KeyDown(KeyCode.LeftControl);
		// Capped at 200 half-second runs (100 seconds of play), and it ends early once player 2
		// has two wins.
		for (int i = 0; i < 200 && GameManager.Instance.multiplayerWinsPlayerTwo < 2; i++)
		{
			Run(0.5f);
			HarryController two = LevelManager.Instance.harryCtrlScript_2; // none while the scene reloads for the next round
			if (two != null && two.currentCombo >= 3) Press(KeyCode.UpArrow);
		}
		// Zero wins for player 1 shows that every round went to player 2.
		Assert.Equal(0, GameManager.Instance.multiplayerWinsPlayerOne);
		Assert.Equal(2, GameManager.Instance.multiplayerWinsPlayerTwo);
		Assert.IsType<State_Harry_isElectrocuted>(LevelManager.Instance.harryCtrlScript.fsmManager.currentState);
		Run(6); // 1.5 s of game time at the slow motion of the electrocution
		Assert.Equal("State_GUI_showingWinEndScreenMulti", StateOf("_UIManager"));
		Assert.Equal("PLAYER 2 WINS", UIManager.Instance.endPauseScoreText.text);
	}

	// Nobody fires: the blobs only hinder the players (the duel is the multiplayer mode, whose deaths end nothing), and the rounds'
	// pushes raise both elevators into the roof together, round after round, until the match ends on the end screen.
	[Fact]
	public void MatchInWhichNobodyFiresStillEnds()
	{
		StartFight();
		for (int i = 0; i < 240 && StateOf("_UIManager") != "State_GUI_showingWinEndScreenMulti"; i++) Run(0.5f);
		Assert.Equal("State_GUI_showingWinEndScreenMulti", StateOf("_UIManager"));
		Assert.Equal("DOUBLE K.O.", UIManager.Instance.endPauseScoreText.text);
	}

	// The piston needs a combo: pressed without one it raises nothing; pressed with one it raises the other's elevator
	// (not one's own) and spends the combo.
	[Fact]
	public void PistonPushesTheOtherElevatorOnlyWithACombo()
	{
		StartFight();
		MultiplayerManager mpm = MultiplayerManager.Instance;
		HarryController one = LevelManager.Instance.harryCtrlScript;
		Press(KeyCode.W);
		Run(0.5f);
		// Without a combo, W leaves both elevators at the same height.
		Assert.Equal(mpm.leftElevator.transform.position.y, mpm.rightElevator.transform.position.y);
		EngineHost.KeyDown(KeyCode.LeftShift);
		// a combo, pushed between two round pushes (pushed during one, it would cut that one short: the elevator starts a new move)
		for (int i = 0; i < 80 && (one.currentCombo < 1 || mpm.waveTimerText.text.CompareTo("00:02") < 0); i++) Run(0.25f);
		Press(KeyCode.W);
		Run(0.5f);
		// The push spent the whole combo.
		Assert.Equal(0, one.currentCombo);
		// Player 1 pushed, so the right elevator ending above the left shows that the push raised
		// the other player's elevator.
		Assert.True(mpm.rightElevator.transform.position.y > mpm.leftElevator.transform.position.y + 50);
	}
}
