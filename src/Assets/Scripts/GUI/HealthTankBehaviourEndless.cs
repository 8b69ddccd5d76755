/*
 * Shows endless-mode health. The maximum is taken from difficulty, plus one heart when the health
 * perk is unlocked for this player, and health is clamped to it. Each slot is then set full, empty
 * or hidden through HealthTankSingle, after the same death-screen overlay handling as the arcade
 * version.
 */
using UnityEngine;

public class HealthTankBehaviourEndless : MonoBehaviour {
	public HarryController harryCtrlScript;
	public HealthTankSingle[] allHealthTankScripts;

	public void setHealthTanks(int totalTanks, int fullTanks) {
		for (int i = 0; i < allHealthTankScripts.Length; i++) {
			// Slot numbers are one-based. With 4 total and 2 full, slots 1 and 2 are full, 3 and 4
			// are empty, and the rest are switched off.
			if (i + 1 > totalTanks) {
				allHealthTankScripts[i].switchOff();
			}
			else if (i + 1 <= fullTanks) {
				allHealthTankScripts[i].turnOn();
			}
			else {
				allHealthTankScripts[i].turnOff();
			}
		}
	}

	public void updateHarryHealth(float amount) {
		harryCtrlScript.harryHealthLevel += amount;
		// Any difficulty other than easy, medium or hard keeps the base at 0, so without the perk,
		// health clamps to 0.
		int maxHearts = 0;
		if (GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.easy) {
			maxHearts = 3;
		}
		if (GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.medium) {
			maxHearts = 3;
		}
		if (GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.hard) {
			maxHearts = 1;
		}
		if (EndlessManager.Instance.isUnlocked(harryCtrlScript.playerNumber, HarryController.weaponTypes.none, HarryController.powerupTypes.none, HarryController.perkTypes.health)) {
			maxHearts += 1;
		}
		harryCtrlScript.harryHealthLevel = Mathf.Clamp(harryCtrlScript.harryHealthLevel, 0, maxHearts);
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			if (harryCtrlScript.harryHealthLevel <= 1) {
				UIManager.Instance.showDeathScreen();
				UIManager.Instance.setDeathScreenFadeSpeed(0.3f);
			}
			if (harryCtrlScript.harryHealthLevel > 1 && amount < 0) {
				UIManager.Instance.showDeathScreenAndFadeOut();
			}
			if (harryCtrlScript.harryHealthLevel >= 1 && amount > 0) {
				UIManager.Instance.hideDeathScreen();
			}
		}
		// The cast drops the fraction, so a health of 2.5 shows 2 full hearts.
		setHealthTanks(maxHearts, (int)harryCtrlScript.harryHealthLevel);
	}
}
