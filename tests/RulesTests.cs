using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, in the classes written for issues 5-7 (FSM_StateManager, LevelManager, RandFuncs, EndlessAchievements,
// ScoreFrameBehaviour, PowerupButtonBehaviour, EnemyMain_Settings_Gen_Collider), played through the example's scenes.
public class RulesTests : GameTest
{
	// ---------------------------------------------------------------- FSM

	[Fact]
	public void MainMenuFsm_EntersItsStartState_AndFollowsTheStatesChanges()
	{
		StartGame();
		Run(0.5f);
		// State_mainGUI_init is the start state; it changes to the entrance portal from inside onActivate, and that change wins
		Assert.Equal("State_mainGUI_showEntrancePortal", StateOf("mainMenu"));
		// Every other state component is disabled; only the current one runs.
		AssertOnlyCurrentStateEnabled();

		MainMenuBehaviour menu = MainMenuBehaviour.Instance;
		Run(1f); // the portal's buttons take keys a second after it shows
		Press(KeyCode.Return); // the portal's enter button opens the doors, whose tween end calls changeState
		Run(2f);
		Assert.Equal("State_mainGUI_showGameTypeMenu", StateOf("mainMenu"));
		Assert.True(menu.gameTypeMenuObj.activeSelf);
		AssertOnlyCurrentStateEnabled();

		Press(KeyCode.Escape); // back: the game-type menu moves out, onDeactivate hides it, the portal state is entered again
		Run(2f);
		Assert.Equal("State_mainGUI_showEntrancePortal", StateOf("mainMenu"));
		Assert.False(menu.gameTypeMenuObj.activeSelf);
		AssertOnlyCurrentStateEnabled();
	}

	static void AssertOnlyCurrentStateEnabled()
	{
		FSM_StateManager fsm = GameObject.Find("mainMenu").GetComponentInChildren<FSM_StateManager>();
		FSM_GameState[] enabled = fsm.GetComponentsInChildren<FSM_GameState>(true).Where(s => s.enabled).ToArray();
		// The enabled list must hold exactly the current state, so a state left enabled after a
		// change fails here.
		Assert.Equal(new[] { fsm.currentState }, enabled);
	}

	// ---------------------------------------------------------------- LevelManager and its services

	[Fact]
	public void Combo_CountsEachKill_ResetsOnDemandAndWhenItsTimeRunsOut()
	{
		HarryController harry = StartEndlessMap();
		ComboButtonBehaviour comboButton = UIManager.Instance.allComboButtonScripts[harry.playerNumber];

		// Three kills within the combo time build a combo of three.
		for (int i = 0; i < 3; i++) LevelManager.Instance.updateComboCounter(harry);
		Assert.Equal(3, harry.currentCombo);
		Assert.Equal(3, harry.currentHighestCombo);
		Assert.Equal("3x", comboButton.comboNotificationText.text);

		LevelManager.Instance.resetComboCounter(harry, true);
		Assert.Equal(0, harry.currentCombo);
		Assert.Equal(3, harry.currentHighestCombo); // the best combo of the level stays
		Assert.Equal("1x", comboButton.comboNotificationText.text);

		// a new combo starts from one, and drops when no kill comes within the combo time
		LevelManager.Instance.updateComboCounter(harry);
		Assert.Equal(1, harry.currentCombo);
		// The combo time plus half a second of margin, with no kill in between.
		Run(GameManager.Instance.currentComboTime + 0.5f);
		Assert.Equal(0, harry.currentCombo);
		Assert.Equal(3, harry.currentHighestCombo);
	}

	[Fact]
	public void VincibleEnemies_AreTheLiveOnesOutsidePortals()
	{
		StartEndlessMap();
		Enemy_BouncingBlob_Base inField = SpawnBlob(new Vector3(-100, 400, 31), 2, false);
		Enemy_BouncingBlob_Base inPortal = SpawnBlob(new Vector3(0, 400, 31), 2, true);
		Enemy_BouncingBlob_Base dead = SpawnBlob(new Vector3(100, 400, 31), 2, false);
		// The blobs run for a tenth of a second before one is killed.
		Run(0.1f);
		dead.callEnemyDestruction(false, false, null);

		List<GameObject> vincible = LevelManager.Instance.getAllVincibleEnemies(false, null);
		Assert.Contains(inField.gameObject, vincible);
		Assert.DoesNotContain(inPortal.gameObject, vincible);
		Assert.DoesNotContain(dead.gameObject, vincible);
		Assert.Equal(1, vincible.Count(g => g == inField.gameObject)); // one entry per enemy, not per collider
		// The second argument leaves that object out of the list.
		Assert.DoesNotContain(inField.gameObject, LevelManager.Instance.getAllVincibleEnemies(false, inField.gameObject));
		Assert.Empty(LevelManager.Instance.getAllVincibleEnemies(true, null)); // friendly ones carry a marine: none here
	}

	// ---------------------------------------------------------------- HUD widgets and the enemy collider

	[Fact]
	public void Score_IsMultipliedByTheCombo_WhenAsked()
	{
		HarryController harry = StartEndlessMap();
		ScoreFrameBehaviour frame = UIManager.Instance.allScoreFrameScripts[harry.playerNumber];
		int start = harry.currentLevelScore;

		UIManager.Instance.updateScoreText(harry, 10, true); // no combo yet: plain points
		Assert.Equal(start + 10, harry.currentLevelScore);

		for (int i = 0; i < 3; i++) LevelManager.Instance.updateComboCounter(harry);
		UIManager.Instance.updateScoreText(harry, 10, true);
		// With a combo of 3, the 10 points count 10 × 3 = 30, so the total is 10 + 30 = 40 above
		// the start.
		Assert.Equal(start + 40, harry.currentLevelScore);
		UIManager.Instance.updateScoreText(harry, 10, false);
		// Asked without the combo, the plain 10 is added: 50.
		Assert.Equal(start + 50, harry.currentLevelScore);
		Assert.Equal(UIManager.Instance.getFormattedScoreText(start + 50), frame.scoreText.text);
	}

	[Fact]
	public void PowerupMeter_FillsWithHits_AndFiresOnlyWhenFull()
	{
		HarryController harry = StartEndlessMap();
		PowerupButtonBehaviour button = UIManager.Instance.allPowerupButtons[harry.playerNumber];
		// Four hits fill the meter: 4 × 0.25 = 1.
		SettingsManager.Instance.powerupMeterAdd = 0.25f;
		// customCtrls[3] is the power-up key.
		KeyCode powerupKey = GameManager.Instance.customCtrls[3].key;
		// the speed-up is the one power-up bought for this run (a single player's upgrades are in slot 1)
		EndlessManager.Instance.allPowerupUnlocks.First(p => p.powerupType == HarryController.powerupTypes.speedUp).currentLevel[1] = 1;

		Press(powerupKey); // an empty meter fires nothing
		Assert.False(harry.speedUpPowerupIsOn);

		for (int i = 0; i < 3; i++) UIManager.Instance.addToMultiMeter(harry);
		Assert.Equal(0.75f, button.currentMultiMeterValue, 3);
		Assert.False(button.powerupIsActivated);
		UIManager.Instance.addToMultiMeter(harry);
		Assert.Equal(1f, button.currentMultiMeterValue, 3);
		Assert.True(button.powerupIsActivated);

		Press(powerupKey); // a full meter fires the power-up through Harry once, then drains
		Assert.False(button.powerupIsActivated);
		Assert.True(harry.speedUpPowerupIsOn);
		// The speed-up's full duration plus half a second, after which the meter reads empty.
		Run(SettingsManager.Instance.speedUpDurationTotal + 0.5f);
		Assert.Equal(0f, button.currentMultiMeterValue);
		UIManager.Instance.addToMultiMeter(harry); // drained, it fills again
		Assert.Equal(0.25f, button.currentMultiMeterValue, 3);
	}

	[Fact]
	public void Enemy_HitByABulletThroughItsCollider_LosesEnergyThenDies()
	{
		HarryController harry = StartEndlessMap();
		// the rail gun's beam hurts only through the enemy's collider (its own OnTriggerEnter does nothing)
		harry.currentWeaponType = HarryController.weaponTypes.railGun;
		harry.triggerScript.getSettingsManagerSettings();
		// Set after the weapon settings are read, so the settings do not overwrite it.
		harry.triggerScript.damagePower = 2;
		Enemy_BouncingBlob_Base blob = SpawnBlob(new Vector3(300, 400, 31), 4, false);
		Run(0.1f);
		float energy = blob.currentEnergyLevel;
		int score = harry.currentLevelScore;

		FireBeamAt(harry, blob, 1f / 60); // the beam's first touch shocks at once
		Assert.Equal(energy - 2, blob.currentEnergyLevel);
		Assert.False(blob.isDead);

		// staying in the beam, the enemy is shocked once per shock rate until it dies
		float shockRate = SettingsManager.Instance.railGunShockRateTotal;
		// Half a shock rate after the first shock brings no second one.
		FireBeamAt(harry, blob, shockRate * 0.5f);
		Assert.Equal(energy - 2, blob.currentEnergyLevel);
		// The loop ends as soon as the blob dies, so 2.5 rates is an upper bound.
		FireBeamAt(harry, blob, shockRate * 2.5f);
		Assert.True(blob.isDead);
		Assert.False(blob.colliderObj.activeSelf);
		Assert.Equal(1, harry.currentCombo); // the kill counts for the combo and the score
		Assert.Equal(score + blob.scorePoints, harry.currentLevelScore);
	}

	// Harry's rail-gun beam kept on the blob for some seconds (the beam follows Harry's muzzle: put it back on the blob each frame)
	static void FireBeamAt(HarryController harry, Enemy_BouncingBlob_Base blob, float seconds)
	{
		if (harry.triggerScript.railGunInstance == null) harry.triggerScript.createBullet();
		// One frame per sixtieth of a second. The loop stops once the blob is dead, so its
		// collider is not moved afterwards.
		for (float t = 0; t < seconds && !blob.isDead; t += 1f / 60)
		{
			harry.triggerScript.railGunInstance.transform.position = blob.colliderObj.transform.position;
			EngineHost.Step();
		}
	}

	// ---------------------------------------------------------------- helpers

	// map_01 as the game-type menu leaves it (endless, one player), played through the ready menu (fire) and the countdown
	HarryController StartEndlessMap()
	{
		StartGame("map_01");
		// Mode and players are set before the first Run, so the level reads them when it starts.
		GameManager.Instance.currentGameMode = GameManager.gameMode.endless;
		GameManager.Instance.currentPlayers = GameManager.players.singlePlayer;
		Run(2f);
		Assert.Equal("State_GUI_endless_showingReadyMenu", UIManager.Instance.fsmManager.currentState.GetType().Name);
		// The fire key, customCtrls[2], leaves the ready menu.
		Press(GameManager.Instance.customCtrls[2].key);
		// At most 600 frames, 10 seconds at 60 per second, for the countdown to end.
		for (int i = 0; i < 600 && UIManager.Instance.fsmManager.currentState.GetType() != typeof(State_GUI_endless_updateGUI); i++) EngineHost.Step();
		Assert.Equal("State_GUI_endless_updateGUI", UIManager.Instance.fsmManager.currentState.GetType().Name);
		HarryController harry = LevelManager.Instance.harryCtrlScript;
		Assert.NotNull(harry);
		return harry;
	}

	// a blob from the enemies pool, started as the game starts split blobs (out of a portal) or portal blobs
	static Enemy_BouncingBlob_Base SpawnBlob(Vector3 pos, int stage, bool fromPortal)
	{
		Transform prefab = PoolManager.Pools["enemies"].prefabs["Enemy_BouncingBlob"];
		Enemy_BouncingBlob_Base blob = PoolManager.Pools["enemies"].Spawn(prefab, pos, Quaternion.identity).GetComponent<Enemy_BouncingBlob_Base>();
		// A scale of one, the given stage, and whether it comes out of a portal.
		blob.initialize(new Vector3(1, 1, 1), stage, fromPortal);
		return blob;
	}
}
