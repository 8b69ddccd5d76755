using System.Linq;
using UnityEngine;
using Xunit;

// J7 / J8 / J15: a story level played with keys, from Harry walking in to its end.
public class StoryLevelTests : GameTest
{
	static GameManager GM { get { return GameManager.Instance; } }

	// the start dialogue, mission box and countdown, skipped with Return until the level plays
	void PlayIntro()
	{
		for (int i = 0; i < 40 && StateOf("_UIManager") != "State_GUI_updateGUI"; i++) { Press(KeyCode.Return); Run(0.5f); }
	}

	// fire (RightShift) held until the GUI leaves updateGUI (won, lost) or the seconds run out
	void FireUntilEnd(float seconds)
	{
		EngineHost.KeyDown(KeyCode.RightShift);
		// walking left and right in turns, as a player chases the blobs
		for (float t = 0; t < seconds && StateOf("_UIManager") == "State_GUI_updateGUI"; t += 0.5f)
		{
			KeyCode walk = (int)(t / 3) % 2 == 0 ? KeyCode.D : KeyCode.A;
			EngineHost.KeyDown(walk);
			Run(0.5f);
			EngineHost.KeyUp(walk);
		}
		EngineHost.KeyUp(KeyCode.RightShift);
	}

	[Fact]
	public void J7_LevelWonByClearingTheWaves_SavesItsResults()
	{
		StartGame("level_01");
		Run(2);
		Assert.True(LevelManager.Instance.harryMoveScript.hasTouchedTargetPos); // Harry walked in
		PlayIntro();
		Assert.Equal("State_GUI_updateGUI", StateOf("_UIManager"));
		FireUntilEnd(60);
		Assert.Equal("State_GUI_showingCheering", StateOf("_UIManager"));
		for (int i = 0; i < 20 && StateOf("_UIManager") == "State_GUI_showingCheering"; i++) Run(0.5f);
		Assert.Equal("State_GUI_showingWinEndScreen", StateOf("_UIManager"));
		int highscore = GM.allLevelAchievements[1].Highscore;
		Assert.True(highscore > 0);
		// read back by the next launch
		StartGame("mainUI");
		Run(1);
		Assert.Equal(highscore, (int)GM.allLevelAchievements[1].Highscore);
	}

	[Fact]
	public void J8_PauseResumeAndHome()
	{
		StartGame("level_01");
		Run(2);
		PlayIntro();
		Press(KeyCode.Escape);
		Run(0.2f);
		Assert.Equal("State_GUI_showingPausedScreen", StateOf("_UIManager"));
		Assert.Equal(0f, Time.timeScale);
		// resume with the pad's B (Escape again would be read by updateGUI in the same frame and pause once more)
		InControl.InputDevice pad = new InControl.InputDevice("pad");
		InControl.InputManager.AttachDevice(pad);
		pad.SetControl(InControl.InputControlType.Action2, true);
		EngineHost.Step();
		pad.SetControl(InControl.InputControlType.Action2, false);
		Run(0.2f);
		Assert.Equal("State_GUI_updateGUI", StateOf("_UIManager"));
		Assert.Equal(1f, Time.timeScale);
		Press(KeyCode.Escape);
		Run(0.2f);
		GameObject.Find("homeButton").GetComponent<tk2dUIItem>().Release();
		Run(2);
		Assert.Equal("mainUI", Application.loadedLevelName);
	}

	[Fact]
	public void J15_WinUnlocksTheNextLevel()
	{
		StartGame("level_01");
		Run(2);
		PlayIntro();
		FireUntilEnd(60);
		for (int i = 0; i < 20 && StateOf("_UIManager") == "State_GUI_showingCheering"; i++) Run(0.5f);
		Run(1);
		Assert.True((bool)GM.allLevelAchievements[2].Unlocked);
		StartGame("mainUI");
		Run(1);
		Assert.True((bool)GM.allLevelAchievements[2].Unlocked);
	}
}
