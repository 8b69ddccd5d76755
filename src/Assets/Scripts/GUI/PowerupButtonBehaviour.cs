/*
 * Each addToMultiMeter call fills a meter by powerupMeterAdd, clamped to 0..1. A full meter picks
 * a random power-up through Harry, starts the start and idle sounds and scales the button in.
 * Releasing the button hands the power-up to Harry and stops the idle sound.
 * callFadeOutPowerupMeter then drains the ring over a given time, and no filling happens while it
 * drains.
 */
using UnityEngine;
using System.Collections;

public class PowerupButtonBehaviour : MonoBehaviour {
	public HarryController harryCtrlScript;
	public tk2dUIItem powerupButton;
	public GameObject powerupMeterRing;
	[HideInInspector] public float currentMultiMeterValue;
	[HideInInspector] public bool powerupIsActivated;
	bool meterIsFadingOut;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a disabled button from calling
	/// callPowerup and avoids double subscriptions.
	/// </summary>
	void OnEnable() {
		powerupButton.OnRelease += callPowerup;
	}

	void OnDisable() {
		powerupButton.OnRelease -= callPowerup;
	}

	// every enemy hit fills the ring a bit, a full ring activates the power-up button
	public void addToMultiMeter() {
		if (UIManager.Instance.canAddToMultiMeter && !powerupIsActivated && !meterIsFadingOut) {
			// For example, 0.9 plus 0.25 clamps to 1.0 and activates the button.
			currentMultiMeterValue = Mathf.Clamp(currentMultiMeterValue + SettingsManager.Instance.powerupMeterAdd, 0.0f, 1.0f);
			updateMeterRing();
			if (currentMultiMeterValue >= 1.0f) {
				activatePowerup();
			}
		}
	}

	void activatePowerup() {
		powerupIsActivated = true;
		harryCtrlScript.getRandomPowerup();
		SoundManager.Instance.playSoundSFX(UIManager.Instance.powerupStartSFX);
		UIManager.Instance.currentIdleSFX = SoundManager.Instance.playSoundSFX(UIManager.Instance.powerupIdleSFX, true);
		UIManager.Instance.unhideAndScale(powerupButton.gameObject, new Vector3(1.5f, 1.5f, 1.5f), Vector3.one, 0.2f, iTween.EaseType.easeOutBack, "none", gameObject);
	}

	// releases the power-up through Harry (State_Harry_isReleasingPowerup), only with a full ring
	public void callPowerup() {
		// The flag is cleared first, so a second release does nothing until the meter fills again.
		if (powerupIsActivated) {
			powerupIsActivated = false;
			if (UIManager.Instance.currentIdleSFX != null) {
				SoundManager.Instance.despawnSound(UIManager.Instance.currentIdleSFX, "soundsSFX");
				UIManager.Instance.currentIdleSFX = null;
			}
			harryCtrlScript.callPowerupState();
		}
	}

	// the ring shows the time the power-up has left
	public void callFadeOutPowerupMeter(float duration) {
		// A new fade restarts from the current value instead of two fades writing the meter
		// together.
		StopAllCoroutines();
		StartCoroutine(fadeOutPowerupMeter(duration));
	}

	IEnumerator fadeOutPowerupMeter(float duration) {
		meterIsFadingOut = true;
		float startValue = currentMultiMeterValue;
		float lerpValue = 0.0f;
		while (lerpValue < 1.0f) {
			// lerpValue reaches 1 after about duration seconds. The last step may overshoot, but
			// Lerp clamps it and the value is then set to exactly 0.
			lerpValue += Time.deltaTime / duration;
			currentMultiMeterValue = Mathf.Lerp(startValue, 0.0f, lerpValue);
			updateMeterRing();
			yield return new WaitForEndOfFrame();
		}
		currentMultiMeterValue = 0.0f;
		updateMeterRing();
		meterIsFadingOut = false;
		SoundManager.Instance.playSoundSFX(UIManager.Instance.powerupDownSFX);
	}

	void updateMeterRing() {
		// The _Cutoff value follows the meter value.
		powerupMeterRing.GetComponent<Renderer>().material.SetFloat("_Cutoff", currentMultiMeterValue);
	}
}
