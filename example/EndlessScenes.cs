// What only the endless maps (map_01..map_05) hold beyond the shared parts of LevelScenes.Endless: the inspector values of
// EndlessManager the shipped scenes play with (ready menu and countdown on, the background music), the two players' spawn
// points, the gold bug (the chest blob EndlessManager.spawnGoldBug sends through a floor portal), the weapon crate's sprite
// animators.
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

public static partial class LevelScenes
{
	static void EndlessExtras(int map, EndlessManager em, UIManager_endless ui)
	{
		if (GameObject.Find("_GameCenterManager") == null) Kit.Add<_GameCenterManager>("_GameCenterManager"); // kept from mainUI otherwise
		em.showReadyMenu = true;
		em.showCountdown = true;
		em.allBGAudioClips = new[] { Kit.Sound("endlessMusic", em.transform) };
		// the two players come in from both sides (State_endless_init, two players)
		Kit.Go("HarrySpawnPos_01").transform.position = new Vector3(-650, 10, 31);
		Kit.Go("HarrySpawnPos_02").transform.position = new Vector3(650, 10, 31);
		Box("HarryTargetPos_01", null, new Vector3(-300, 50, 31), new Vector3(20, 200, 400), true);
		Box("HarryTargetPos_02", null, new Vector3(300, 50, 31), new Vector3(20, 200, 400), true);
		SpawnPool enemies = PoolNamed("enemies");
		enemies.prefabList.Add(Blob("Enemy_BouncingBlob_chest").transform);
		WeaponCrate crate = em.cratesPrefab.GetComponent<WeaponCrate>();
		foreach (GameObject part in new[] { crate.crateObj, crate.crateDustObj, crate.weaponSymbolObj, crate.weaponCircleObj })
			part.AddComponent<tk2dSpriteAnimator>();
		// Harry's hit sound (HarryController.updateHarryHealth picks one at random)
		HarryController harry = GameObject.Find("_LevelManager").GetComponent<LevelManager>().harryPrefab.GetComponent<HarryController>();
		if (harry.audioHarryHits.Count == 0) harry.audioHarryHits.Add(Kit.Sound("audioHarryHit", harry.transform));
		harry.shieldAnim.gameObject.SetActive(false); // the shield perk's bubble, on once bought (UpgradeIconEndless)
		// two players: the zone tagged reviveColl by each Harry (moved behind a downed one); the other's HarryReviveColl there lets his
		// fire key kick (State_Harry_isShooting), as close as the revive button shows (EndlessManager.minDistForReviveButton)
		GameObject revive = harry.reviveCollider.gameObject;
		harry.reviveCollider.enabled = false; // Fill's placeholder
		revive.tag = "reviveColl";
		BoxCollider reviveZone = revive.AddComponent<BoxCollider>();
		reviveZone.isTrigger = true;
		reviveZone.center = new Vector3(0, 60, 0);
		reviveZone.size = new Vector3(em.minDistForReviveButton, 120, 50);
		harry.reviveCollider = reviveZone;
		revive.AddComponent<HarryReviveColl>().harryCtrlScript = harry;
		ui.activeMessageMenu = null; // the message box on screen, none at the start (the pause screen's Escape waits for none)
		// the end screen (EndlessWinMenu) and the leaderboard it opens
		ui.winMenuScript = Kit.Fill(Kit.Add<EndlessWinMenu>("endlessWinMenu", ui.transform));
		ui.endlessLeaderboardPrefab = MenuScenes.EndlessLeaderboardPrefab();
		// its rank effect, hidden until the rank is in, plays when shown (tk2d's Play Automatically); Retry's confirmation box;
		// the keys' way along Home, Retry and the leaderboard button (Back: the pause screen's)
		ui.winMenuScript.rankEffect.gameObject.SetActive(false);
		ui.winMenuScript.rankEffect.Play();
		ui.messageMenuObj = MenuScenes.MessageMenuPrefab();
		ui.winEndEndlessHomeSelector = Kit.Sel(ui.homeButton);
		ui.winEndEndlessRetrySelector = Kit.Sel(ui.reloadButton);
		ui.winEndEndlessBackSelector = Kit.Sel(ui.pauseBackButton);
		ui.winEndEndlessMenuSelectors = Kit.Row(false, ui.winEndEndlessHomeSelector, ui.winEndEndlessRetrySelector, Kit.Sel(ui.winMenuScript.leaderboardButton));
		// the pause screen's upgrade menus (one player; players 1 and 2): an icon per upgrade of EndlessManager, in its order
		UpgradeMenu(ui.pauseEndlessUpgradeMenuSingle, 1, em);
		UpgradeMenu(ui.pauseEndlessUpgradeMenuPlayer1, 1, em);
		UpgradeMenu(ui.pauseEndlessUpgradeMenuPlayer2, 2, em);
		ui.pauseEndlessMenuSelectors = Kit.Row(false, ui.pauseEndlessUpgradeMenuSingle.allUpgradeIcons);
		// two players: UIControllerManager moves player 2 along player 1's selector links, so their menus have none and the keys move
		// by position (UIControllerManager.selectNext) on a UI camera's screen: player 1's row above, player 2's below, each done button under it
		Camera uiCam = Kit.Add<Camera>("uiCamera", ui.transform);
		uiCam.orthographicSize = 400;
		ui.pauseEndlessMenuSelectorsPlayer1 = SplitMenu(ui.pauseEndlessUpgradeMenuPlayer1, uiCam.transform, 200);
		ui.pauseEndlessMenuSelectorsPlayer2 = SplitMenu(ui.pauseEndlessUpgradeMenuPlayer2, uiCam.transform, -100);
		ui.pauseEndlessPlayer1DoneSel = Kit.Sel(ui.pauseEndlessUpgradeMenuPlayer1.doneButton);
		ui.pauseEndlessPlayer2DoneSel = Kit.Sel(ui.pauseEndlessUpgradeMenuPlayer2.doneButton);
	}

	static List<UIControllerSelector> SplitMenu(EndlessUpgradeMenuBehaviour menu, Transform uiCam, float y)
	{
		menu.transform.parent.parent = uiCam;
		for (int i = 0; i < menu.allUpgradeIcons.Length; i++)
			menu.allUpgradeIcons[i].transform.position = new Vector3(-600 + 70 * i, y, 0);
		menu.doneButton.transform.position = new Vector3(0, y - 120, 0);
		return menu.allUpgradeIcons.Select(Kit.Sel).Append(Kit.Sel(menu.doneButton)).ToList();
	}

	// An upgrade menu: each icon a button with the endless icon selector (selecting it shows its info box, Return on it buys),
	// its info box with the purchase button, the locked/unlocked looks and the purchase effect.
	static void UpgradeMenu(EndlessUpgradeMenuBehaviour menu, int player, EndlessManager em)
	{
		menu.playerNumber = player;
		var types = em.allWeaponUnlocks.Select(u => (u.weaponName, u.weaponType, HarryController.powerupTypes.none, HarryController.perkTypes.none))
			.Concat(em.allPowerupUnlocks.Select(u => (u.powerupName, HarryController.weaponTypes.none, u.powerupType, HarryController.perkTypes.none)))
			.Concat(em.allPerkUnlocks.Select(u => (u.perkName, HarryController.weaponTypes.none, HarryController.powerupTypes.none, u.perkType)));
		menu.allUpgradeIcons = types.Select(t =>
		{
			GameObject go = Kit.Go("upgradeIcon_" + t.Item1, menu.transform);
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIControllerSelectorEndlessUpgradeIcons>();
			UpgradeIconEndless icon = go.AddComponent<UpgradeIconEndless>();
			icon.button = go.AddComponent<tk2dUIItem>();
			icon.weaponType = t.Item2;
			icon.powerupType = t.Item3;
			icon.perkType = t.Item4;
			icon.infoBox = Kit.Fill(Kit.Add<EndlessUpgradeMenuInfoBox>("infoBox", go.transform));
			icon.bonusBoxLocked = Kit.Fill(Kit.Add<EndlessUpgradeMenuInfoBox>("bonusBoxLocked", go.transform));
			icon.bonusBoxUnlocked = Kit.Fill(Kit.Add<EndlessUpgradeMenuInfoBox>("bonusBoxUnlocked", go.transform));
			return Kit.Fill(icon);
		}).ToArray();
		menu.noMoneyWarningText.transform.parent = Kit.Go("noMoneyWarning", menu.transform).transform; // fadeOutNoMoneyMessage hides its parent
		menu.noMoneyWarningText.gameObject.AddComponent<Renderer>();
	}
}
