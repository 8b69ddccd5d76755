/*
 * Plays the main menu with simulated keys and checks each result, mostly by reading it back after
 * a later launch. Portal calls GameTest.StartGame on the test's own data folder and waits, and
 * StoryHub and Relaunch build on it. So a value set on GameManager survives into the next launch
 * only if the game saved it. Relaunch quits first because quitting triggers the save. A second
 * Portal without quitting shows that a choice was saved as soon as it was made.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The main menu's jobs, played with keys from the entrance portal; results read back from the save after a fresh start.
public class MenuTests : GameTest
{
	const KeyCode Enter = KeyCode.Return, Right = KeyCode.RightArrow, Left = KeyCode.LeftArrow, Up = KeyCode.UpArrow, Down = KeyCode.DownArrow;

	/// <summary>
	/// Presses the keys back to back with no time between them; tests add waits with Then or Run
	/// where a menu needs time to move.
	/// </summary>
	void Keys(params KeyCode[] keys) { foreach (KeyCode k in keys) Press(k); }
	void Then(float seconds = 0.3f) { Run(seconds); }
	/// <summary>
	/// Presses Right the given number of times; the trailing underscore keeps it apart from the
	/// Right key constant.
	/// </summary>
	void Right_(int times) { for (int i = 0; i < times; i++) Press(Right); }

	// A launch after the first, waiting until the portal takes keys.
	void Portal() { StartGame(); Run(1.2f); }

	// Portal -> game type (story in the middle) -> story hub.
	void StoryHub() { Portal(); Press(Enter); Run(1f); Press(Enter); Run(1.5f); }

	// From the difficulty buttons the first visit selects, left along the tabs to weapons (1), power-ups (2) or armours (3), and open it.
	void ShopTab(int tab) { for (int i = tab; i < 6; i++) Press(Left); Press(Enter); Then(0.5f); }

	// Quit (the game saves on quit) and launch again on the same data.
	void Relaunch() { EngineHost.Quit(); Portal(); }

	/// <summary>
	/// A property, so it reads GameManager.Instance afresh on each use and follows whichever launch
	/// is current.
	/// </summary>
	static GameManager GM { get { return GameManager.Instance; } }

	/// <summary>
	/// xUnit makes a new test object for each test, so each test gets its own log.
	/// </summary>
	List<string> log = new List<string>();
	/// <summary>
	/// Replaces the silent handler that GameTest's constructor installs; messages logged before
	/// Listen is called are not recorded.
	/// </summary>
	void Listen() { EngineHost.LogHandler = s => log.Add(s); }

	// ---------- one test per job ----------

	[Fact]
	public void BootLoadsTheSaveAndShowsThePortal()
	{
		StartGame();
		GM.totalCoinsCollected = 4321;
		// Written to the save before Portal starts again, so the 4321 checked below can only come
		// from loading that save.
		GM.saveSettings(1);
		Portal();
		Assert.Equal("State_mainGUI_showEntrancePortal", StateOf("mainMenu"));
		Assert.Equal(4321, (int)GM.totalCoinsCollected);
		Assert.Equal("4321", MainMenuBehaviour.Instance.totalCoinsCollectedText.text);
	}

	[Fact]
	public void RotatingToTwoPlayersOpensTheEndlessMenuForTwo()
	{
		Portal();
		Press(Enter); Run(1f);
		// Left rotates the two-player choice into the middle before Enter accepts it.
		Keys(Left, Enter); Run(1f);
		Press(Enter); Run(1.5f);
		Assert.Equal("State_mainGUI_showEndlessMenu", StateOf("mainMenu"));
		Assert.Equal(GameManager.gameMode.endless, GM.currentGameMode);
		Assert.Equal(GameManager.players.twoPlayer, GM.currentPlayers);
	}

	[Fact]
	public void BuyingAWeaponAndAPowerupCostsCoinsRaisesThemAndIsSaved()
	{
		StoryHub();
		int coins = GM.totalCoinsCollected;
		ShopTab(1);
		Keys(Down, Enter); Then();
		Press(Enter); Then();                               // machine gun 1 -> 2: 2,500
		Keys(Up, Right, Enter); Then(0.5f);                 // power-ups tab
		Keys(Down, Enter); Then();
		Press(Enter); Then();                               // speed 1 -> 2: 2,000
		Relaunch();
		// The machine gun costs 2,500 and the speed power-up costs 2,000, so 4,500 coins leave the
		// total.
		Assert.Equal(coins - 4500, (int)GM.totalCoinsCollected);
		Assert.Equal(2, (int)GM.allWeaponUnlocks[0].currentLevel);
		Assert.Equal(2, (int)GM.allPowerupUnlocks[0].currentLevel);
	}

	[Fact]
	public void HardDifficultyLeavesOneHealthTankAndIsSaved()
	{
		StoryHub();
		// The difficulty buttons start on easy, so two presses of Right reach hard.
		Assert.Equal("easyBtn", UIControllerManager.Instance.currentSelScript.name);
		Keys(Right, Right, Enter); Run(0.5f);
		Portal(); // no quit: the choice is saved at once
		// Hard leaves the player with one health tank.
		Assert.Equal(1, (int)GM.totalHealthTanks);
		Assert.Equal(GameManager.levelDifficulties.hard, GM.currentLevelDifficulty);
	}

	[Fact]
	public void GermanIsShownAndKeptForTheNextStart()
	{
		Portal();
		Right_(4); Press(Enter); Run(1f);
		Keys(Down, Down, Enter, Up, Up, Enter); Run(1f);
		Assert.Equal("State_mainGUI_showEntrancePortal", StateOf("mainMenu"));
		Portal();
		Assert.Equal("German", I2.Loc.LocalizationManager.CurrentLanguage);
		Assert.Equal("Deutsch", MainMenuBehaviour.Instance.languageNameText.text);
	}

	[Fact]
	public void AReboundKeyIsSaved()
	{
		Portal();
		Right_(5); Press(Enter); Run(1f);
		Keys(Right, Right, Enter, KeyCode.K, Left, Left, Enter); Run(1f);
		Portal();
		// Slot 0 of customCtrls holds the rebound key, read back after a launch without quitting.
		Assert.Equal(KeyCode.K, GM.customCtrls[0].key);
	}

	[Fact]
	public void TheNameTypedInASlotIsTheSavedProfileName()
	{
		Portal();
		Right_(6); Press(Enter); Run(1f);
		Keys(Down, Down, Enter);
		// Two presses of Down land on slot 2.
		Assert.Equal(2, MainMenuBehaviour.Instance.currentSelectedSaveSlot);
		// The typed keys give ann, Backspace cuts it to an, and the last A makes ana.
		Keys(Right, Enter, KeyCode.A, KeyCode.N, KeyCode.N, KeyCode.Backspace, KeyCode.A, Enter);
		Relaunch();
		Assert.Equal("ana", (string)GM.currentUserName);
	}

	[Fact]
	public void SoundOffAndVolumeAreSaved()
	{
		Portal();
		Keys(Right, Enter);            // sound effects off
		Right_(11); Press(Enter);      // third of five volume buttons (saves)
		Portal();
		Assert.Equal(0f, (float)GM.soundSFXMultiplier);
		// The third of five volume buttons gives 0.6; the third argument compares to three decimal
		// places.
		Assert.Equal(0.6f, AudioListener.volume, 3);
	}

	[Fact]
	public void GooglePlaySignsInAndOutTheLinksAndExitGoOut()
	{
		Portal();
		Listen();
		Right_(3); Press(Enter);
		Assert.True(_GameCenterManager.Instance.isPlayerAuthenticated());
		Press(Enter);
		// A second Enter on the same button signs the player out again.
		Assert.False(_GameCenterManager.Instance.isPlayerAuthenticated());
		Right_(4); Press(Enter);
		Right_(2); Press(Enter);
		Assert.Contains("OpenURL: https://www.facebook.com/examplegamestudio", log);
		Assert.Contains(log, s => s.StartsWith("NoodleNews"));
	}

	[Fact]
	public void FivePressesAndYesUnlockAllWith200000Coins()
	{
		Portal();
		Right_(15);
		for (int i = 0; i < 6; i++) Press(Enter);
		Then();
		// The question opens on No, so Left moves to Yes.
		Keys(Left, Enter);
		Portal();
		Assert.Equal(200000, (int)GM.totalCoinsCollected);
		Assert.True(GM.hasPlayedTutorial);
		Assert.True(GM.allLevelAchievements[30].Unlocked);
	}

	// ---------- rules the jobs rest on ----------

	[Fact]
	public void ShopWithoutEnoughCoinsShowsOutOfCoinsAndTakesNothing()
	{
		StartGame();
		GM.totalCoinsCollected = 1500;
		// The 1,500 saved here is below the machine gun's 2,500 price, so the purchase must fail.
		GM.saveSettings(1);
		StoryHub();
		ShopTab(1);
		Keys(Down, Enter); Run(0.5f);
		MessageMenu message = null;
		// Keeps the last active MessageMenu it finds; if none is found, the next line throws on
		// null.
		foreach (GameObject go in EngineHost.AllObjects) if (go.activeInHierarchy && go.GetComponent<MessageMenu>() != null) message = go.GetComponent<MessageMenu>();
		Assert.Equal("Out of coins", message.headlineText.text);
		Assert.Equal(1500, (int)GM.totalCoinsCollected);
		Assert.Equal(1, (int)GM.allWeaponUnlocks[0].currentLevel);
	}

	[Fact]
	public void BuyingASuitAddsTwoTanksAndEquippingAnotherSwitchesTheSuit()
	{
		StoryHub();
		int tanks = GM.totalHealthTanks;
		ShopTab(3);
		Keys(Down, Enter); Then();
		Keys(Left, Enter); Then();                          // the question starts on No
		Keys(Up, Right, Enter); Then();
		Keys(Left, Enter); Then();                          // second suit
		Assert.Equal(GameManager.harrySuits.suit_02_shield, GM.currentHarrySuit);
		Keys(Up, Left, Down, Enter); Run(0.5f);             // equip the first again
		Relaunch();
		// Each of the two suits adds two tanks: 2 × 2 = 4.
		Assert.Equal(tanks + 4, (int)GM.totalHealthTanks);
		Assert.True(GM.allArmorUnlocks[0].isSelected);
		Assert.False(GM.allArmorUnlocks[1].isSelected);
		Assert.Equal(GameManager.harrySuits.suit_01_speed, GM.currentHarrySuit);
	}

	[Fact]
	public void BackInTheControlsMenuRestoresTheDefaults()
	{
		Portal();
		Right_(5); Press(Enter); Run(1f);
		Keys(Right, Right, Right, Right, Enter, KeyCode.J);
		// Slot 2 holds the fire key; the next check expects its default, RightShift, after Back.
		Assert.Equal(KeyCode.J, GM.customCtrls[2].key);
		Keys(Left, Left, Left, Enter);
		Assert.Equal(KeyCode.RightShift, GM.customCtrls[2].key);
	}

	[Fact]
	public void CheatNeedsItsConfirmationAndResetWipesTheData()
	{
		// Gets back to the portal by way of a level, so the cheat buttons are checked after a full
		// round trip through a level.
		OpenFloor1();                                       // level 1 from the mission map, then Home from its pause and back to the portal
		GM.totalCoinsCollected = 777;
		Press(Enter); Run(1);
		Keys(Down, Enter); Run(3);
		Press(KeyCode.Space); Run(2);
		PlayIntro();
		Press(KeyCode.Escape); Run(0.5f);
		Press(Enter); Run(2);
		for (int i = 0; i < 3; i++) { Press(KeyCode.Escape); Run(2); }
		Right_(15);
		for (int i = 0; i < 6; i++) Press(Enter);
		Then();
		Press(Enter); Then();                               // No: nothing happens
		Assert.Equal(777, (int)GM.totalCoinsCollected);
		Press(Right);                                       // the reset cheat, counted on its own
		for (int i = 0; i < 6; i++) Press(Enter);
		Then();
		Keys(Left, Enter); Then();
		// Only the reset cheat leaves this coin count, so it shows that the reset ran and the
		// unlock-all cheat did not.
		Assert.Equal(100100100, (int)GM.totalCoinsCollected);
		Run(3);
		// StartGame sets PreviouslyLaunched on every launch that is not the first, so finding the
		// key gone shows the wipe removed saved data.
		Assert.False(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("PreviouslyLaunched"));
	}
}
