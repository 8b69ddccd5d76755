// The story level's own parts (level_01..level_30, built by LevelScenes.Story on top of the shared level parts): what Harry's hits, the crate,
// the win screen and the level's end need that the shared builders leave blank; the boss of the boss levels (6, 12, .. 30).
using System.Linq;
using PathologicalGames;
using UnityEngine;

public static partial class LevelScenes
{
	static void StoryParts(int level, LevelManager lm, UIManager ui, WaveManager wm)
	{
		if (GameObject.Find("_GameCenterManager") == null) Kit.Add<_GameCenterManager>("_GameCenterManager"); // kept from mainUI otherwise (the win screen asks it)
		// Harry's hit sound (HarryController.updateHarryHealth picks one at random when an enemy pushes him)
		HarryController harry = GameObject.Find("Harry").GetComponent<HarryController>();
		harry.audioHarryHits.Add(Kit.Sound("audioHarryHit", harry.transform));
		// the weapon crate's sprite animators (WeaponCrate.Awake reads them; Update tests the crate's renderer against the camera)
		SpawnPool scientists = PoolNamed("scientists");
		WeaponCrate crate = scientists.prefabList.Select(t => t.GetComponent<WeaponCrate>()).First(c => c != null);
		foreach (GameObject part in new[] { crate.crateObj, crate.crateDustObj, crate.weaponSymbolObj, crate.weaponCircleObj })
			part.AddComponent<tk2dSpriteAnimator>();
		if (crate.crateObj.GetComponent<Renderer>() == null) crate.crateObj.AddComponent<Renderer>();
		// the win screen's leaderboard (it shows a copy of this prefab) and its unlock popups, hidden, each closed by its OK button
		ui.leaderBoardMenuObj = MenuScenes.PerformanceMenuPrefab();
		GameObject[] unlocks = { ui.unlockRailGunMenuObj, ui.unlockRocketLauncherMenuObj, ui.unlockLightningGunMenuObj, ui.unlockGatlingGunMenuObj, ui.unlockFreezeMenuObj, ui.unlockRocketsMenuObj, ui.unlockBossMenuObj };
		tk2dUIItem[] oks = { ui.unlockRailGunOkBtn, ui.unlockRocketLauncherOkBtn, ui.unlockLightningGunOkBtn, ui.unlockGatlingGunOkBtn, ui.unlockFreezeOkBtn, ui.unlockRocketsOkBtn, ui.unlockBossOkBtn };
		for (int i = 0; i < unlocks.Length; i++)
		{
			UnlockMenuBehaviour menu = unlocks[i].AddComponent<UnlockMenuBehaviour>();
			menu.closeButton = oks[i];
			menu.selectorScript = Kit.Sel(oks[i]);
			oks[i].transform.parent = unlocks[i].transform;
			unlocks[i].SetActive(false);
		}
		if (lm.currentLevelMode == LevelManager.levelModes.bossFight) Boss(wm);
	}

	// A boss level: one wave, the boss "Enemy_Boss_01" (PortalSpawner's name for Enemy_BouncingBlob_Boss_01) out of a roof portal.
	static void Boss(WaveManager wm)
	{
		SpawnPool enemies = PoolNamed("enemies");
		SpawnPool effects = PoolNamed("effects");
		Enemy_BouncingBlob_Boss_01 boss = Blob<Enemy_BouncingBlob_Boss_01>("Enemy_Boss_01", States("State_Boss01_", null, typeof(State_Boss01_init)));
		GameObject go = boss.gameObject;
		boss.fsmManager = go.GetComponentsInChildren<FSM_StateManager>(true)[0];
		// a big blob that takes many hits and does not split
		boss.collRadiusStage1 = 120;
		boss.energyStage1 = 40;
		boss.scorePointsStage1 = 500;
		boss.numberOfCoinsStage1 = 10;
		boss.splitInto = 0;
		boss.bossFireSFX = new[] { Kit.Sound("bossFire", go.transform) };
		boss.bossFireBlobSFX = new[] { Kit.Sound("bossFireBlob", go.transform) };
		boss.groundContactPrefab = effects.prefabList.First(t => t.name == "boss_01_groundContact");
		boss.vomitContactFirePrefab = Kit.Prefab("boss_01_vomitContactFire").transform;
		effects.prefabList.Add(boss.vomitContactFirePrefab);
		// its attacks: a ring of projectiles (State_Boss01_isSpawningBullets) and small blobs (State_Boss01_isSpawningBlobs)
		Transform projectile = Kit.Prefab("Boss_01_Projectile").transform;
		projectile.gameObject.tag = "enemyBullet";
		projectile.gameObject.AddComponent<tk2dSpriteAnimator>();
		projectile.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		Kit.Fill(projectile.gameObject.AddComponent<EnemyBullet_SimpleProjectile>());
		Transform smallBlob = Blob("Boss_01_BouncingBlob").transform;
		boss.allBossBulletSpawners = new[] { Spawner("bossBulletSpawner", boss, projectile) };
		boss.allBulletSpawners = boss.allBossBulletSpawners; // the bullet attack ends when the first one has shot bulletsAmount
		boss.allBlobSpawners = new[] { Spawner("bossBlobSpawner", boss, smallBlob) };
		Kit.Fill(boss);
		boss.forceSplitIntoCustomBlob = null;
		enemies.prefabList.Add(go.transform);
		enemies.prefabList.Add(projectile);
		enemies.prefabList.Add(smallBlob);
		TextAsset xml = new TextAsset("<waves><difficulty value=\"1\"><option><spawn portals=\"1,2\" spawnMinMax=\"1,1\" distBetweenEnemies=\"0\" repeatWave=\"1\""
			+ " repeatWaveAfterDist=\"0\" enemyType=\"Enemy_Boss_01\" stageSize=\"1\" spawnDir=\"1\"/></option></difficulty></waves>");
		wm.allWaves = new[] { new WaveSettings { waveName = "boss", allSubWaves = new[] { new SubWaveSettings { xmlFile = xml, difficulty = 1 } } } };
	}

	static EnemyBulletSpawner Spawner(string name, Enemy_BouncingBlob_Boss_01 boss, Transform bullet)
	{
		EnemyBulletSpawner s = Kit.Add<EnemyBulletSpawner>(name, boss.transform);
		s.enemyBaseScript = boss;
		s.bulletPrefabTrans = bullet;
		s.bulletsDamage = 1;
		s.bulletsSpeed = 600;
		s.bulletPrefabStageSize = 1;
		return s;
	}
}
