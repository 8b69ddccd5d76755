using UnityEngine;
using Xunit;

// J13: the versus duel on two elevators (scene "versus" of the example), started as Unity plays a scene first.
public class VersusTests : GameTest
{
	// Return twice passes the two intro pages; the camera's intro calls the round and the fight; the round timer pushes both
	// elevators up until the Harrys touch the roof and are electrocuted (a point each); the scene reloads for round 2 with the
	// points kept; at two points each the match ends on the multiplayer end screen.
	[Fact]
	public void MatchIsPlayedToItsEndScreen()
	{
		StartGame(LevelScenes.Versus);
		Run(1);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Assert.Equal("State_multiplayer_firstStart", StateOf("_MultiplayerManager"));
		Run(4);
		Assert.Equal("State_multiplayer_isPlaying", StateOf("_MultiplayerManager"));
		Run(45);
		Assert.Equal(1, GameManager.Instance.multiplayerWinsPlayerOne);
		Assert.Equal(1, GameManager.Instance.multiplayerWinsPlayerTwo);
		Assert.Equal("State_multiplayer_isPlaying", StateOf("_MultiplayerManager")); // round 2, after the reload
		Run(45);
		Assert.Equal("State_GUI_showingWinEndScreenMulti", StateOf("_UIManager"));
		Assert.Equal("DOUBLE K.O.", UIManager.Instance.endPauseScoreText.text);
	}
}
