/*
 * Shows one player's health as rows of full and empty tank objects, and clamps the controller's
 * harryHealthLevel to between 0 and GameManager.totalHealthTanks. setHarryHealth sets an absolute
 * value and, in single player, moves the row's parent according to the tank count.
 * updateHarryHealth applies a change and drives the death-screen overlay. Both methods end in
 * setHealthTanks, which rebuilds tank visibility and, in single-player arcade, schedules the death
 * menu once health reaches zero.
 */
using UnityEngine;

public class HealthTankBehaviour : MonoBehaviour {
	public HarryController harryCtrlScript;
	public GameObject[] allHealthTanks;
	public GameObject[] allEmptyHealthTanks;

	public void setHarryHealth(float amount) {
		harryCtrlScript.harryHealthLevel = amount;
		// For example, with 3 tanks, setting 5 gives 3 and setting -1 gives 0.
		harryCtrlScript.harryHealthLevel = Mathf.Clamp(harryCtrlScript.harryHealthLevel, 0, (int)GameManager.Instance.totalHealthTanks);
		// The cast drops the fraction, so a health of 2.5 shows 2 full tanks.
		setHealthTanks((int)harryCtrlScript.harryHealthLevel);
		Transform healthTankParent = allHealthTanks[0].transform.parent;
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			// The parent's x steps down by about 25 for each extra tank. Counts outside 1 to 8,
			// and all multiplayer games, leave its position unchanged.
			switch ((int)GameManager.Instance.totalHealthTanks) {
			case 1:
				healthTankParent.localPosition = new Vector3(235, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			case 2:
				healthTankParent.localPosition = new Vector3(208, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			case 3:
				healthTankParent.localPosition = new Vector3(183, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			case 4:
				healthTankParent.localPosition = new Vector3(158, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			case 5:
				healthTankParent.localPosition = new Vector3(133, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			case 6:
				healthTankParent.localPosition = new Vector3(110, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			case 7:
				healthTankParent.localPosition = new Vector3(85, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			case 8:
				healthTankParent.localPosition = new Vector3(62, healthTankParent.localPosition.y, healthTankParent.localPosition.z);
				break;
			}
		}
	}

	public void updateHarryHealth(float amount) {
		harryCtrlScript.harryHealthLevel += amount;
		harryCtrlScript.harryHealthLevel = Mathf.Clamp(harryCtrlScript.harryHealthLevel, 0, (int)GameManager.Instance.totalHealthTanks);
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			// At a health of 1 or less the overlay stays up with a slow 0.3 fade. Damage that
			// leaves more than 1 flashes the overlay and fades it out. Healing to 1 or more hides
			// it, so healing to exactly 1 first shows the overlay and then hides it in the same
			// call.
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
		setHealthTanks((int)harryCtrlScript.harryHealthLevel);
	}

	public void setHealthTanks(int numberOfTanks) {
		// The death menu is scheduled only when the GUI state machine is not already in the
		// dead-screen or smoke state, which keeps repeated zero-health updates from scheduling it
		// again while either state is current.
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer && numberOfTanks <= 0 && GameManager.Instance.currentGameMode == GameManager.gameMode.arcade
		    && UIManager.Instance.fsmManager.currentState.GetType() != typeof(State_GUI_showingHarryDeadScreen) && UIManager.Instance.fsmManager.currentState.GetType() != typeof(State_GUI_showingSmoke)) {
			StartCoroutine(UIManager.Instance.callHarryDeathMenuAfter(0.3f));
		}
		// Every slot is cleared first, then full tanks are enabled up to numberOfTanks and empty
		// tanks up to totalHealthTanks. Filled slots therefore have both objects active, and both
		// arrays must hold at least totalHealthTanks entries.
		for (int i = 0; i < allHealthTanks.Length; i++) {
		
			allHealthTanks[i].SetActive(false);
			allEmptyHealthTanks[i].SetActive(false);
		}
		for (int i = 0; i < numberOfTanks; i++) {
			allHealthTanks[i].SetActive(true);
		}
		for (int i = 0; i < (int)GameManager.Instance.totalHealthTanks; i++) {
			
			allEmptyHealthTanks[i].SetActive(true);
		}
		
		// On hard arcade, all tanks are hidden after the rebuild, so no health row is shown at
		// all.
		if (GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.hard && GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) {
			for (int i = 0; i < allHealthTanks.Length; i++) {
				
				allHealthTanks[i].SetActive(false);
				allEmptyHealthTanks[i].SetActive(false);
			}
		}
	}
}
