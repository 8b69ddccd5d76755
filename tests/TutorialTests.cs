using System;
using UnityEngine;
using Xunit;

// The tutorial (level_00), played with keys: the first launch goes there, the ship lands, Harry walks (D), dashes (Slash),
// talks (Return), shoots the scientist's mugs (Right Shift), fires the power-up (Space) and walks through the opened gate to level_01.
public class TutorialTests : GameTest
{
	static GameManager GM { get { return GameManager.Instance; } }

	// frames until the condition holds (at most `seconds` of play)
	static void RunUntil(Func<bool> done, float seconds)
	{
		// One step is taken as a sixtieth of a second, so 8 seconds allows at most 480 steps. The
		// loop stops as soon as the condition holds, and it returns without failing if the
		// condition never holds.
		for (int i = 0; i < seconds * 60 && !done(); i++) EngineHost.Step();
	}

	static string Tutorial { get { return StateOf("startLevelStateManager"); } }

	void HoldUntil(KeyCode key, Func<bool> done, float seconds)
	{
		EngineHost.KeyDown(key);
		RunUntil(done, seconds);
		EngineHost.KeyUp(key);
		Run(0.1f);
	}

	// Return through the scientist's and Harry's lines
	void Talk()
	{
		// Stops after 20 presses (10 seconds of play), so a dialogue that never finishes cannot
		// hold the test forever.
		for (int i = 0; i < 20 && !UIManager.Instance.dialogueFinished; i++) { Press(KeyCode.Return); Run(0.5f); }
	}

	// portal -> game type (story) -> main menu, where the first visit selects the difficulty: medium, then left to Play
	void PlayFromMainMenu()
	{
		Run(1.2f);
		Press(KeyCode.Return); Run(1f);
		Press(KeyCode.Return); Run(1.5f);
		Press(KeyCode.RightArrow); Press(KeyCode.Return); Run(0.5f);
		for (int i = 0; i < 3; i++) Press(KeyCode.LeftArrow);
		Press(KeyCode.Return); Run(1.5f);
	}

	[Fact]
	public void FirstLaunchPlaysTheTutorialSavesItAndGoesOnToLevel01()
	{
		StartGame("mainUI", firstLaunch: true);
		Run(1.5f);
		Assert.Equal("loadingUI", Application.loadedLevelName);
		Press(KeyCode.Return);
		RunUntil(() => Tutorial == "State_StartLevel_harryCanWalkOnly", 8);   // the ship has landed
		Press(KeyCode.Escape); Run(0.5f);   // the pause screen, and Escape again resumes
		Press(KeyCode.Escape); Run(0.5f);
		Assert.Equal("State_GUI_updateGUI", StateOf("_UIManager"));
		HoldUntil(KeyCode.D, () => Tutorial == "State_StartLevel_explainingDash", 8);
		Press(KeyCode.Slash);
		HoldUntil(KeyCode.D, () => Tutorial == "State_StartLevel_explainingWeapon", 8);
		Run(2);
		Talk();
		HoldUntil(KeyCode.RightShift, () => Tutorial == "State_StartLevel_explainingPowerup", 40);   // five mugs shot
		Run(2);
		Talk();
		// Keeps firing until the first power-up button is charged, because Space fires only an
		// activated power-up.
		HoldUntil(KeyCode.RightShift, () => UIManager.Instance.allPowerupButtons[0].powerupIsActivated, 40);
		Press(KeyCode.Space);
		RunUntil(() => Tutorial == "State_StartLevel_finalWords", 10);
		Run(2);
		Talk();
		HoldUntil(KeyCode.D, () => Application.loadedLevelName == "level_01", 20);   // through the opened gate; the key also closes the loading screen

		Assert.Equal("level_01", Application.loadedLevelName);
		Assert.Equal(1, (int)GM.currentLevelNumber);
		// Clearing the flag in memory before loading slot 1 means the assertion passes only if the
		// tutorial was written to the save.
		GM.hasPlayedTutorial = false;
		GM.loadSettings(1);
		Assert.True(GM.hasPlayedTutorial);
	}

	[Fact]
	public void PlayInTheMainMenuOffersTheTutorialUntilItHasBeenPlayed()
	{
		StartGame();
		PlayFromMainMenu();
		Assert.Equal("loadingUI", Application.loadedLevelName);
		Press(KeyCode.Return);
		Run(0.5f);
		Assert.Equal("level_00", Application.loadedLevelName);
		// Checked half a second after loading, so the tutorial is still animating the ship.
		Assert.Equal("State_StartLevel_isAnimatingSpaceShip", Tutorial);
	}

	[Fact]
	public void OnceStartedTheTutorialIsNotOfferedAgain()
	{
		StartGame("mainUI", firstLaunch: true);
		Run(1.5f);
		Press(KeyCode.Return);
		Run(1);
		Assert.Equal("level_00", Application.loadedLevelName);
		EngineHost.Quit();   // the game saves on quit

		// This launch is not a first launch, so only the save written on quit can keep the
		// tutorial from being offered.
		StartGame();
		Assert.Equal("mainUI", Application.loadedLevelName);
		PlayFromMainMenu();
		Assert.Equal("mainUI", Application.loadedLevelName);
		Assert.Equal("State_mainGUI_showMissionMapMenu", StateOf("mainMenu"));
	}
}
