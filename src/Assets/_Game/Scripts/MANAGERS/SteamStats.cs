/*
 * Holds, as one instance kept across scene loads, the achievement thresholds, running counters and
 * per-level flags, and turns them into unlocked achievement names. evaluateAchievements tests each
 * condition through checkAchievement, which adds a name to allUnlockedAchievements the first time
 * its condition holds. The counters are public and are only read here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SteamStats : MonoBehaviour {

	public static SteamStats Instance;

	[Header ("THRESHOLDS")]
	public int winsInARowTarget = 5;
	public int weaponKillsTarget = 100; // enemies killed with one weapon (or frozen)
	public int frozenFacehuggersDashedTarget = 10;
	public int levelsPerFloor = 6; // 3 stars / the combo target on every level of a floor

	[Header ("COUNTERS")]
	public int[] floor_stars = new int[6]; // per map: levels finished with 3 stars
	public int[] floor_combos = new int[6]; // per map: levels finished with the combo target
	public int totalNumWins; // wins in a row (reset when Harry dies)
	public int totalFrozenEnemiesKilled;
	public int totalMachineGunEnemiesKilled;
	public int totalLaserBeamEnemiesKilled;
	public int totalGatlingGunEnemiesKilled;
	public int totalLightingGunEnemiesKilled;
	public int totalRocketLauncherEnemiesKilled;
	public int totalFrozenFacehuggersDashed;

	// during the current level
	public bool hasPressedFireButton;
	public bool powerupHasBeenUsed;
	public bool scientistHasBeenTouched;

	[HideInInspector]
	public List<string> allUnlockedAchievements = new List<string>();

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else Destroy(gameObject);
	}

	/// <summary>
	/// The per-level win checks and the flag reset run only when levelWon is true. The counter and
	/// floor checks run on every call.
	/// </summary>
	public void evaluateAchievements(bool levelWon = false, bool b2 = false) {
		if (levelWon) {
			checkAchievement("WIN_FIRST_LEVEL", true);
			checkAchievement("WIN_LEVEL_WITHOUT_FIRING", !hasPressedFireButton);
			checkAchievement("WIN_LEVEL_WITHOUT_POWERUP", !powerupHasBeenUsed);
			checkAchievement("WIN_LEVEL_SCIENTIST_UNTOUCHED", !scientistHasBeenTouched);

			// the next level starts clean
			hasPressedFireButton = false;
			powerupHasBeenUsed = false;
			scientistHasBeenTouched = false;
		}

		// With the default target of 5, a count of five wins unlocks this.
		checkAchievement("WIN_LEVELS_IN_A_ROW", totalNumWins >= winsInARowTarget);
		checkAchievement("KILL_FROZEN_ENEMIES", totalFrozenEnemiesKilled >= weaponKillsTarget);
		checkAchievement("KILL_WITH_MACHINEGUN", totalMachineGunEnemiesKilled >= weaponKillsTarget);
		checkAchievement("KILL_WITH_LASERBEAM", totalLaserBeamEnemiesKilled >= weaponKillsTarget);
		checkAchievement("KILL_WITH_GATLINGGUN", totalGatlingGunEnemiesKilled >= weaponKillsTarget);
		checkAchievement("KILL_WITH_LIGHTNINGGUN", totalLightingGunEnemiesKilled >= weaponKillsTarget);
		checkAchievement("KILL_WITH_ROCKETLAUNCHER", totalRocketLauncherEnemiesKilled >= weaponKillsTarget);
		checkAchievement("DASH_FROZEN_FACEHUGGERS", totalFrozenFacehuggersDashed >= frozenFacehuggersDashedTarget);

		for (int i = 0; i < floor_stars.Length; i++) {
			// One name per array entry: entry 2 gives "FLOOR_02_ALL_STARS" and needs at least
			// levelsPerFloor levels, 6 by default.
			checkAchievement("FLOOR_" + i.ToString("00") + "_ALL_STARS", floor_stars[i] >= levelsPerFloor);
		}
		for (int i = 0; i < floor_combos.Length; i++) {
			checkAchievement("FLOOR_" + i.ToString("00") + "_ALL_COMBOS", floor_combos[i] >= levelsPerFloor);
		}
	}

	void checkAchievement(string achievementName, bool isReached) {
		// Conditions are rechecked on every call, so the Contains test keeps a name from being
		// added or logged twice.
		if (isReached && !allUnlockedAchievements.Contains(achievementName)) {
			allUnlockedAchievements.Add(achievementName);
			Debug.Log("Achievement unlocked: " + achievementName);
		}
	}
}
