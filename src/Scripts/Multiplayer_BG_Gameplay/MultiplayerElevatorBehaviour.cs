/*
 * Runs one player's elevator in the two-player split arena. It is paired with the Harry on the
 * same side of x = 0 and, through the opposite Harry, with the other elevator. Raises and drops
 * set a target height, and FixedUpdate animates y toward it along a curve, clamped between minPosY
 * and maxPosY; each step checks the stress heights that switch adrenaline on or off. FixedUpdate
 * also tracks the finish-him flag the other elevator reads, and enables the punish crate spawner
 * unless this elevator is below the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerElevatorBehaviour : MonoBehaviour {
	public MultiplayerScientistCrateSpawner punishCrateSpawnScript;
	public SpriteColorFader fadingBackgroundScript;

	public AnimationCurve elevatorRaiseCurve;
	public AnimationCurve elevatorDropCurve;
	public AnimationCurve elevatorFinishHimCurve;

	public tk2dSpriteAnimator[] allSmokeSteams;
	public tk2dSpriteAnimator glowAnim;

	public Collider roofColl;

	public EnemyBulletSpawner[] allBulletSpawners;

	public ParticleSystem confettiParticles;

	private HarryController harryCtrlScript;

	private float currentLerpValue;

	private float currentTargetHeight;
	private float currentSourceHeight;

	private AnimationCurve currentCurve;
	private float currentSpeed;

	private bool isAnimated;

	public float elevatorRaiseSpeed = 0.1f;
	public float elevatorDropSpeed = 0.1f;
	public float elevatorFinsihHimSpeed = 0.1f;

	public float maxPosY = 1000;
	public float minPosY;
	public float finsihHimPos = 980;

	/// <summary>
	/// With these defaults, heights between 650 and 720 trigger neither stress check.
	/// </summary>
	public float stressTurnOnIfAboveHeight = 720f;
	public float stressTurnOffIfBelowHeight = 650f;

	/// <summary>
	/// Both are negative offsets added to the current y to get the drop target.
	/// </summary>
	public float deathDropAmount = -100f;
	public float punishDropAmount = -65f;

	public tk2dTextMesh uiNotificationText;

	public GameObject uiNotificationBar;

	public GameObject uiNotificationBarFinishHim;

	public GameObject uiNotificationBarTop;
	public tk2dTextMesh uiNotificationTextTop;

	public GameObject uiSpeedScreen;

	MultiplayerElevatorBehaviour otherElevator;


	void Start () {
		harryCtrlScript = getHarry();
		currentCurve = elevatorRaiseCurve;

		otherElevator = getHarry(false).getElevator(true);
	}

	private bool finishHimIsActive = false;

	void FixedUpdate () {
		// The flag turns on when this side's Harry's next raise, applied to the other elevator,
		// would reach finsihHimPos, and off when it falls short; e.g. other at 900 with a raise of
		// 100 gives 1000 ≥ 980, so it turns on.
		if (!finishHimIsActive) {
			if (otherElevator.getNextDist(harryCtrlScript) >= finsihHimPos) 	{
				finishHimIsActive = true;
			}
		} else {
			if (otherElevator.getNextDist(harryCtrlScript) < finsihHimPos) {
				finishHimIsActive = false;
			}
		}


		if (isAnimated) {
			animateElevator();
		}

		if (Mathf.Abs(otherElevator.transform.position.y - transform.position.y) > 0.1f) {
			if (otherElevator.transform.position.y > transform.position.y) {
				punishCrateSpawnScript.gameObject.SetActive(false);
			} else {
				punishCrateSpawnScript.gameObject.SetActive(true);
			}
		}
	}

	private void animateElevator() {
		float newYPos = transform.position.y;


		// Speed is progress per second: speed 0.1 with a 0.02 s fixed step adds 0.002 per step, so
		// a full move takes 500 steps, 10 s.
		currentLerpValue += Time.fixedDeltaTime * currentSpeed;
		
		// The step that crosses 1 still moves the elevator, evaluating the curve just above 1.
		if (currentLerpValue >= 1f) {
			isAnimated = false;
		}
		
		newYPos = currentSourceHeight + ((currentTargetHeight  - currentSourceHeight) * currentCurve.Evaluate(currentLerpValue));
		transform.position = new Vector3(transform.position.x, Mathf.Clamp(newYPos, minPosY, maxPosY), transform.position.z);


		// Stress checks run only while an animation is stepping, not on every physics frame.
		checkIfHarryIsAboveDangerZone();
		checkIfHarryIsBelowDangerZone();
	}

	/// <summary>
	/// The target is an absolute height and the source is the current y, so a call made mid-move
	/// starts from the partly moved position. The first step is taken immediately.
	/// </summary>
	public void callAnimation (float value, AnimationCurve inputCurve, float inputSpeed) {
		isAnimated = true;
		currentLerpValue = 0.0001f;
		currentCurve = inputCurve;
		currentSourceHeight = transform.position.y;
		currentTargetHeight = value;
		currentSpeed = inputSpeed;

		animateElevator();
	}

	private void checkIfHarryIsAboveDangerZone () {
		if (transform.position.y > stressTurnOnIfAboveHeight) {
			HarryController h = getHarry();

			if (!h.speedUpPowerupIsOn) {
				uiSpeedScreen.SetActive(true);
				StartCoroutine(showNotificationMessageFor("HURRY UP!!", 1.5f));
				h.turnAdrenalinON();
			}
		}
	}

	private void checkIfHarryIsBelowDangerZone () {
		if (transform.position.y < stressTurnOffIfBelowHeight) {
			HarryController h = getHarry();

			if (h.speedUpPowerupIsOn) {
				uiSpeedScreen.SetActive(false);
				StartCoroutine(showNotificationMessageFor("Nice save!", 1.5f));
				h.turnAdrenalinOFF();
			}
		}
	}

	
	/// <summary>
	/// E.g. y 500 with deathDropAmount -100 animates toward 400, but the applied height never goes
	/// below minPosY.
	/// </summary>
	public void dropElevatorByDeath () {
		float newYPos = transform.position.y + deathDropAmount;
		
		callAnimation(newYPos, elevatorDropCurve, elevatorDropSpeed);
	}
	
	public void dropElevatorByPunish () {
		float newYPos = transform.position.y + punishDropAmount;
		
		callAnimation(newYPos, elevatorDropCurve, elevatorDropSpeed);
	}

	IEnumerator callFadeAlphas () {
		tk2dSpriteAnimator[] allGlowAnims = { glowAnim };
		yield return StartCoroutine(SpriteHelper.fadeAllAlphasTo(allGlowAnims, 1f, 0f, 1f));
		glowAnim.gameObject.SetActive(false);
	}

	public void raiseElevator (HarryController harryCtrlScript) {
		showRaiseEffects();

		// The curve depends on the other elevator's finish-him flag, which that side computes from
		// its own Harry against this elevator.
		if (otherElevator.finishHimIsActive) {
			callAnimation(getNextDist(harryCtrlScript), elevatorFinishHimCurve, elevatorFinsihHimSpeed);
		} else {
			callAnimation(getNextDist(harryCtrlScript), elevatorRaiseCurve, elevatorRaiseSpeed);
		}
	}
	
	public void raiseElevatorEndOfRound (HarryController harryCtrlScript, float value) {
		showRaiseEffects();

		if (otherElevator.finishHimIsActive) {
			callAnimation(transform.position.y + value, elevatorFinishHimCurve, elevatorFinsihHimSpeed);
		} else {
			callAnimation(transform.position.y + value, elevatorRaiseCurve, elevatorRaiseSpeed);
		}
	}
	
	private void showRaiseEffects() {
		foreach (tk2dSpriteAnimator a in allSmokeSteams) {
			// Copied into a local so each completion handler hides its own steam object rather
			// than capturing a shared loop variable.
			tk2dSpriteAnimator steamAnim = a;
			steamAnim.gameObject.SetActive(true);
			steamAnim.Play();
			
			steamAnim.AnimationCompleted = delegate (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
				steamAnim.gameObject.SetActive(false);
			};
		}

		glowAnim.gameObject.SetActive(true);
		StartCoroutine(callFadeAlphas());

	}

	public float getNextDist(HarryController harryCtrlScript) {
		float distHarry = harryCtrlScript.raiseElevatorBy;


		
		float currentComboRatio = harryCtrlScript.currentCombo / 100f;
		
		float multiValue = harryCtrlScript.comboMultiGraph.Evaluate(currentComboRatio);
		
		float multiAdd = harryCtrlScript.currentCombo * multiValue;
		
		// Raise distance is combo × (raiseElevatorBy + combo × comboRaiseMultiplier); e.g.
		// raiseElevatorBy 10, combo 3 and multiplier 2 give 3 × (10 + 6) = 48, and combo 0 gives
		// no raise.
		distHarry = harryCtrlScript.currentCombo * (distHarry + (harryCtrlScript.currentCombo * harryCtrlScript.comboRaiseMultiplier));

		float newYPos = transform.position.y + distHarry;

		return newYPos;
	}

	public IEnumerator showNotificationMessageFor(string message, float duration) {
		uiNotificationBar.SetActive(true);
		uiNotificationText.text = message;
		yield return new WaitForSeconds(duration);
		uiNotificationBar.SetActive(false);
	}

	public IEnumerator showNotificationMessageTopFor(string message, float duration) {
		uiNotificationBarTop.SetActive(true);
		uiNotificationTextTop.text = message;
		yield return new WaitForSeconds(duration);
		uiNotificationBarTop.SetActive(false);
	}

	HarryController getHarry (bool getCurrent = true) {
		HarryController newHarry = null;

		// Elevator and Harry must each be strictly on one side of x = 0: the same side when
		// getCurrent is true, opposite sides otherwise. Anything at exactly 0 matches nothing, the
		// result is null if nothing matches, and the last match in the list wins.
		foreach (HarryController h in LevelManager.Instance.allHarryCtrlScripts) {
			if (getCurrent) {
				if (h.transform.position.x < 0f) {
					if (transform.position.x < 0f) {
						newHarry = h;
					}
				}
				if (h.transform.position.x > 0f) {
					if (transform.position.x > 0f) {
						newHarry = h;
					}
				}
			} else {
				if (h.transform.position.x < 0f) {
					if (transform.position.x > 0f) {
						newHarry = h;
					}
				}
				if (h.transform.position.x > 0f) {
					if (transform.position.x < 0f) {
						newHarry = h;
					}
				}
			}
		}

		return newHarry;
	}
}
