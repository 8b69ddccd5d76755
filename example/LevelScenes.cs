// The gameplay scenes: the story levels (level_00 the tutorial, level_01..level_30), the endless maps (map_01..map_05) and the
// versus duel of MultiplayerManager ("versus", a name of our own: no code loads it). Each builder makes what the scene's scripts
// look up: the managers and their FSMs, the stage (floor, walls, spawn and target points, portals), Harry, the pools and the
// prefabs spawned from them. Art is blank (Kit.Fill).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

public static partial class LevelScenes
{
	public const string Versus = "versus";

	// Per story level: the level mode and the waves (enemy type, number, seconds after the previous wave). Levels 6, 12, .. 30 end
	// each map with a longer fight; the tutorial (0) has its own start chain and no waves.
	static readonly string[] Blobs = { "Enemy_BouncingBlob", "Enemy_BouncingBlob_leftRight", "Enemy_BouncingBlob_upDown", "Enemy_BouncingBlob_multiSplit", "Enemy_BouncingBlob_elite" };

	public static void Register()
	{
		EngineHost.RegisterScene("level_00", () => Story(0));
		for (int i = 1; i <= 30; i++) { int n = i; EngineHost.RegisterScene("level_" + n.ToString("00"), () => Story(n)); }
		for (int i = 1; i <= 5; i++) { int n = i; EngineHost.RegisterScene("map_" + n.ToString("00"), () => Endless(n)); }
		EngineHost.RegisterScene(Versus, VersusScene);
	}

	// ---------------------------------------------------------------- scenes

	static void Story(int level)
	{
		GameManager fresh = Common(level);
		if (fresh != null) { fresh.currentLevelNumber = level; fresh.currentMapNumber = (level + 5) / 6; } // as the mission map would
		LevelManager lm = Level(typeof(State_Level_init));
		lm.currentLevelMode = level == 0 ? LevelManager.levelModes.tutorialLevel : level % 6 == 0 ? LevelManager.levelModes.bossFight : LevelManager.levelModes.normal;
		lm.currentLevelNumber = level;
		lm.showDialogueAtStart = lm.showMessageBoxAtStart = lm.showCountdownAtStart = level > 0;
		HarryController harry = Harry(null, 0);
		harry.transform.position = GameObject.Find("HarrySpawnPos").transform.position;
		UIManager ui = Ui<UIManager>("_UIManager", "State_GUI_", "State_GUI_endless_", typeof(State_GUI_init));
		Button("missionBoxOkButton", ui.missionScreenMoverObj.transform).gameObject.AddComponent<CallMoveOutMissionBox>();
		// the voices of the dialogues (UIManager.showDialogue plays one per line, in turn)
		for (int i = 0; i < 2; i++)
		{
			ui.allScientistSpeechSFX.Add(Kit.Sound("scientistSpeech_" + i, ui.transform));
			ui.allHarrySpeechSFX.Add(Kit.Sound("harrySpeech_" + i, ui.transform));
		}
		// the pause and win screens: no message box on screen at the start (the pause screen's Escape waits for none), Retry's
		// confirmation box, and the keys' way along Home, Retry, Back and Next
		ui.activeMessageMenu = null;
		ui.messageMenuObj = MenuScenes.MessageMenuPrefab();
		ui.homeSelector = Kit.Sel(ui.homeButton);
		ui.retrySelector = Kit.Sel(ui.reloadButton);
		ui.backSelector = Kit.Sel(ui.pauseBackButton);
		ui.nextSelector = Kit.Sel(ui.nextButton);
		ui.inGameUIContainer = Kit.Row(false, ui.homeSelector, ui.retrySelector, ui.backSelector, ui.nextSelector);
		if (level == 0) { Tutorial(harry); return; }
		// a level of map m plays the waves of m's difficulty: 2..7 sub waves, more the later in the map
		WaveManager wm = Kit.Add<WaveManager>("_WaveManager");
		wm.allWaves = Waves("story_waves.xml", 1, 2 + (level - 1) % 6, w => (level - 1) / 6 + 1);
		wm.waveTime = 12;
		StoryParts(level, lm, ui, wm);
	}

	static void Endless(int map)
	{
		GameManager fresh = Common(map);
		if (fresh != null) { fresh.currentMapNumber = map; fresh.currentGameMode = GameManager.gameMode.endless; } // as the endless menu would
		LevelManager lm = Level(typeof(State_Level_init_endless));
		lm.currentLevelMode = LevelManager.levelModes.endless;
		HarryPrefab(lm);
		UIManager_endless ui = Ui<UIManager_endless>("_UIManager_endless", "State_GUI_endless_", null, typeof(State_GUI_endless_init));
		ui.fsmManager.GetComponentInChildren<State_GUI_endless_showingReadyMenu>().name = "state_GUI_endless_showingReadyMenu"; // CallMoveOutMissionBox finds it so
		GameObject go = Kit.Go("_EndlessManager");
		EndlessManager em = go.AddComponent<EndlessManager>();
		em.waveScript = go.AddComponent<EndlessWaves>();
		em.fsmManager = Kit.Fsm(go, typeof(State_endless_init));
		em.fsmManager.gameObject.SetActive(false);
		em.cratesPrefab = Crate("weaponCrate_endless", true).transform;
		em.scientistPrefab = Scientist().transform.parent;
		em.cratesSpawnRate = new Vector2(8, 15);
		em.cratesSpawnRateBonus = new Vector2(5, 10);
		em.goldBugSpawnRate = new Vector2(20, 40);
		em.allComboLimits = new[] { 5, 10, 20, 40 };
		em.allComboTexts = new[] { "Nice", "Great", "Awesome", "Insane" };
		// the upgrades of a run, in the order of the pause menu's icons (EndlessManager.OnGUI); the machine gun is Harry's from the start
		HarryController.weaponTypes[] weapons = { HarryController.weaponTypes.machineGun, HarryController.weaponTypes.railGun, HarryController.weaponTypes.lightningGun,
			HarryController.weaponTypes.rocketLauncher, HarryController.weaponTypes.gatlingGun, HarryController.weaponTypes.bonus };
		em.allWeaponUnlocks = weapons.Select((t, i) => new EndlessWeaponUnlocks { weaponName = t.ToString(), weaponType = t, price = 100 * i, currentLevel = Levels(i == 0 ? 1 : 0) }).ToArray();
		HarryController.powerupTypes[] powerups = { HarryController.powerupTypes.speedUp, HarryController.powerupTypes.freeze, HarryController.powerupTypes.rockets,
			HarryController.powerupTypes.bubble, HarryController.powerupTypes.bonus };
		em.allPowerupUnlocks = powerups.Select((t, i) => new EndlessPowerupUnlocks { powerupName = t.ToString(), powerupType = t, price = 150 + 50 * i, currentLevel = Levels(0) }).ToArray();
		HarryController.perkTypes[] perks = { HarryController.perkTypes.faster, HarryController.perkTypes.combo, HarryController.perkTypes.shield,
			HarryController.perkTypes.health, HarryController.perkTypes.bonus };
		em.allPerkUnlocks = perks.Select((t, i) => new EndlessPerkUnlocks { perkName = t.ToString(), perkType = t, price = 150 + 50 * i, currentLevel = Levels(0) }).ToArray();
		Kit.Fill(em);
		em.waveScript.allWaves = Waves("endless_waves.xml", 3, 3, w => w + 1);
		Kit.Fill(em.waveScript);
		foreach (string n in new[] { "weaponCrateSpawnRangeSingle", "weaponCrateSpawnRangePlayer_1", "weaponCrateSpawnRangePlayer_2" })
			Box(n, null, new Vector3(0, 500, 31), new Vector3(1000, 10, 50), true);
		EndlessExtras(map, em, ui);
	}

	// ---------------------------------------------------------------- what every gameplay scene holds

	// Returns the GameManager when this scene is played first (its inspector values are the scene's to set), else null.
	static GameManager Common(int number)
	{
		GameManager fresh = EnsureManagers();
		GameObject cam = Kit.Go("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 350, -1000);
		Camera c = cam.AddComponent<Camera>();
		c.orthographicSize = 400;
		c.farClipPlane = 2000; // the stage (z 31) is 1031 in front of the camera: Unity's default 1000 would not see it (HarryMovement.moveCharacter tests the view)
		cam.AddComponent<CameraShake>();
		cam.AddComponent<CameraBehaviour>();
		Kit.Add<SteamStats>("_SteamStats");
		Kit.Add<FlurryInitializer>("_FlurryInitializer");
		NotificationManager nm = Kit.Add<NotificationManager>("_NotificationManager");
		nm.notificationTextObj = Kit.Add<tk2dTextMesh>("notificationText", nm.transform).gameObject;
		nm.countDownTexts = new[] { "READY", "GO!" };
		Kit.Fill(nm);
		Stage();
		Pools();
		return fresh;
	}

	// Floor, walls and roof the raycasts of Harry and the enemies find by tag; the points Harry walks in from and to; the UI anchors.
	static void Stage()
	{
		Box("floor", "floor", new Vector3(0, -100, 31), new Vector3(4000, 200, 400), false);
		Box("roof", "roof", new Vector3(0, 1100, 31), new Vector3(4000, 200, 400), false);
		Box("leftWall", "wall", new Vector3(-800, 600, 31), new Vector3(200, 1200, 400), false);
		Box("rightWall", "wall", new Vector3(800, 600, 31), new Vector3(200, 1200, 400), false);
		Kit.Go("HarrySpawnPos", null, "harrySpawnPos").transform.position = new Vector3(-650, 10, 31);
		Box("HarryTargetPos", null, new Vector3(-300, 50, 31), new Vector3(20, 200, 400), true);
		Box("ZoneForFloatingEnemies", null, new Vector3(0, 600, 31), new Vector3(1200, 600, 400), true);
		foreach (string n in new[] { "allCeilingSmokes", "allBGSmokes", "middleCenterUIAnchor", "middleCenterUIAnchorOrig" }) Kit.Go(n);
	}

	static BoxCollider Box(string name, string tag, Vector3 pos, Vector3 size, bool trigger)
	{
		GameObject go = Kit.Go(name, null, tag);
		go.transform.position = pos;
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	// LevelManager with its level FSM; the portals enemies come out of (two in the roof, two in the floor).
	static LevelManager Level(Type start)
	{
		GameObject go = Kit.Go("_LevelManager");
		LevelManager lm = go.AddComponent<LevelManager>();
		lm.fsmManager = Kit.Fsm(go, States("State_Level_", null, start));
		lm.fsmManager.enabled = false; // LevelManager.Start starts it
		lm.weaponCrateSpawnRange = Box("weaponCrateSpawnRange", null, new Vector3(0, 500, 31), new Vector3(1000, 10, 50), true);
		lm.outerStageBoundaries = Box("outerStageBoundaries", null, new Vector3(0, 500, 0), new Vector3(6000, 6000, 6000), true);
		for (int i = 1; i <= 4; i++) lm.allPortalScripts.Add(Portal(i, i <= 2));
		lm.allFloorPortalScripts.AddRange(lm.allPortalScripts.Where(p => p.transform.position.y < 0));
		lm.showExtraComboTextFor = 1.5f;
		Kit.Fill(lm);
		return lm;
	}

	// A portal "portal_N": in the roof (up = down the screen) or in the floor (up = up). Enemies start behind it and move along up.
	static PortalSpawner Portal(int n, bool roof)
	{
		GameObject go = Kit.Go("portal_" + n);
		go.transform.position = new Vector3(n % 2 == 1 ? -350 : 350, roof ? 1000 : -60, 31);
		if (roof) go.transform.rotation = Quaternion.Euler(0, 0, 180);
		PortalSpawner p = go.AddComponent<PortalSpawner>();
		BoxCollider t = Kit.Add<BoxCollider>("openPortalTrigger", go.transform);
		t.size = new Vector3(300, 300, 400);
		t.transform.localPosition = Vector3.zero; // on the portal (a new child keeps its world position, the origin)
		t.isTrigger = true;
		t.enabled = false;
		p.openPortalTrigger = t.gameObject;
		p.portalLight = Kit.Add<tk2dSprite>("portalLight", go.transform).gameObject;
		Kit.Fill(p);
		// the alert circles show only while a portal is about to open (showAlertCircle); WaveManager waits while one is on
		foreach (GameObject alert in new[] { p.alertCircle, p.alertCircleArrow, p.alertCircleHard, p.alertCircleArrowHard }) alert.SetActive(false);
		return p;
	}

	// The UI manager (story or endless) with its GUI FSM: every State_GUI_* state of its kind, the init first.
	static T Ui<T>(string name, string prefix, string exclude, Type start) where T : UIManager
	{
		GameObject go = Kit.Go(name);
		T ui = go.AddComponent<T>();
		ui.fsmManager = Kit.Fsm(go, States(prefix, exclude, start));
		ui.fsmManager.enabled = false; // UIManager.Start (story) or State_endless_init starts it
		int slots = 3; // index = Harry's playerNumber (0 single, 1/2 two players)
		ui.allHealthTankScripts = Widgets<HealthTankBehaviour>(go, slots, w =>
		{
			w.allHealthTanks = Objs("healthTank", w.transform, 8);
			w.allEmptyHealthTanks = Objs("emptyHealthTank", w.transform, 8);
		});
		ui.allComboButtonScripts = Widgets<ComboButtonBehaviour>(go, slots, w => (w.comboRingObj = Kit.Go("comboRingObj", w.transform)).AddComponent<Renderer>()); // the ring's material shows the combo time
		ui.allScoreFrameScripts = Widgets<ScoreFrameBehaviour>(go, slots);
		ui.allPowerupButtons = Widgets<PowerupButtonBehaviour>(go, slots, w => (w.powerupMeterRing = Kit.Go("powerupMeterRing", w.transform)).AddComponent<Renderer>()); // the ring's material shows the meter
		ui.allAmmoBarScripts = Widgets<AmmoBarBehaviourMultiplayer>(go, slots);
		ui.allStarAchievementScripts = Widgets<StarAchievementsBehaviour>(go, 4).ToList();
		ui.levelScoreMenuBGEffectScript = Widgets<RotateMenu>(go, 1)[0];
		ui.deathScreenFadeScript = Widgets<DeathScreenFader>(go, 1)[0];
		ui.volumeCTRL = Widgets<VolumeButton>(go, 1)[0];
		ui.countdownTimerText = Kit.Add<tk2dTextMesh>("countdownTimerText", go.transform);
		ui.countdownTimerText.text = "10";
		ui.bigScientistText = Localized("bigScientistText", go.transform);
		ui.bigHarryText = Localized("bigHarryText", go.transform);
		ui.bigScientistMoverObj = Kit.Go("bigScientistMoverObj", go.transform);
		ui.bigHarryMoverObj = Kit.Go("bigHarryMoverObj", go.transform);
		Kit.Go("picture", ui.bigScientistMoverObj.transform);
		Kit.Go("picture", ui.bigHarryMoverObj.transform);
		ui.soundSFXButton = Toggle("soundSFXButton", go.transform);
		ui.musicButton = Toggle("musicButton", go.transform);
		if (ui is UIManager_endless)
		{
			UIManager_endless e = (UIManager_endless)(UIManager)ui;
			e.allNotificationScripts = Widgets<SideNotificationEndless>(go, slots);
			e.allEndlessHealthTankScripts = Widgets<HealthTankBehaviourEndless>(go, slots);
			e.upgradeMenuPlayer1 = Widgets<EndlessUpgradeMenuBehaviour>(go, 1)[0];
			e.upgradeMenuPlayer2 = Widgets<EndlessUpgradeMenuBehaviour>(go, 1)[0];
			e.pauseEndlessUpgradeMenuSingle = Widgets<EndlessUpgradeMenuBehaviour>(go, 1)[0];
			e.pauseEndlessUpgradeMenuPlayer1 = Widgets<EndlessUpgradeMenuBehaviour>(go, 1)[0];
			e.pauseEndlessUpgradeMenuPlayer2 = Widgets<EndlessUpgradeMenuBehaviour>(go, 1)[0];
			Kit.Fill(e).waveNotificationEndOfWaveNumberText.text = "0"; // EndlessWaves parses it
		}
		Kit.Fill(ui);
		return ui;
	}

	// Per-player UI widgets (health tanks, combo, score, ...): one each, filled blank.
	static W[] Widgets<W>(GameObject parent, int n, Action<W> setup = null) where W : MonoBehaviour
	{
		W[] all = new W[n];
		for (int i = 0; i < n; i++)
		{
			all[i] = Kit.Add<W>(typeof(W).Name + "_" + i, Kit.Go(typeof(W).Name + "Group_" + i, parent.transform).transform);
			if (setup != null) setup(all[i]);
			Kit.Fill(all[i]);
		}
		return all;
	}

	// n blank objects under one parent (health tanks: up to 8 on easy)
	static GameObject[] Objs(string name, Transform parent, int n)
	{
		Transform group = Kit.Go(name, parent).transform;
		return Enumerable.Range(0, n).Select(i => Kit.Go(name + "_" + i, group)).ToArray();
	}

	static TextMesh Localized(string name, Transform parent)
	{
		TextMesh t = Kit.Add<TextMesh>(name, parent);
		t.gameObject.AddComponent<I2.Loc.Localize>();
		return t;
	}

	static tk2dUIItem Toggle(string name, Transform parent)
	{
		tk2dUIItem b = Button(name, parent);
		tk2dUIToggleButton t = b.gameObject.AddComponent<tk2dUIToggleButton>();
		t.onStateGO = Kit.Go("on", b.transform);
		t.offStateGO = Kit.Go("off", b.transform);
		return b;
	}

	static tk2dUIItem Button(string name, Transform parent) { return Kit.Button(name, parent); }

	// The state types of one FSM: every FSM_GameState of the game whose name starts with prefix (not with exclude), the start first.
	static Type[] States(string prefix, string exclude, Type start)
	{
		IEnumerable<Type> rest = typeof(FSM_GameState).Assembly.GetTypes()
			.Where(t => typeof(FSM_GameState).IsAssignableFrom(t) && !t.IsAbstract && t != start && t.Name.StartsWith(prefix)
				&& (exclude == null || !t.Name.StartsWith(exclude)))
			.OrderBy(t => t.Name);
		return new[] { start }.Concat(rest).ToArray();
	}

	// ---------------------------------------------------------------- Harry

	// Harry as the prefab lays him out: the controller, movement, input and collision scripts on the root (tag Player), the main
	// body (animator + the weapon's TriggerAmmo) and the death body as children, the FSM of State_Harry_* with initialize first.
	static HarryController Harry(Transform parent, int playerNumber)
	{
		GameObject go = Kit.Go("Harry", parent, "Player");
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.center = new Vector3(0, 60, 0);
		cc.radius = 30;
		cc.height = 120;
		HarryController h = go.AddComponent<HarryController>();
		go.AddComponent<HarryMovement>();
		go.AddComponent<CheckCharacterCollisions>();
		InputManagerANS input = go.AddComponent<InputManagerANS>();
		input.harryCtrlScript = h;
		h.playerNumber = playerNumber;
		h.harryHealthLevel = 1;
		h.harryMainObj = Kit.Go("harryMainObj", go.transform);
		h.harryMainObj.AddComponent<tk2dUISpriteAnimator>();
		h.harryMainObj.AddComponent<Renderer>();
		TriggerAmmo trigger = h.harryMainObj.AddComponent<TriggerAmmo>();
		trigger.muzzleCharger = Kit.Add<tk2dUISpriteAnimator>("muzzleCharger", h.harryMainObj.transform).gameObject;
		trigger.allBulletPrefabs = new[] { "bullet_machineGun", "bullet_gatlingGun", "bullet_railGun", "bullet_rocketLauncher", "bullet_chainLightning" }
			.Select(n => Bullet(n)).ToArray();
		Kit.Fill(trigger);
		h.harryDeathObj = Kit.Go("harryDeathObj", go.transform);
		h.harryDeathObj.AddComponent<tk2dUISpriteAnimator>();
		h.fsmManager = Kit.Fsm(go, States("State_Harry_", null, typeof(State_Harry_initialize)));
		h.dashSpeedCurve = h.comboMultiGraph = AnimationCurve.Linear(0, 1, 1, 1);
		h.protectiveBubblePrefab = Effect<ProtectiveBubbleBehaviour>("protectiveBubble");
		h.punishCratePrefab = Kit.Prefab("punishCrate").transform;
		Kit.Fill(h);
		Kit.Fill(go.GetComponent<HarryMovement>());
		Kit.Fill(input);
		return h;
	}

	// Endless and versus create their Harrys from LevelManager's prefab (LevelManager.createSinglePlayer).
	static void HarryPrefab(LevelManager lm)
	{
		lm.harryPrefab = Harry(Kit.PrefabRoot(), 0).gameObject;
	}

	// ---------------------------------------------------------------- pools and prefabs

	// "_PoolManager" with the sound pools and one SpawnPool per pool name the code spawns from, each holding the prefabs the code looks up by name.
	static void Pools()
	{
		GameObject root = MenuScenes.SoundPools().gameObject;
		SpawnPool effects = Pool(root, "effects");
		foreach (string n in new[] { "Harry_TurnSmoke", "CrateSpawn", "enemy_Large_explosion", "enemy_Large_explosion_double", "enemy_Small_explosion",
			"enemy_Small_explosion_double", "Enemy_BouncingBlob_shotBlobsOnApex_landDust02", "chainLightning_electricMuzzle",
			"chainLightning_electricMuzzleDouble", "boss_01_groundContact" })
			Add(effects, Kit.Prefab(n).transform);
		SpawnPool enemies = Pool(root, "enemies");
		foreach (string n in Blobs) Add(enemies, Blob(n).transform);
		SpawnPool powerups = Pool(root, "powerups");
		foreach (string n in new[] { "pickup_coin", "pickup_timeCoin" }) Add(powerups, Pickup(n).transform);
		SpawnPool bullets = Pool(root, "bullets");
		Add(bullets, Kit.Prefab("bullet_Disc").transform);
		SpawnPool scientists = Pool(root, "scientists");
		Add(scientists, Crate("weaponCrate", false).transform);
	}

	static SpawnPool Pool(GameObject root, string name)
	{
		SpawnPool p = Kit.Add<SpawnPool>(name, root.transform);
		p.poolName = name;
		return p;
	}

	// A pool Pools() made (pools register with PoolManager only in their Awake, after the builder).
	static SpawnPool PoolNamed(string name)
	{
		return EngineHost.AllObjects.Select(o => o.GetComponent<SpawnPool>()).First(p => p != null && p.poolName == name);
	}

	static void Add(SpawnPool pool, Transform prefab)
	{
		pool.prefabList.Add(prefab);
	}

	// A blank effect prefab holding one script (filled blank).
	static Transform Effect<T>(string name) where T : MonoBehaviour
	{
		GameObject go = Kit.Prefab(name);
		Kit.Fill(go.AddComponent<T>());
		return go.transform;
	}

	// A bouncing blob: Enemy_BouncingBlob_Base on the root, its collider child (tag enemy) with the generic collider script,
	// the sprite animators and the FSM of State_Blob_* with init first.
	static GameObject Blob(string name)
	{
		Enemy_BouncingBlob_Base blob = Kit.Fill(Blob<Enemy_BouncingBlob_Base>(name, States("State_Blob_", "State_Blob_init_", typeof(State_Blob_init))));
		blob.forceSplitIntoCustomBlob = null; // splits into its own kind
		return blob.gameObject;
	}

	// A blob prefab of kind T (the boss too): the enemy collider, the FSM of the states given, blank curves.
	static T Blob<T>(string name, Type[] states) where T : Enemy_BouncingBlob_Base
	{
		GameObject go = Kit.Prefab(name);
		T blob = go.AddComponent<T>();
		blob.colliderObj = Kit.Go("collider", go.transform, "enemy");
		blob.sphereCollider = blob.colliderObj.AddComponent<SphereCollider>(); // setStageSettings sizes it per stage
		blob.sphereCollider.isTrigger = true;
		blob.colliderObj.AddComponent<EnemyMain_Settings_Gen_Collider>().enemyScript = blob;
		Kit.Fsm(go, states);
		blob.thisPrefabTrans = go.transform;
		blob.colorTint = Color.white;
		blob.airbubblePrefab = Pickup("pickup_powerupBubble");
		if (name.EndsWith("leftRight")) blob.currentBounceMode = Enemy_BouncingBlob_Base.bounceModes.leftRight;
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AnimationCurve)))
			f.SetValue(blob, AnimationCurve.Linear(0, 0, 1, 1));
		return blob;
	}

	// A pickup (coin, time coin, power-up bubble): PowerupBubbleBehaviour with an animator and a trigger collider.
	static GameObject Pickup(string name)
	{
		GameObject go = Kit.Prefab(name);
		go.tag = name == "pickup_powerupBubble" ? "pickupPowerupBubble" : "pickupCoin";
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<SphereCollider>().isTrigger = true;
		Kit.Fill(go.AddComponent<PowerupBubbleBehaviour>());
		return go;
	}

	// A bullet of Harry's weapons: its behaviour by name, a trigger collider (tag bullet), an animator and a renderer.
	static GameObject Bullet(string name)
	{
		GameObject go = Kit.Prefab(name, false);
		go.tag = "bullet";
		go.AddComponent<tk2dUISpriteAnimator>();
		go.AddComponent<Renderer>();
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = 20;
		Type t = name.Contains("machineGun") ? typeof(MachineGunBehaviour) : name.Contains("gatlingGun") ? typeof(GatlingGunBehaviour)
			: name.Contains("railGun") ? typeof(RailGunBehaviour) : name.Contains("rocketLauncher") ? typeof(RocketLauncherBehaviour) : typeof(ChainLightningBehaviour);
		BulletBehaviour b = (BulletBehaviour)Kit.AddComponent(go, t);
		b.colliderObj = c;
		Kit.Fill(b);
		return go;
	}

	static GameObject Crate(string name, bool endless)
	{
		GameObject go = Kit.Prefab(name);
		go.tag = "weaponCrate";
		go.AddComponent<BoxCollider>().isTrigger = true;
		Kit.Fill(endless ? go.AddComponent<WeaponCreate_endless>() : go.AddComponent<WeaponCrate>());
		return go;
	}

	// A scientist prefab: the root the pool spawns, Scientist_Base on its child, the FSM of State_Scientist_* under it.
	static GameObject Scientist()
	{
		GameObject root = Kit.Prefab("Scientist");
		GameObject go = Kit.Go("scientist", root.transform);
		Scientist_Base s = go.AddComponent<Scientist_Base>();
		s.fsmManager = Kit.Fsm(go, States("State_Scientist_", null, typeof(State_Scientist_init)));
		s.fsmManager.enabled = false; // initialize() starts it
		Kit.Fill(s);
		return go;
	}

	// an upgrade's level per player slot (0 single, 1 and 2 two players)
	static int[] Levels(int level) { return new[] { level, level, level }; }

	// ---------------------------------------------------------------- waves

	// Waves from a shipped XML (src/Resources): `waves` waves of `subWaves` sub waves, sub wave i of wave w playing the XML's
	// <difficulty value=difficulty(w)>.
	static WaveSettings[] Waves(string file, int waves, int subWaves, Func<int, int> difficulty)
	{
		TextAsset xml = new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, file)));
		return Enumerable.Range(0, waves).Select(w => new WaveSettings { waveName = "wave_" + (w + 1),
			allSubWaves = Enumerable.Range(0, subWaves).Select(i => new SubWaveSettings { xmlFile = xml, difficulty = difficulty(w) }).ToArray() }).ToArray();
	}

	// ---------------------------------------------------------------- tutorial and versus

	// The boot managers (GameManager, SettingsManager, SoundManager, UIControllerManager) when a scene other than mainUI is played first.
	public static GameManager EnsureManagers()
	{
		return GameObject.Find("_GameManager") == null ? MenuScenes.BootManagers() : null;
	}
}
