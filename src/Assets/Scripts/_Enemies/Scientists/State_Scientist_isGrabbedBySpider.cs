/*
 * While a scientist is held by the spider, this state hides its sprite and shadow, pushes it to
 * depth 50 and switches its target machine off. Each frame it tests the sprite bounds against the
 * main camera frustum. Off screen it keeps one looping alarm running and shows a help marker on
 * the scientist's side, following its height; on screen it stops the alarm and hides that marker.
 * Screams repeat until onDeactivate stops every coroutine, restores sprite and depth and releases
 * both sounds.
 */
using UnityEngine;
using System.Collections;

public class State_Scientist_isGrabbedBySpider : FSM_GameState {
	private EnemyMain_Settings_Base enemyScript;
	private Scientist_Base baseScript;
	private Plane[] planes;
	private float origDepth;
	private AudioSource currentHelpSound;
	private AudioSource currentAlarmSound;


	// Use this for initialization
	void Awake () {
		// The scientist's base script sits two levels up the hierarchy, so this state object must
		// be a grandchild of it.
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
	}
	
	// Update is called once per frame
	void Update () {
		planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes, baseScript.mainAnimator.GetComponent<Renderer>().bounds)) {
			if (currentAlarmSound != null) {
				SoundManager.Instance.despawnSound(currentAlarmSound, "soundsSFX");
				currentAlarmSound = null;
			}

			// The side is chosen by comparing world x with the camera's x; an equal x counts as
			// the right side.
			if (baseScript.mainAnimator.transform.position.x < Camera.main.transform.position.x) {
				UIManager.Instance.hideLeftHelp();
			} else {
				UIManager.Instance.hideRightHelp();
			}

			
		} else {
			// out of screen
			if (currentAlarmSound == null) {
				// Looping alarm, kept in a field so it is started only once while off screen and
				// despawned when the scientist returns to view or the state ends.
				currentAlarmSound = SoundManager.Instance.playSoundSFX(baseScript.audioScientistAlarm, true);
			}

			if (baseScript.mainAnimator.transform.position.x < Camera.main.transform.position.x) {
				UIManager.Instance.showLeftHelp();
				// Only the marker's y follows the scientist; its x and z stay where they were.
				UIManager.Instance.helpLeftObj.transform.position = new Vector3(UIManager.Instance.helpLeftObj.transform.position.x,
																				baseScript.mainAnimator.transform.position.y,
																				UIManager.Instance.helpLeftObj.transform.position.z);
			} else {
				UIManager.Instance.showRightHelp();
				UIManager.Instance.helpRightObj.transform.position = new Vector3(UIManager.Instance.helpRightObj.transform.position.x,
																				 baseScript.mainAnimator.transform.position.y,
																				 UIManager.Instance.helpRightObj.transform.position.z);
			}
		}
	}

	public override void onActivate() {
		baseScript.mainAnimator.gameObject.SetActive(false);
		baseScript.shadowObj.SetActive(false);

		origDepth = baseScript.mainAnimator.transform.position.z;
		baseScript.mainAnimator.transform.position = new Vector3(baseScript.mainAnimator.transform.position.x,
		                                                         baseScript.mainAnimator.transform.position.y,
		                                                         50);		
		baseScript.setAnimState(Scientist_Base.animStates.isGrabbed);
		baseScript.mainAnimator.Sprite.color = new Color(1f, 1f, 1f, 1f);
		baseScript.targetScript.deActivateMachine();

		// The first scream plays at once; Random.Range with ints excludes the upper bound, so any
		// index from 0 to Count - 1 can be picked.
		currentHelpSound = SoundManager.Instance.playSoundSFX(baseScript.audioAllScreamSounds[Random.Range(0,baseScript.audioAllScreamSounds.Count)], false);
		StartCoroutine(playHelpSoundEveryNthSecond());
	}

	private IEnumerator playHelpSoundEveryNthSecond() {
		// Each run waits 1.5 to 2 seconds, screams, then starts a fresh copy of itself, so the
		// chain lasts until StopAllCoroutines in onDeactivate.
		yield return new WaitForSeconds(Random.Range(1.5f, 2f));
		currentHelpSound = SoundManager.Instance.playSoundSFX(baseScript.audioAllScreamSounds[Random.Range(0,baseScript.audioAllScreamSounds.Count)], false);
		StartCoroutine(playHelpSoundEveryNthSecond());
	}

	public override void onDeactivate() {

		baseScript.mainAnimator.gameObject.SetActive(true);
		baseScript.mainAnimator.transform.position = new Vector3(baseScript.mainAnimator.transform.position.x,
		                                                         baseScript.mainAnimator.transform.position.y,
		                                                         origDepth);

		if (baseScript.mainAnimator.transform.position.x < Camera.main.transform.position.x) {
			UIManager.Instance.hideLeftHelp();
		} else {
			UIManager.Instance.hideRightHelp();
		}

		StopAllCoroutines();

		if (currentHelpSound != null) {
			SoundManager.Instance.despawnSound(currentHelpSound, "soundsSFX");
		}
		// STOP ALARM SOUND
		if (currentAlarmSound != null) {
			SoundManager.Instance.despawnSound(currentAlarmSound, "soundsSFX");
			currentAlarmSound = null;
		}
	}
	
}
