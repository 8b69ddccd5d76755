// The menu scenes: "mainUI" (the first scene, with the managers kept across loads), "loadingUI" and "credits".
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;
using UnityEngine;

public static partial class MenuScenes
{
	/// <summary>
	/// Binds the three scene names to their builders in EngineHost; each builder constructs its
	/// scene's objects from code rather than loading them.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("mainUI", MainUI);
		EngineHost.RegisterScene("loadingUI", LoadingUI);
		EngineHost.RegisterScene("credits", Credits);
	}

	/// <summary>
	/// The order matters. SoundPools must run before MainMenu, because MainMenu looks up
	/// "poolSoundsSFX" with GameObject.Find, and that finds nothing unless the pools already exist.
	/// UIRoot supplies the anchor that the whole menu hangs under.
	/// </summary>
	static void MainUI()
	{
		BootManagers();
		Transform anchor = UIRoot();
		SoundPools();
		// Of the three scenes, only mainUI adds the game-center manager.
		Kit.Add<_GameCenterManager>("_GameCenterManager");
		MainMenu(anchor);
	}

	static void LoadingUI()
	{
		LevelScenes.EnsureManagers(); // played first: the managers mainUI keeps
		Transform anchor = UIRoot();
		// The three pro-tip objects join the list before Kit.Fill runs. They are moved under
		// proTipInfoMenuObj only after Fill, because this method never assigns that object and
		// reads it only once Fill has run.
		LoadingScreenBehaviour loading = Kit.Empty(Kit.Add<LoadingScreenBehaviour>("loadingUI", anchor));
		for (int i = 0; i < 3; i++) loading.allProTipTextObjs.Add(Hidden("proTip_" + i, loading.transform));
		Kit.Fill(loading);
		// The tip panel and the half-transparent vignette start inactive, so the scene opens
		// without them.
		Hide(loading.proTipInfoMenuObj, loading.vignetteHalfTransparentObj);
		foreach (GameObject tip in loading.allProTipTextObjs) tip.transform.parent = loading.proTipInfoMenuObj.transform;
		// The loading screen's state machine is given its three states: init, entrance portal and
		// info panel.
		Kit.Fsm(loading.gameObject, typeof(State_loadingUI_init), typeof(State_loadingUI_showEntrancePortal), typeof(State_loadingUI_showInfoPanel));
	}

	static void Credits()
	{
		LevelScenes.EnsureManagers(); // played first: the managers mainUI keeps
		Transform anchor = UIRoot();
		SoundPools();
		// The credits keep their own instance of the dialog, built here just as the main menu
		// builds its own.
		CreditRoll credits = Kit.Add<CreditRoll>("creditRoll", anchor);
		credits.messageMenuObj = MessageMenuPrefab();
		Kit.Fill(credits);
	}

	// The camera (tagged MainCamera, pixel-perfect on the 1280x720 screen: the keys find a popup's buttons by position in its view)
	// and the UI anchor every menu hangs under.
	public static Transform UIRoot()
	{
		// In Unity, an orthographic size is half the view's height in world units. So 360 covers
		// 720 units for a 720-pixel-high screen, which is one unit per pixel.
		GameObject cam = Kit.Go("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>().orthographicSize = 360;
		// The anchor is a child of the camera, so every menu built under it moves with the camera.
		return Kit.Go("middleCenterUIAnchor", cam.transform).transform;
	}

	// The yes/no/info dialog the menus instantiate.
	public static GameObject MessageMenuPrefab()
	{
		MessageMenu menu = Kit.Prefab("MessageMenu").AddComponent<MessageMenu>();
		Kit.Fill(menu);
		// The three selectors are linked in one Row, in yes, no, close order, which is the order
		// the keys move through them.
		menu.allMessageMenuUISelectors = Kit.Row(false, menu.yesSel, menu.noSel, menu.closeSel);
		return menu.gameObject;
	}

	// The sound pools SoundManager plays through, under the scene's "_PoolManager" (made if poolManager is null):
	// GameObjects "poolSoundsUI/SFX/Music" holding the SpawnPools "soundsUI/SFX/Music". Each scene holds its own.
	public static Transform SoundPools(Transform poolManager = null)
	{
		// With no poolManager passed, a fresh "_PoolManager" is made, so every scene that calls
		// this gets its own pools.
		if (poolManager == null) poolManager = Kit.Go("_PoolManager").transform;
		foreach (string pool in new[] { "UI", "SFX", "Music" })
			Kit.Add<SpawnPool>("poolSounds" + pool, poolManager).poolName = "sounds" + pool;
		return poolManager;
	}

	// The level leaderboard popup (PerformanceMenu with its LeaderBoardScores) and the endless leaderboard.
	public static GameObject PerformanceMenuPrefab()
	{
		PerformanceMenu menu = Kit.Prefab("PerformanceMenu").AddComponent<PerformanceMenu>();
		// The popup is tagged "performanceMenu" on its GameObject.
		menu.gameObject.tag = "performanceMenu";
		menu.leaderBoardScript = Board<LeaderBoardScores>("leaderBoard", menu.transform);
		Kit.Fill(menu);
		PerformanceParts(menu);
		// This runs after Kit.Fill and PerformanceParts, so whatever they put in oldBSel is
		// cleared.
		menu.oldBSel = null;
		return menu.gameObject;
	}

	public static GameObject EndlessLeaderboardPrefab()
	{
		// The endless board hangs under Kit.PrefabRoot instead of inside a popup.
		return Board<LeaderBoardScores_endless>("LeaderBoardScores_endless", Kit.PrefabRoot()).gameObject;
	}

	static T Board<T>(string name, Transform parent) where T : LeaderBoard
	{
		T board = Kit.Add<T>(name, parent, "leaderBoardMenu"); // a new board destroys the one before it (found by this tag)
		// Each board gets its own filled rankItem prefab with a LeaderBoard_rankItem on it.
		board.rankItemPrefab = Kit.Fill(Kit.Prefab("rankItem").AddComponent<LeaderBoard_rankItem>()).gameObject;
		BoardParts(board);
		return Kit.Fill(board);
	}

	// ---------- the managers kept across loads (their Awake destroys the copies when mainUI loads again) ----------

	public static GameManager BootManagers()
	{
		GameManager gm = Kit.Add<GameManager>("_GameManager");
		// GameData fills the GameManager and then overwrites its tables, so it runs before any
		// other manager is added.
		GameData(gm);

		SettingsManager settings = Kit.Fill(Kit.Add<SettingsManager>("_SettingsManager"), 2, true);
		// harryTrans is cleared after Fill, and harryWalkingSpeed is then set to a fixed value.
		settings.harryTrans = null;
		settings.harryWalkingSpeed = 650; // as GameManager.harryNormalWalkSpeed: State_Level_init sets it only after Harry set off, the tutorial never
		// the power-ups' inspector values (the code gives them none)
		settings.speedUpDuration = 5; settings.speedUpDurationAPL = 1; settings.speedUpDurationTotal = 6; settings.speedUpMultiplier = 1.5f;
		// As on the speed-up line above, each Total is the base plus APL. Freeze is 3+1=4, rocket
		// count is 3+1=4 and damage is 5+1=6.
		settings.freezeHoldFor = 3; settings.freezeHoldForAPL = 1; settings.freezeHoldForTotal = 4;
		settings.rocketsNomberOfRockets = 3; settings.rocketsNumberOfRocketsAPL = 1; settings.rocketsNumberOfRocketsTotal = 4;
		settings.rocketsDamagePower = 5; settings.rocketsDamagePowerAPL = 1; settings.rocketsDamagePowerTotal = 6; settings.rocketsSpeed = 800;

		Kit.Add<SoundManager>("_SoundManager");

		// Kit.Empty runs before SetMenuKeys. SetMenuKeys then adds to the confirm-key lists rather
		// than replacing them.
		UIControllerManager ui = Kit.Empty(Kit.Add<UIControllerManager>("_UIControllerManager"));
		SetMenuKeys(ui);
		return gm;
	}

	// Two players share the keyboard in the split menus: player one on W A S D, player two on the arrows.
	static void SetMenuKeys(UIControllerManager ui)
	{
		// Both players use Escape. Player one confirms with Space or LeftShift, and player two
		// with Return or KeypadEnter.
		ui.leftKey_Player1 = KeyCode.A; ui.rightKey_Player1 = KeyCode.D; ui.upKey_Player1 = KeyCode.W; ui.downKey_Player1 = KeyCode.S;
		ui.escapeKey_Player1 = KeyCode.Escape; ui.confirmKeys_Player1.Add(KeyCode.Space); ui.confirmKeys_Player1.Add(KeyCode.LeftShift);
		ui.leftKey_Player2 = KeyCode.LeftArrow; ui.rightKey_Player2 = KeyCode.RightArrow; ui.upKey_Player2 = KeyCode.UpArrow; ui.downKey_Player2 = KeyCode.DownArrow;
		ui.escapeKey_Player2 = KeyCode.Escape; ui.confirmKeys_Player2.Add(KeyCode.Return); ui.confirmKeys_Player2.Add(KeyCode.KeypadEnter);
	}

	// GameManager's inspector values: maps, levels, weapons, power-ups, armours, controls, and the save data's shape.
	static void GameData(GameManager gm)
	{
		// Fill runs first, and the arrays below then replace whatever it put in these fields.
		Kit.Fill(gm);
		// There are six maps, and every one has its override unlock set to true.
		gm.allMapOverrideUnlocks = new ObscuredBool[6];
		gm.allMapSettings = new MapSettings[6];
		gm.allMapUnlocks = new MapUnlocks[6];
		for (int m = 0; m < 6; m++)
		{
			gm.allMapOverrideUnlocks[m] = true;
			// Map 0 is named "TUTORIAL". Any other map is named "FLOOR " plus a two-digit number,
			// so m = 3 gives "FLOOR 03".
			gm.allMapSettings[m] = new MapSettings { mapName = m == 0 ? "TUTORIAL" : "FLOOR " + m.ToString("00") };
			gm.allMapUnlocks[m] = new MapUnlocks();
		}
		// Only map 0 starts with medium unlocked and selected.
		gm.allMapUnlocks[0].isUnlockedMedium = true;
		gm.allMapUnlocks[0].isSelectedMedium = true;

		// There are 31 entries, levels 0 to 30, which matches the six maps' levelStartAt ranges.
		gm.allLevelSettings = new LevelSettings[31];
		gm.allLevelAchievements = new LevelAchievements[31];
		// stars for the score of a win: the enemies' points plus 10 per second left (State_GUI_showingWinEndScreen, timeBonusMultiplier)
		for (int l = 0; l <= 30; l++)
		{
			// Level time is 90+5l seconds, and the star scores are 5, 7 and 9 times that. For l =
			// 10 the time is 140, giving 700, 980 and 1260. comboLimit uses integer division, so l
			// = 7 gives 13. unlockLevelAt is 0 up to level 6, and l = 10 gives 8.
			gm.allLevelSettings[l] = new LevelSettings {
				starScores = Ints(5 * (90 + 5 * l), 7 * (90 + 5 * l), 9 * (90 + 5 * l)), starCoins = Ints(100, 200, 300),
				comboLimit = 10 + l / 2, comboCoins = 100, levelBonus = 500, levelTime = 90 + 5 * l, unlockLevelAt = l <= 6 ? 0 : 2 * (l - 6) };
			// Only levels 0 and 1 start with medium unlocked.
			gm.allLevelAchievements[l] = new LevelAchievements { unlockedMedium = l <= 1 };
		}
		// Of all the levels, only level 1 is marked Unlocked here.
		gm.allLevelAchievements[1].Unlocked = true;

		// weapons unlock at levels 0/3/9/15/21, power-ups at 0/6/12; three upgrade levels each
		GameManager.upgradeables[] weapons = { GameManager.upgradeables.machineGun, GameManager.upgradeables.railGun,
			GameManager.upgradeables.rocketLauncher, GameManager.upgradeables.gatlingGun, GameManager.upgradeables.lightningGun };
		int[] weaponUnlockAt = { 0, 3, 9, 15, 21 };
		gm.allWeaponSettings = new WeaponSettings[5];
		gm.allWeaponUnlocks = new WeaponUnlocks[5];
		for (int w = 0; w < 5; w++)
		{
			// Every weapon has three upgrade levels priced 1000, 2500 and 5000. Only the machine
			// gun (w = 0) starts owned, at level 1.
			gm.allWeaponSettings[w] = new WeaponSettings { elementName = weapons[w].ToString(), unlocksAtLevel = weaponUnlockAt[w], maxLevels = 3, prices = Ints(1000, 2500, 5000) };
			gm.allWeaponUnlocks[w] = new WeaponUnlocks { elementName = weapons[w].ToString(), currentLevel = w == 0 ? 1 : 0, upgradeType = weapons[w] };
		}
		GameManager.upgradeables[] powerups = { GameManager.upgradeables.speedPowerup, GameManager.upgradeables.freezePowerup, GameManager.upgradeables.rocketsPowerup };
		gm.allPowerupSettings = new PowerupSettings[3];
		gm.allPowerupUnlocks = new PowerupUnlocks[3];
		gm.allArmorSettings = new ArmorSettings[3];
		gm.allArmorUnlocks = new ArmorUnlocks[3];
		for (int p = 0; p < 3; p++)
		{
			// unlocksAtLevel = 6p gives 0, 6 and 12. Only the speed power-up starts at level 1.
			// The armours cost 5000, 10000 and 15000.
			gm.allPowerupSettings[p] = new PowerupSettings { elementName = powerups[p].ToString(), unlocksAtLevel = 6 * p, maxLevels = 3, prices = Ints(800, 2000, 4000) };
			gm.allPowerupUnlocks[p] = new PowerupUnlocks { elementName = powerups[p].ToString(), currentLevel = p == 0 ? 1 : 0, upgradeType = powerups[p] };
			gm.allArmorSettings[p] = new ArmorSettings { price = 5000 * (p + 1) };
			gm.allArmorUnlocks[p] = new ArmorUnlocks();
		}

		gm.allEndlessAchievements = new EndlessAchievements[5];
		// The five endless achievements start at their defaults.
		for (int e = 0; e < 5; e++) gm.allEndlessAchievements[e] = new EndlessAchievements();

		// left, right, fire, powerup, punish, dash: single player, player one, player two
		string[] names = { "left", "right", "fire", "powerup", "punish", "dash" };
		// The three arrays are columns, indexed like names. For example, k = 2 (fire) is
		// RightShift for single play, LeftShift for player one and LeftControl for player two.
		KeyCode[] single = { KeyCode.A, KeyCode.D, KeyCode.RightShift, KeyCode.Space, KeyCode.E, KeyCode.Slash };
		KeyCode[] one = { KeyCode.A, KeyCode.D, KeyCode.LeftShift, KeyCode.W, KeyCode.S, KeyCode.RightControl };
		KeyCode[] two = { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftControl, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Keypad0 };
		gm.customCtrls = new CustomControls[6];
		for (int k = 0; k < 6; k++)
			gm.customCtrls[k] = new CustomControls { keyName = names[k], key = single[k], KeyPlayerOne = one[k], keyPlayerTwo = two[k] };

		// The player has four health tanks, and every volume multiplier starts at full (1).
		gm.totalHealthTanks = 4;
		gm.soundSFXMultiplier = 1;
		gm.musicMultiplier = 1;
		gm.totalAudioVolume = 1;
		gm.yellowTextColor = new Color(1f, 0.8f, 0f, 1f);
		gm.blueTextColor = new Color(0.2f, 0.6f, 1f, 1f);
		gm.greyTextColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	static ObscuredInt[] Ints(params int[] values)
	{
		// Each assignment converts an int to an ObscuredInt, and the values keep their order.
		ObscuredInt[] result = new ObscuredInt[values.Length];
		for (int i = 0; i < values.Length; i++) result[i] = values[i];
		return result;
	}

	// ---------- the main menu ----------

	static void MainMenu(Transform anchor)
	{
		// Explicit widgets are made first and Kit.Fill runs after them. Hide and Containers read
		// fields that Fill supplies. CheatButtons then extends the portal row built by Containers,
		// and LinkNameFields copies links that Containers sets.
		MainMenuBehaviour menu = Kit.Empty(Kit.Add<MainMenuBehaviour>("mainMenu", anchor));
		Transform t = menu.transform;
		menu.messageMenuObj = MessageMenuPrefab();
		menu.performanceMenuPrefab = PerformanceMenuPrefab();
		menu.endlessLeaderboardPrefab = EndlessLeaderboardPrefab();
		// This is found by name, so the sound pools must already exist.
		menu.soundSFXPoolObj = GameObject.Find("poolSoundsSFX");
		menu.difficultyGroupButton = Kit.Add<tk2dUIToggleButtonGroup>("difficultyGroupButton", t);
		// The three difficulty toggles sit under the toggle group.
		menu.easyBtn = Toggle("easyBtn", menu.difficultyGroupButton.transform);
		menu.mediumBtn = Toggle("mediumBtn", menu.difficultyGroupButton.transform);
		menu.hardBtn = Toggle("hardBtn", menu.difficultyGroupButton.transform);
		menu.volumeCTRL = Kit.Add<VolumeButton>("volumeCTRL", t);
		menu.volumeCTRL.allVolumeBtns = new tk2dUIItem[5];
		// The volume toggles are named volumeBtn_1 to volumeBtn_5, at indices 0 to 4.
		for (int i = 0; i < 5; i++) menu.volumeCTRL.allVolumeBtns[i] = Toggle("volumeBtn_" + (i + 1), menu.volumeCTRL.transform);
		Languages(menu);
		GameTypes(menu);
		// There are four save slots, numbered 1 to 4.
		for (int i = 1; i <= 4; i++) menu.allSaveSlotScripts.Add(SaveSlot(i, t));
		// each menu's widgets inside its menu object, so a hidden menu hides them
		menu.customCtrlMenuObj = Kit.Go("customCtrlMenuObj", t);
		// upgradeMenuObj is a child of mainMenuObj, so hiding the main menu also hides the shop.
		menu.mainMenuObj = Kit.Go("mainMenuObj", t);
		menu.upgradeMenuObj = Kit.Go("upgradeMenuObj", menu.mainMenuObj.transform);
		menu.missionMapMenuObj = Kit.Go("missionMapMenuObj", t);
		menu.missionLevelsMenuObj = Kit.Go("missionLevelsMenuObj", t);
		menu.EndlessMapMenuObj = Kit.Go("EndlessMapMenuObj", t);
		// The indices come in three runs of six (0–5, 10–15, 20–25), giving 18 slots. Each index
		// is stored in the slot's currentIndex.
		int[] ctrlSlots = { 0, 1, 2, 3, 4, 5, 10, 11, 12, 13, 14, 15, 20, 21, 22, 23, 24, 25 };
		foreach (int i in ctrlSlots) menu.allCtrlScripts.Add(CtrlSlot(i, menu.customCtrlMenuObj.transform));
		for (int m = 0; m < 6; m++) menu.allMissionButtons.Add(MissionButton(m, menu.missionMapMenuObj.transform));
		// The six level buttons are named levelButton1 to levelButton6. The lambda stores each
		// one's tk2dUIItem before Fill.
		for (int l = 0; l < 6; l++) menu.allLevelButtonScripts.Add(OnButton<LevelButtonBehavoiur>("levelButton" + (l + 1), menu.missionLevelsMenuObj.transform, (b, i) => b.levelButton = i));
		menu.endlessAllMissionBtnScripts = new MissionButtonBehaviour_Endless[5];
		for (int m = 0; m < 5; m++) menu.endlessAllMissionBtnScripts[m] = OnButton<MissionButtonBehaviour_Endless>("endlessMissionButton" + (m + 1), menu.EndlessMapMenuObj.transform, (b, i) => b.missionBtn = i);
		// There is one slide menu per shop tab, at indices 0, 1 and 2. Slides reads them by those
		// indices, so they must exist before UpgradeSlides.
		for (int s = 0; s < 3; s++) menu.allSlideMenues.Add(Kit.Go("slideMenu_" + s, menu.upgradeMenuObj.transform));
		UpgradeSlides(menu);
		EndlessParts(menu);
		Kit.Fill(menu);
		// These three text meshes are read after Fill, which must supply them; each gets a
		// Localize component.
		foreach (TextMesh text in new[] { menu.suitAdvantageText, menu.upgradeMenuText, menu.endlessMenuPlayerInfoText })
			text.gameObject.AddComponent<I2.Loc.Localize>();
		// Every menu object and effect listed here starts inactive, which leaves visible only the
		// objects not listed.
		Hide(menu.difficultyTutorialObj, menu.languageMenuObj, menu.loadSaveMenuObj, menu.customCtrlMenuObj, menu.achievementsMenuObj, menu.newNameObj,
			menu.levelInfoMenuObj, menu.vignetteHalfTransparent, menu.mainMenuObj, menu.missionMapMenuObj, menu.missionLevelsMenuObj, menu.gameTypeMenuObj,
			menu.EndlessMapMenuObj, menu.difficultySwitchEffect.gameObject, menu.difficultySwitchEffectFlash.gameObject, menu.blackCoverObj);
		// Containers reads the buttons Fill supplied, so it runs after Fill.
		Containers(menu);
		// This appends after the last portal entry, the fifth volume button, so it must follow
		// Containers.
		MainMenuExtras.CheatButtons(menu);
		// This copies each full slot's top and bottom links, which Containers sets through the
		// save-slot Row.
		MainMenuExtras.LinkNameFields(menu);
		// The main menu's state machine is given its nine states.
		Kit.Fsm(menu.gameObject, typeof(State_mainGUI_init), typeof(State_mainGUI_showEntrancePortal), typeof(State_mainGUI_showGameTypeMenu),
			typeof(State_mainGUI_showMainMenu), typeof(State_mainGUI_showMissionMapMenu), typeof(State_mainGUI_showEndlessMenu),
			typeof(State_mainGUI_showLanguageMenu), typeof(state_mainGUI_showLoadSaveScreen), typeof(state_mainGUI_showCustomCtrlScreen));
	}

	// The upgrade shop: per tab (weapons, power-ups, armours) a SlideBoxMover paging one slide per item, index buttons below.
	static void UpgradeSlides(MainMenuBehaviour m)
	{
		// The armour tab is built from the three perk kinds, with ArmorSliderBehaviour and
		// sliderType.armor.
		GameManager.upgradeables[] weapons = { GameManager.upgradeables.machineGun, GameManager.upgradeables.railGun,
			GameManager.upgradeables.rocketLauncher, GameManager.upgradeables.gatlingGun, GameManager.upgradeables.lightningGun };
		GameManager.upgradeables[] powerups = { GameManager.upgradeables.speedPowerup, GameManager.upgradeables.freezePowerup, GameManager.upgradeables.rocketsPowerup };
		GameManager.upgradeables[] perks = { GameManager.upgradeables.speedPerk, GameManager.upgradeables.shieldPerk, GameManager.upgradeables.comboPerk };
		m.weaponBtn = Kit.Button("weaponBtn", m.transform);
		m.powerupBtn = Kit.Button("powerupBtn", m.transform);
		m.armorBtn = Kit.Button("armorBtn", m.transform);
		m.allWeaponSlides = Slides<SliderBehaviour>(m, 0, SliderBehaviour.sliderType.weapon, weapons, m.weaponBtn);
		m.allPowerupSlides = Slides<SliderBehaviour>(m, 1, SliderBehaviour.sliderType.powerup, powerups, m.powerupBtn);
		m.allArmorSlides = Slides<ArmorSliderBehaviour>(m, 2, SliderBehaviour.sliderType.armor, perks, m.armorBtn);
		// allSlideBoxMovers is indexed in the order of the Slides calls above: 0 weapons, 1
		// power-ups, 2 armour. Reordering those calls would swap the triggers.
		m.leftTriggerWeaponSel = Kit.Sel(m.allSlideBoxMovers[0].leftButton);
		m.rightTriggerWeaponSel = Kit.Sel(m.allSlideBoxMovers[0].rightButton);
		m.leftTriggerPowerupSel = Kit.Sel(m.allSlideBoxMovers[1].leftButton);
		m.rightTriggerPowerupSel = Kit.Sel(m.allSlideBoxMovers[1].rightButton);
		m.leftTriggerPerksSel = Kit.Sel(m.allSlideBoxMovers[2].leftButton);
		m.rightTriggerPerksSel = Kit.Sel(m.allSlideBoxMovers[2].rightButton);
	}

	// One tab's slides. Keys: Down from the tab button to the first slide's purchase button, Left/Right along the slides' purchase
	// buttons, Right on a purchase question from yes to no.
	static List<T> Slides<T>(MainMenuBehaviour m, int tab, SliderBehaviour.sliderType type, GameManager.upgradeables[] kinds, tk2dUIItem tabButton) where T : SliderBehaviour
	{
		GameObject menu = m.allSlideMenues[tab];
		// The mover is emptied, index buttons are then added to it, and it is filled only at the
		// end of the loop.
		SlideBoxMover mover = Kit.Empty(menu.AddComponent<SlideBoxMover>());
		mover.slideMenu = Kit.Go("slides", menu.transform);
		Transform indexButtons = Kit.Go("indexButtons", menu.transform).transform;
		List<T> slides = new List<T>();
		List<Component> purchases = new List<Component>();
		for (int i = 0; i < kinds.Length; i++)
		{
			// The name comes from the enum's text, so the first weapon slide is "weaponSlide_0".
			T slide = Kit.Add<T>(type + "Slide_" + i, mover.slideMenu.transform);
			slide.currentSliderType = type;
			slide.currentIndex = i;
			slide.currentUpgradeType = kinds[i];
			slide.boxMoverScript = mover;
			Transform purchaseBox = Kit.Go("purchaseBox", slide.transform).transform;
			slide.purchaseStateObj = Kit.Go("purchaseStateObj", purchaseBox);
			// The question starts hidden, while the purchase state and its button stay visible.
			slide.purchaseQuestionObj = Hidden("purchaseQuestionObj", purchaseBox);
			slide.purchaseButton = Kit.Button("purchaseButton", slide.purchaseStateObj.transform);
			slide.yesButton = Kit.Button("yesButton", slide.purchaseQuestionObj.transform);
			slide.noButton = Kit.Button("noButton", slide.purchaseQuestionObj.transform);
			slide.purchaseIconSel = Kit.Sel(slide.purchaseButton);
			slide.progressScript = Kit.Fill(Kit.Add<ProgressUpgradeBoxBehaviour>("progress", slide.transform));
			ArmorSliderBehaviour armor = slide as ArmorSliderBehaviour;
			if (armor != null)
			{
				// An armour slide adds an equip toggle, which is collected on the menu. It is
				// linked to the purchase button in its own Row.
				armor.equipButton = Toggle("equipButton", slide.transform).GetComponent<tk2dUIToggleButton>();
				m.allArmorEquipButtons.Add(armor.equipButton);
				Kit.Row(true, slide.purchaseButton, armor.equipButton);
			}
			Kit.Fill(slide);
			// yesSel and noSel are read after Fill. Their Row gives the Right move from yes to no.
			Kit.Row(false, slide.yesSel, slide.noSel);
			slides.Add(slide);
			purchases.Add(slide.purchaseButton);
			SlideIndexButtonBehaviour index = OnButton<SlideIndexButtonBehaviour>("indexButton_" + i, indexButtons, (b, item) => b.button = item);
			// The toggle is added after OnButton's Fill, so Fill never sees it.
			index.gameObject.AddComponent<tk2dUIToggleButton>();
			index.currentIndex = i;
			index.slideBoxMoverScript = mover;
			mover.allIndexButtonScripts.Add(index);
		}
		Kit.Fill(mover);
		m.allSlideBoxMovers.Add(mover);
		// kinds must hold at least one item, or purchases[0] below throws.
		Kit.Row(false, purchases.ToArray());
		// Down from the tab button reaches the first purchase button, and Up goes back.
		Kit.Sel(tabButton).bottomSelScript = Kit.Sel(purchases[0]);
		Kit.Sel(purchases[0]).topSelScript = Kit.Sel(tabButton);
		return slides;
	}

	// What the keys can reach in each menu, in the order the keys move through them.
	static void Containers(MainMenuBehaviour m)
	{
		List<Component> portal = new List<Component> { m.mainEnterButton, m.soundSFXOnOffButton, m.musicOnOffButton, m.googlePlayOnOffButton,
			m.languageBtn, m.customCtrlBtn, m.loadSaveButton, m.fbButton, m.twitterButton, m.exitButton };
		// The volume buttons come last, which is why CheatButtons links on from the final entry.
		portal.AddRange(m.volumeCTRL.allVolumeBtns);
		m.allPortalUIContainer = Kit.Row(false, portal.ToArray());
		m.allMainMenuUIContainer = Kit.Row(false, m.profileBtn, m.weaponBtn, m.powerupBtn, m.armorBtn, m.playButton, m.homeButton,
			m.easyBtn, m.mediumBtn, m.hardBtn, m.backButton);
		// The language buttons are linked with Row(true), the same form the save slots use.
		m.allLanguageMenuUIContainer = Kit.Row(true, m.languageCloseBtn, m.languageEnglishBtn, m.languageGermanBtn, m.languageFrenchBtn,
			m.languageSpanishBtn, m.languageMexicoBtn, m.languagePolishBtn, m.languageRussianBtn, m.languageChineseBtn, m.languageJapaneseBtn);
		// Save and Back come first, followed by the 18 control slots in ctrlSlots order.
		List<Component> ctrls = new List<Component> { m.customCtrlSaveBtn, m.customCtrlBackBtn };
		ctrls.AddRange(m.allCtrlScripts);
		m.allCustomCtrlUIContainer = Kit.Row(false, ctrls.ToArray());
		// Only the close button and the four full-slot buttons are in this row. The name fields
		// are reached by Right from each slot.
		List<Component> slots = new List<Component> { m.loadSaveCloseButton };
		foreach (SaveSlotBehaviour slot in m.allSaveSlotScripts) slots.Add(slot.fullSlotButton);
		m.allSaveLoadMenuUIContainer = Kit.Row(true, slots.ToArray());
		// Mission buttons and level buttons share one row: the six maps, then the six levels.
		List<Component> maps = new List<Component>(m.allMissionButtons);
		maps.AddRange(m.allLevelButtonScripts);
		m.allMissionMapUIContainer = Kit.Row(false, maps.ToArray());
		PlayFromLevels(m);
		List<Component> endless = new List<Component>(m.endlessAllMissionBtnScripts);
		endless.Add(m.endlessMenuNormalBtn);
		endless.Add(m.endlessMenuHardBtn);
		endless.Add(m.endlessMenuLeaderboardBtn);
		// The five endless missions come first, then the normal, hard and leaderboard buttons.
		m.allEndlessMenuUIContainer = Kit.Row(false, endless.ToArray());
		m.allDifficultyUIContainer = Kit.Row(false, m.easyBtn, m.mediumBtn, m.hardBtn);
		m.allAchievementMenuUIContainer = Kit.Row(false, m.achievementsCloseButton);
	}

	// The nine languages the menu offers, each a button with its tick box.
	static void Languages(MainMenuBehaviour m)
	{
		string[] languages = { "English", "German", "French", "Spanish", "Mexico", "Polish", "Russian", "Chinese", "Japanese" };
		foreach (string language in languages)
		{
			tk2dUIItem button = Toggle("language" + language + "Btn", m.transform);
			LanguageCheckBox box = button.gameObject.AddComponent<LanguageCheckBox>();
			box.languageName = language;
			box.toggleBtn = button.GetComponent<tk2dUIToggleButton>();
			m.allLanguageCheckBoxScripts.Add(box);
			// The field is looked up by name, for example "languageGermanBtn". GetField finds only
			// public fields and returns null if none matches, and SetValue on null then throws.
			typeof(MainMenuBehaviour).GetField("language" + language + "Btn").SetValue(m, button);
		}
	}

	// The game types on the rotating selector: story in the middle, endless right, two players left.
	static void GameTypes(MainMenuBehaviour m)
	{
		m.gameTypeArcadeSelectBtn = Kit.Button("gameTypeArcadeSelectBtn", m.transform);
		m.gameTypeEndlessSelectBtn = Kit.Button("gameTypeEndlessSelectBtn", m.transform);
		m.gameTypeMultiSelectBtn = Kit.Button("gameTypeMultiSelectBtn", m.transform);
		m.gameTypeLeftButton = Kit.Button("gameTypeLeftButton", m.transform);
		m.gameTypeRightButton = Kit.Button("gameTypeRightButton", m.transform);
		m.gameTypeMenuLeftSel = Kit.Sel(m.gameTypeLeftButton);
		m.gameTypeMenuRightSel = Kit.Sel(m.gameTypeRightButton);
		// The order is multiplayer, arcade, endless, which puts arcade at index 1 in the middle.
		tk2dUIItem[] buttons = { m.gameTypeMultiSelectBtn, m.gameTypeArcadeSelectBtn, m.gameTypeEndlessSelectBtn };
		GameManager.gameMode[] modes = { GameManager.gameMode.multiplayer, GameManager.gameMode.arcade, GameManager.gameMode.endless };
		m.gameTypeAllBoxScripts = new GameTypeRotationBehaviour[3];
		m.gameTypeAllTargetObjs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameTypeRotationBehaviour box = Kit.Add<GameTypeRotationBehaviour>("gameTypeBox_" + modes[i], m.transform);
			box.currentIndex = i;
			box.selectButton = buttons[i];
			box.currentGameType = modes[i];
			// Each select button moves under its rotation box, so it turns with it.
			buttons[i].transform.parent = box.transform;
			m.gameTypeAllBoxScripts[i] = box;
			m.gameTypeAllTargetObjs[i] = Kit.Go("gameTypeTarget_" + i, m.transform);
		}
		// from each type's select button Left/Right reach the arrow buttons that rotate the types (the middle one is then selected)
		foreach (tk2dUIItem select in buttons)
		{
			Kit.Sel(select).leftSelScript = m.gameTypeMenuLeftSel;
			Kit.Sel(select).rightSelScript = m.gameTypeMenuRightSel;
		}
		// Only the arcade select button and the two arrows are listed.
		m.allGameTypeMenuUIContainer = new List<UIControllerSelector> { Kit.Sel(m.gameTypeArcadeSelectBtn), m.gameTypeMenuLeftSel, m.gameTypeMenuRightSel };
	}

	static SaveSlotBehaviour SaveSlot(int number, Transform parent)
	{
		SaveSlotBehaviour slot = Kit.Add<SaveSlotBehaviour>("saveSlot_" + number, parent);
		slot.currentSlotNumber = number;
		slot.fullSlotButton = Kit.Button("fullSlot", slot.transform);
		// The full face is the button's own object, so FillSlot parents the full-slot parts under
		// the button.
		slot.fullSlot = slot.fullSlotButton.gameObject;
		return MainMenuExtras.FillSlot(slot);
	}

	static CustomCtrlSlotBehaviour CtrlSlot(int index, Transform parent)
	{
		CustomCtrlSlotBehaviour slot = OnButton<CustomCtrlSlotBehaviour>("ctrlSlot_" + index.ToString("00"), parent, (b, i) => b.button = i);
		slot.currentIndex = index;
		return slot;
	}

	static MissionButtonBehaviour MissionButton(int index, Transform parent)
	{
		MissionButtonBehaviour button = OnButton<MissionButtonBehaviour>("missionButton" + index, parent, (b, i) => b.missionBtn = i);
		button.currentIndex = index;
		// Index 0 (the tutorial) starts at level 0. After that, each map starts six levels on: 1
		// gives 1, 2 gives 7 and 5 gives 25, ending at 30.
		button.levelStartAt = index == 0 ? 0 : (index - 1) * 6 + 1;
		return button;
	}

	// A widget whose own object is its button (tk2dUIItem + selector + the widget), the rest of its fields filled.
	static T OnButton<T>(string name, Transform parent, Action<T, tk2dUIItem> wire) where T : Component
	{
		tk2dUIItem button = Kit.Button(name, parent);
		T widget = button.gameObject.AddComponent<T>();
		// wire runs before Fill, so the button field is already set when Fill runs.
		wire(widget, button);
		return Kit.Fill(widget);
	}

	// A toggle button (tk2dUIItem + tk2dUIToggleButton with its on/off state objects + selector).
	static tk2dUIItem Toggle(string name, Transform parent)
	{
		tk2dUIItem button = Kit.Button(name, parent);
		tk2dUIToggleButton toggle = button.gameObject.AddComponent<tk2dUIToggleButton>();
		// uiItem is set before Fill, so the toggle is linked to its own tk2dUIItem.
		toggle.uiItem = button;
		Kit.Fill(toggle);
		return button;
	}

	static GameObject Hidden(string name, Transform parent)
	{
		GameObject go = Kit.Go(name, parent);
		// The object is made, then deactivated before it is returned.
		go.SetActive(false);
		return go;
	}

	static void Hide(params GameObject[] objects)
	{
		// A null entry throws here, so every object passed must already exist.
		foreach (GameObject go in objects) go.SetActive(false);
	}
}
