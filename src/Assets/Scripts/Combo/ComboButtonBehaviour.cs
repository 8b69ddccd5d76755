/*
 * Shows the single-player combo counter: a panel with an "Nx" label and a ring meter that drains
 * over the combo time. Each hit goes through updateCombo, which refills the meter to full. The
 * first hit slides the panel in; later hits re-tilt and rescale the label instead. While
 * comboBarIsOut is set, Update drains the meter in arcade mode, or in endless mode when the wave
 * is not paused, and never while a freeze is on. An empty meter asks LevelManager to reset the
 * combo. hideComboBar clears the combo, flashes red and slides the panel back to its hidden
 * height.
 */
using UnityEngine;

public class ComboButtonBehaviour : MonoBehaviour {
	public HarryController harryCtrlScript;
	public GameObject comboNotificationMover;
	public tk2dUISpriteAnimator comboNotificationFlash;
	public tk2dTextMesh comboNotificationText;
	public GameObject comboRingObj;
	public GameObject comboPerkObj;
	public tk2dSpriteAnimator comboFrozenAnim;
	[HideInInspector] public float comboStartTime;
	[HideInInspector] public float newComboTextScaleValue;
	public float comboMaxScale = 1.5f;
	public float comboScaleAdd = 0.02f;
	public float comboMaxRotate = 30.0f;
	public float localYPosHidden = -360.0f;
	public float localYPosActive = -85.0f;
	[HideInInspector] public bool comboBarIsOut;
	[HideInInspector] public float currentComboMeterValue;
	[HideInInspector] public int harryExcitedSFXIndex;

	/// <summary>
	/// The frozen overlay follows LevelManager.freezeIsOn every frame, even while the panel is
	/// hidden; only the meter drain depends on comboBarIsOut.
	/// </summary>
	void Update () {
		if (comboBarIsOut) {
			updateComboMeter();
		}
		if (LevelManager.Instance.freezeIsOn) {
			comboFrozenAnim.gameObject.SetActive(true);
		}
		else {
			comboFrozenAnim.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the controller for later use by updateMeter and hideComboBar, so this must be called
	/// before either can run. It also refills the meter and resets the label scale to 1 before any
	/// growth is applied.
	/// </summary>
	public void updateCombo(HarryController inputHarryCtrlScript, int comboValue) {
		harryCtrlScript = inputHarryCtrlScript;
		comboStartTime = Time.timeSinceLevelLoad;
		comboNotificationText.text = comboValue.ToString()+"x";
		// Keeps the label's current RGB and forces alpha back to 1.
		comboNotificationText.color = new Color(comboNotificationText.color.r, comboNotificationText.color.g, comboNotificationText.color.b, 1);
		comboNotificationText.gameObject.SetActive(true);
		newComboTextScaleValue = 1.0f;
		comboNotificationText.gameObject.transform.localScale = new Vector3(newComboTextScaleValue, newComboTextScaleValue, newComboTextScaleValue);
		currentComboMeterValue = 1.0f;
		comboRingObj.GetComponent<Renderer>().material.SetFloat("_Cutoff", currentComboMeterValue);
		// On the first hit the panel slides in and plays the start sound, but the label stays at
		// scale 1 with no tilt; only later hits play the counter sound and grow the label.
		if (!comboBarIsOut) {
			showComboBar();
		}
		else {
			updateComboText(comboValue);
		}
	}

	void updateComboText(int comboValue) {
		SoundManager.Instance.playSoundSFX(UIManager.Instance.comboCounterSFX);
		this.comboNotificationText.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-this.comboMaxRotate, this.comboMaxRotate)));
		// The label grows by comboScaleAdd per combo step and is capped at comboMaxScale; with the
		// defaults, 10 gives 1.2, and 25 or more gives 1.5.
		newComboTextScaleValue = Mathf.Clamp(1.0f + comboScaleAdd*comboValue, 1.0f, comboMaxScale);
		comboNotificationText.gameObject.transform.localScale = new Vector3(newComboTextScaleValue, newComboTextScaleValue, newComboTextScaleValue);
	}

	public void updateComboMeter() {
		// Other game modes never drain the meter.
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) {
			updateMeter();
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless && !EndlessManager.Instance.waveScript.pauseIsOn) {
			updateMeter();
		}
	}

	void updateMeter() {
		if (!LevelManager.Instance.freezeIsOn) {
			// The meter falls from 1 to 0 over currentComboTime seconds; for example, a 4-second
			// combo time at 0.02 s per frame removes 0.005 each frame.
			float meterDecreaseAmount = (1.0f/GameManager.Instance.currentComboTime)*Time.deltaTime;
			currentComboMeterValue -= meterDecreaseAmount;
			comboRingObj.GetComponent<Renderer>().material.SetFloat("_Cutoff", currentComboMeterValue);
			// The label shrinks with the meter, from 1.3 times its base scale when full to 0.3
			// times when empty; a base of 1.2 at half meter gives 0.96.
			float newScaleValue = newComboTextScaleValue*(currentComboMeterValue+0.3f);
			comboNotificationText.gameObject.transform.localScale = new Vector3(newScaleValue, newScaleValue, newScaleValue);
			// The meter may dip below zero on the last frame. The reset is left to
			// LevelManager.resetComboCounter, which receives the stored controller.
			if (currentComboMeterValue <= 0) {
				LevelManager.Instance.resetComboCounter(harryCtrlScript, true);
			}
		}
	}

	void showComboBar() {
		// The flag is set before the slide starts, so Update begins draining on the next frame.
		comboBarIsOut = true;
		float localXPos = comboNotificationMover.transform.localPosition.x;
		// The panel keeps its current x and moves to localYPosActive at z 25. The name
		// showComboText is passed as a string for UIManager to use.
		UIManager.Instance.showSideNotification(comboNotificationMover, new Vector3(localXPos, localYPosActive, 25), UIManager.Instance.sideBarMoveInMoveOutTime, "showComboText");
		SoundManager.Instance.playSoundSFX(UIManager.Instance.comboStartedSFX);
	}

	void showComboText() {
		comboNotificationFlash.Sprite.color = Color.white;
		comboNotificationFlash.gameObject.SetActive(true);
		comboNotificationFlash.Play();
		// The handler clears itself after one run, so the white flash plays once and then hides.
		comboNotificationFlash.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
			comboNotificationFlash.gameObject.SetActive(false);
			comboNotificationFlash.AnimationCompleted = null;
		};
	}

	public void hideComboBar() {
		// The guard makes repeated calls do nothing until the panel is shown again.
		if (comboBarIsOut) {
			harryCtrlScript.currentCombo = 0;
			harryExcitedSFXIndex = 0;

			comboBarIsOut = false;

			SoundManager.Instance.playSoundSFX(UIManager.Instance.comboDroppedSFX);
			// The label is reset to "1x" while the panel is still sliding out.
			comboNotificationText.text = "1x";
			comboNotificationFlash.Sprite.color = Color.red;
			comboNotificationFlash.gameObject.SetActive(true);
			comboNotificationFlash.Play();
			comboNotificationFlash.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
				comboNotificationFlash.gameObject.SetActive(false);
				comboNotificationFlash.AnimationCompleted = null;
			};

			float localXPos = comboNotificationMover.transform.localPosition.x;
			// The panel slides back to localYPosHidden with no extra delay, using the same move
			// time as when it slid in.
			StartCoroutine(UIManager.Instance.hideSideNotificationAfter(comboNotificationMover, new Vector3(localXPos, localYPosHidden, 25), UIManager.Instance.sideBarMoveInMoveOutTime, 0, "hideComboText"));
		}
	}

	void hideComboText() {
	}
}
