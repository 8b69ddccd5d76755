/*
 * Drives one player's combo HUD in multiplayer: a ring meter, an "Nx" label and a piston bar that
 * fills as the player's combo approaches MultiplayerManager.maxCombo. updateCombo refills the
 * meter, rescales the label and resizes the piston. Reaching the cap sets the controller's
 * comboIsActivated. Update drains the meter while no freeze is on and a controller has been
 * assigned. When the meter runs out, hideComboBar(false) zeroes the combo without the steam
 * effects. A separate set of punish icons is matched by name to the controller's current punish
 * power and slid in and out through UIManager.moveMenu.
 */
using UnityEngine;
using System.Collections;

public class ComboButtonBehaviourMultiplayer : MonoBehaviour {
	/// <summary>
	/// The side chooses which collider edge the piston front snaps to in updatePiston.
	/// </summary>
	public enum side {
		left,
		right
	}
	public side currentSide = side.left;
	public HarryController harryCtrlScript;
	public GameObject[] allPunishIcons;
	public tk2dSpriteAnimator comboFrozenAnim;
	public tk2dUISpriteAnimator comboNotificationFlash;
	public tk2dTextMesh comboNotificationText;
	public ParticleSystem comboActivatedParticles;
	public GameObject comboRingObj;
	/// <summary>
	/// The x scale of this object holds the piston fill as a percentage, and its collider bounds
	/// place the piston front.
	/// </summary>
	public GameObject pistonCTRLObj;
	public GameObject pistonFrontObj;
	public GameObject pistonGlowObj;
	public GameObject pistonCurrentActive;
	public GameObject pistonCurrentInActive;
	public GameObject pistonGlowRedObj;
	public GameObject pistonActivatedGlowObj;
	public tk2dSpriteAnimator pistonSteamAnim;
	[HideInInspector] public float comboStartTime;
	[HideInInspector] public float newComboTextScaleValue;
	public float comboMaxScale = 1.5f;
	public float comboScaleAdd = 0.02f;
	public float comboMaxRotate = 30.0f;
	[HideInInspector] public float currentComboMeterValue;
	[HideInInspector] public int harryExcitedSFXIndex;
	

	void Update () {
		// harryCtrlScript stays null until the first updateCombo, so nothing drains or glows
		// before the first hit.
		if (!LevelManager.Instance.freezeIsOn && harryCtrlScript != null) {
			updateComboMeter();
			// The glow follows the powerup button every unfrozen frame, so glow changes made in
			// updatePiston or hideComboBar last only until the next Update.
			if (harryCtrlScript.inputScript.powerupIsPressed) {
				pistonGlowObj.SetActive(true);
			}
			else {
				pistonGlowObj.SetActive(false);
			}
		}
		if (LevelManager.Instance.freezeIsOn) {
			comboFrozenAnim.gameObject.SetActive(true);
		}
		else {
			comboFrozenAnim.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Unlike the single-player version, there is no slide-in here: every hit plays the counter
	/// sound, tilts the label and resizes the piston.
	/// </summary>
	public void updateCombo(HarryController inputHarryCtrlScript, int comboValue) {
		harryCtrlScript = inputHarryCtrlScript;
		comboStartTime = Time.timeSinceLevelLoad;
		comboNotificationText.text = comboValue.ToString()+"x";
		comboNotificationText.color = new Color(comboNotificationText.color.r, comboNotificationText.color.g, comboNotificationText.color.b, 1);
		comboNotificationText.gameObject.SetActive(true);
		newComboTextScaleValue = 1.0f;
		comboNotificationText.gameObject.transform.localScale = new Vector3(newComboTextScaleValue, newComboTextScaleValue, newComboTextScaleValue);
		currentComboMeterValue = 1.0f;
		comboRingObj.GetComponent<Renderer>().material.SetFloat("_Cutoff", currentComboMeterValue);
		updateComboText(comboValue);
		updatePiston();
	}

	void updatePiston() {
		// The fill comes from the controller's currentCombo, not from comboValue. With maxCombo
		// 10, a combo of 4 gives 40, a combo of 15 is clamped to 10 and gives 100, and negative
		// combos give 0.
		var clampValue = Mathf.Clamp(harryCtrlScript.currentCombo, 0, MultiplayerManager.Instance.maxCombo);
		var newPistonScaleValue = (float)clampValue/MultiplayerManager.Instance.maxCombo*100f;
		// Particles are only ever hidden here. They are switched on in hideComboBar when effects
		// are requested.
		if (clampValue >= MultiplayerManager.Instance.maxCombo) {
			harryCtrlScript.comboIsActivated = true;
			pistonGlowObj.SetActive(true);
		}
		else {
			comboActivatedParticles.gameObject.SetActive(false);
		}
		// Only x carries the fill; y and z stay fixed at 100.
		pistonCTRLObj.transform.localScale = new Vector3(newPistonScaleValue, 100f, 100f);
		// On the left side the front follows the collider's right edge, and on the right side its
		// left edge; the front keeps its own y and z.
		if (currentSide == side.left) {
			pistonFrontObj.transform.position = new Vector3(pistonCTRLObj.GetComponent<Collider>().bounds.max.x, pistonFrontObj.transform.position.y, pistonFrontObj.transform.position.z);
		}
		else {
			pistonFrontObj.transform.position = new Vector3(pistonCTRLObj.GetComponent<Collider>().bounds.min.x, pistonFrontObj.transform.position.y, pistonFrontObj.transform.position.z);
		}
	}

	void updateComboText(int comboValue) {
		SoundManager.Instance.playSoundSFX(UIManager.Instance.comboCounterSFX);
		this.comboNotificationText.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-this.comboMaxRotate, this.comboMaxRotate)));
		newComboTextScaleValue = Mathf.Clamp(1.0f + comboScaleAdd*comboValue, 1.0f, comboMaxScale);
		comboNotificationText.gameObject.transform.localScale = new Vector3(newComboTextScaleValue, newComboTextScaleValue, newComboTextScaleValue);
	}

	public void updateComboMeter() {
		// The guard stops draining once the meter reaches zero. As a result, hideComboBar(false)
		// fires once per depletion, until updateCombo refills the meter.
		if (currentComboMeterValue > 0) {
			float meterDecreaseAmount = (1.0f/GameManager.Instance.currentComboTime)*Time.deltaTime;
			currentComboMeterValue -= meterDecreaseAmount;
			comboRingObj.GetComponent<Renderer>().material.SetFloat("_Cutoff", currentComboMeterValue);
			// This uses the same shrink as single-player: 1.3 times the base scale at a full meter
			// and 0.3 times at empty.
			float newScaleValue = newComboTextScaleValue*(currentComboMeterValue+0.3f);
			comboNotificationText.gameObject.transform.localScale = new Vector3(newScaleValue, newScaleValue, newScaleValue);
			if (currentComboMeterValue <= 0) {
				hideComboBar(false);
			}
		}
	}

	void showComboText() {
		comboNotificationFlash.Sprite.color = Color.white;
		comboNotificationFlash.gameObject.SetActive(true);
		comboNotificationFlash.Play();
		// The handler removes itself, so the white flash plays once and hides.
		comboNotificationFlash.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
			comboNotificationFlash.gameObject.SetActive(false);
			comboNotificationFlash.AnimationCompleted = null;
		};
	}

	/// <summary>
	/// showEffects defaults to true. The meter timeout passes false, so particles, steam and glow
	/// appear only when a caller asks for the default.
	/// </summary>
	public void hideComboBar(bool showEffects = true) {
		if (showEffects) {
			comboActivatedParticles.gameObject.SetActive(true);
			pistonSteamAnim.gameObject.SetActive(true);
			pistonGlowObj.SetActive(true);
			pistonSteamAnim.Play();
			// When the steam clip ends, the glow and the steam object are hidden and the handler
			// is cleared, so the effect runs once per call.
			pistonSteamAnim.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
				pistonGlowObj.SetActive(false);
				pistonSteamAnim.gameObject.SetActive(false);
				pistonSteamAnim.AnimationCompleted = null;
			};
		}

		harryCtrlScript.comboIsActivated = false;
		currentComboMeterValue = 0;
		// The combo is zeroed before updatePiston, so the piston shrinks to zero width and takes
		// the below-cap branch, which hides the particles that may have just been enabled above.
		harryCtrlScript.currentCombo = 0;
		comboRingObj.GetComponent<Renderer>().material.SetFloat("_Cutoff", 0.0f);
		harryExcitedSFXIndex = 0;
		updatePiston();

		SoundManager.Instance.playSoundSFX(UIManager.Instance.comboDroppedSFX);
		// Unlike single-player, which shows "1x", a dropped combo reads "0x", and the label scale
		// is reset to one instead of following the meter.
		comboNotificationText.text = "0x";
		comboNotificationText.transform.localScale = Vector3.one;
		comboNotificationFlash.Sprite.color = Color.red;
		comboNotificationFlash.gameObject.SetActive(true);
		comboNotificationFlash.Play();
		comboNotificationFlash.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
			comboNotificationFlash.gameObject.SetActive(false);
			comboNotificationFlash.AnimationCompleted = null;
		};
	}

	public void showPistonInactive() {
		StartCoroutine(showPistonInactiveFor());
	}

	IEnumerator showPistonInactiveFor() {
		pistonGlowRedObj.SetActive(true);
		// WaitForSeconds uses scaled time, so the red glow lasts longer under slow motion and does
		// not end while timeScale is 0.
		yield return new WaitForSeconds(1.0f);
		pistonGlowRedObj.SetActive(false);
	}

	public void setPunishIcon() {
		// Every icon is hidden first. Only the icon whose GameObject name equals
		// currentPunishPower.ToString() is shown and eased to local y 0 over 0.4 seconds; if
		// several icons share that name, all of them are shown.
		foreach (GameObject icon in allPunishIcons) {
			icon.SetActive(false);
			if (icon.name == harryCtrlScript.currentPunishPower.ToString()) {
				icon.SetActive(true);
				UIManager.Instance.moveMenu(icon, new Vector3(icon.transform.localPosition.x, 0, icon.transform.localPosition.z), 0.4f, iTween.EaseType.easeOutBack, "none", this.gameObject);
			}
		}
	}

	public void hidePunishIcons() {
		// The combo label is re-shown. Every icon is then eased down to local y -450, with
		// hideIconAfterMoved named as the completion target.
		comboNotificationText.gameObject.SetActive(true);
		foreach (GameObject icon in allPunishIcons) {

			UIManager.Instance.moveMenu(icon, new Vector3(icon.transform.localPosition.x, -450, icon.transform.localPosition.z), 0.4f, iTween.EaseType.easeInBack, "hideIconAfterMoved", this.gameObject);
		}
	}

	void hideIconAfterMoved() {
		// Deactivates every icon, including any that were already hidden.
		foreach (GameObject icon in allPunishIcons) {
			icon.SetActive(false);
		}
	}
}
