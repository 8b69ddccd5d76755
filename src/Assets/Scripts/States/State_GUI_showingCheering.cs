/*
 * Runs the GUI state for a beaten level. On entry it flashes a growing cheer sprite and plays the
 * cheer sound. It also makes every Harry invincible, removes his gatling gun and rail gun, stops
 * his firing, and puts him in the coin-collecting state. It then raises the static levelBeaten
 * event and opens the win menu three seconds later. Leaving the state stops both coroutines, so
 * leaving early cancels the win menu.
 */
using UnityEngine;
using System.Collections;

public class State_GUI_showingCheering : FSM_GameState {

	public delegate void CheeringEvent();
	public static event CheeringEvent levelBeaten;

	public override void onActivate() {
		StartCoroutine(animateCheerFlash());

		SoundManager.Instance.playSoundSFX(UIManager.Instance.endOfRoundCheerSFX, false, 0f, Vector3.zero);

		foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts) {
			harryCtrlScript.harryIsInvincible = true;
			harryCtrlScript.StopAllCoroutines();
			harryCtrlScript.turnSpeedUpOFF();
			harryCtrlScript.deleteFreezeIdleSound();
			//remove gatling gun & railgun
			harryCtrlScript.triggerScript.gatlingGunElementsObj.SetActive(false);
			harryCtrlScript.triggerScript.deleteRailGun();

			harryCtrlScript.inputScript.callFireTriggerIsUp();
			harryCtrlScript.inputScript.canFire = false;
			harryCtrlScript.fsmManager.changeState<State_Harry_isCollectingCoins>();
		}

		//all coins fly to harry
		if (levelBeaten != null) {
			levelBeaten();
		}

		StartCoroutine(showWinMenuAfter());
	}

	IEnumerator animateCheerFlash() {
		UIManager.Instance.cheerFlashObj.SetActive(true);

		float lerpValue = 0.0f;
		// lerpValue grows by scaled frame time, so the flash scales from 0.1 to 2 over about one
		// second of game time.
		while (lerpValue < 1.0f) {
			lerpValue += Time.deltaTime;
			float scaleVal = Mathf.Lerp(0.1f, 2.0f, lerpValue);
			UIManager.Instance.cheerFlashObj.transform.localScale = new Vector3(scaleVal, scaleVal, scaleVal);
			yield return new WaitForEndOfFrame();
		}

		UIManager.Instance.cheerFlashObj.SetActive(false);
	}

	IEnumerator showWinMenuAfter() {
		yield return new WaitForSeconds(3.0f);
		UIManager.Instance.callWinMenu();
	}

	public override void onDeactivate() {
		StopAllCoroutines();
	}
}
