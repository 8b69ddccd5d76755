/*
 * Runs the start-level intro and tutorial as a scene singleton holding the scene references the
 * intro needs. It shows the logos and comic, hands off to the landing sequence and then the
 * tutorial messages. Outside callers trigger each step, and progress is recorded by switching
 * fsmManager between StartLevel states. The comic advances from Update on Space presses, and both
 * skip buttons jump straight to the spaceship-animation state. Timed steps run as coroutines on
 * this component, and the string-started timeout is stopped by name when the comic ends.
 */
using UnityEngine;
using System.Collections;

public class StartLevelStateManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; a second instance destroys its own GameObject. Nothing here keeps it alive
	/// across scene loads.
	/// </summary>
	public	static	StartLevelStateManager  Instance { get; private set; }
	
	public 	TextMesh 					hitMugsInfo;
	
	public	Animation					spaceShipAnim;
	public	Animation					cameraAnim;
	
	public	CameraBehaviour				cameraScript;
	
	public	Scientist_Base				scientistScript;
	
	public	GameObject 					chattingTrigger;
	public 	GameObject					tutorialNotificationObj;
	public 	Animation 					camShakeAnim;
	
	public 	GameObject					comicPanelMoverObj;
	/// <summary>
	/// Indexed by comicIndexCounter in Update and by fixed indices 0 to 6 in animateComicPanels.
	/// </summary>
	public	GameObject[]				allComicPanels; // From left side
	public	tk2dSpriteAnimator			ansLogo;
	public	tk2dUIItem					skipIntroCloseBtn; // Small X
	public	tk2dUIItem					skipIntroWideBtn; // Fat X
	public	tk2dUIItem					comicNextBtn; // Next btn showed at the end
	
	public	Animation					introAnimCtrl;
	public 	Animation					landingStreakMaskAnim;
	public	GameObject					moveOutSpaceShipCtrl;
	public	GameObject					spaceShiptThirdThrusterObj;
	public	GameObject					mainEntranceDoor;
	
	public	GameObject					rightWall;
	public	GameObject					rightWallRB;
	
	public	tk2dSpriteAnimator[]		allWindAnims;
	
	public	AudioSource					spaceShipEngineSFX;
	public	AudioSource					spaceShipEngineOffSFX;
	public	AudioSource					spaceShipLandingGearSFX;
	public	AudioSource					spaceShipLandSFX;
	public	AudioSource					spaceShipOpenHatchSFX;
	public	AudioSource					stageWindSFX;
	public	AudioSource					stageMusicBG;
	public	AudioSource					entranceDoorOpenSFX;
	
	public	FSM_StateManager			fsmManager;
	
	public	Transform					scientistChattingPos;
	public	Transform					scientistThrowingPos;
	public	Transform					scientistHackingPosA;
	public	Transform					scientistHackingPosB;
	public	Transform					scientistHackingPosC;
	public	Transform					scientistHackingPosD;
	public	Transform					scientistHackingPosE;
	public 	Transform					harryChattingPos;
	
	public	int explainWeaponTarget = 5;
	public	int explainComboTarget = 20;
	
	
	public 	tk2dSpriteAnimator			pointingFingerPowerup; 
	public 	tk2dSpriteAnimator			pointingFingerFire;
	public 	tk2dSpriteAnimator			pointingFingerCombo;
	public	GameObject					notificationBarObj;
	public	GameObject					leftRightMessageObj;
	public	GameObject					fireButtonMessageObj;
	public 	GameObject					powerupMessageObj;
	public 	GameObject					comboMessageObj;
	
	public 	tk2dTextMesh				ansText;
	public 	tk2dTextMesh				tbbText;
	public 	GameObject					bbLogoTop;
	public 	GameObject					bbLogoBottom;
	public	tk2dSpriteAnimator			bbSmokeEffectAnim;
	public	tk2dSpriteAnimator			bbExplosionEffectAnim;
	public	tk2dSpriteAnimator			bbHighlightsAnim;
	public	tk2dSpriteAnimator			bbWeaponAnim;
	public	AudioSource					bbExplosionSFX;
	public 	AudioSource					bbSteamSFX;
	public 	AudioSource					bbLogoCollideSFX;
	public 	AudioSource					bbLogoChargeSFX;
	public 	AudioSource					tutorialFinishedSFX;
	public 	ParticleSystem				bbLogoParticles;
	
	public 	GameObject					dashTutorialText;
	/// <summary>
	/// Checked by changeStateToExplainDash; once true, touching the dash trigger no longer enters
	/// the dash-tutorial state.
	/// </summary>
	[HideInInspector]
	public	bool						dashWasPressed = false;
	
	/* GENERAL *************************************************************************************************/
	
	void OnEnable() {   
		// HarryMovement's events are static and keep a reference to this handler, so OnDisable
		// must remove exactly these four subscriptions to stop calls into a disabled or destroyed
		// manager.
		HarryMovement.touchedTriggerTalkToScientist += changeStateToChatting;
		HarryMovement.touchedTriggerDash += changeStateToExplainDash;
		skipIntroCloseBtn.OnRelease += skipIntroPressed;
		skipIntroWideBtn.OnRelease += skipIntroPressed;
    }
	
	void OnDisable() {
		HarryMovement.touchedTriggerTalkToScientist -= changeStateToChatting;
		HarryMovement.touchedTriggerDash -= changeStateToExplainDash;
		skipIntroCloseBtn.OnRelease -= skipIntroPressed;
		skipIntroWideBtn.OnRelease -= skipIntroPressed;
	}

	/// <summary>
	/// The first instance wins; a later duplicate removes itself before registering.
	/// </summary>
	void Awake () {

		if(Instance != null && Instance != this) { Destroy(gameObject); return; }

		Instance 							= this;

	}

	/// <summary>
	/// The scientist's state-machine object is activated before its state changes, so it starts the
	/// level in the chatting state, and its sprite scale is reset to 1.
	/// </summary>
	void Start () {
 		fsmManager.enabled 					= true;
 		scientistScript.fsmManager.gameObject.SetActive(true);
		scientistScript.fsmManager.changeState<State_Scientist_isChatting>();
		
		scientistScript.mainAnimator.Sprite.scale = new Vector3(1, 1, 1);
	}
	
	/// <summary>
	/// Comic state read by Update: comicIsActive turns Space handling on, and comicIndexCounter is
	/// the panel currently shown.
	/// </summary>
	bool comicIsActive = false;
	int comicIndexCounter = 0;
	void Update() {
		// Reassigned every frame, so Harry stays invincible for as long as this manager is
		// enabled.
		LevelManager.Instance.harryCtrlScript.harryIsInvincible = true;
		
		// Handling comic images
		if(comicIsActive) {
			if(Input.GetKeyUp(KeyCode.Space)) {
				comicIndexCounter++;
				// With 7 panels, Space presses 1 to 6 reveal panels 1 to 6, and each hides the
				// first child of the panel before it. The 7th press makes the counter 7, equal to
				// Length, and ends the comic.
				if(comicIndexCounter < allComicPanels.Length) {
					if(!allComicPanels[comicIndexCounter].activeInHierarchy) {
						UIManager.Instance.unhideAndScale(allComicPanels[comicIndexCounter], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
						allComicPanels[comicIndexCounter - 1].transform.GetChild(0).gameObject.SetActive(false);
					}
				} else if(comicIndexCounter == allComicPanels.Length) {
					// Cleared before comicNextPressed so no further Space press counts, and the
					// counter resets for any later callComicAnim.
					comicIsActive = false;
					comicNextPressed();
					comicIndexCounter = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Called when the ship's landing clip finishes: the level moves to its walk-only state and
	/// Harry's own state machine is re-initialized.
	/// </summary>
	public void callHarry() {
		fsmManager.changeState<State_StartLevel_harryCanWalkOnly>();
		LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_initialize>();
	}
	
	void changeStateToChatting() {
		// The guard keeps repeated touches of the chat trigger from re-entering the
		// weapon-explanation state while it is already running.
		if(fsmManager.currentState.GetType() != typeof(State_StartLevel_explainingWeapon)) {
			UIManager.Instance.bigHarryMoverObj.SetActive(true);
			UIManager.Instance.bigScientistMoverObj.SetActive(true);
			fsmManager.changeState<State_StartLevel_explainingWeapon>();
		}
	}
	
	void changeStateToExplainDash() {
		if(!dashWasPressed) {
			fsmManager.changeState<State_StartLevel_explainingDash>();
			
		}
	}
	
	/// <summary>
	/// Hides the dash text and notification bar 3 seconds after this call.
	/// </summary>
	public void callEndDashTutorial() {
		StartCoroutine(endDashTutorialAfter());
	}
	
	IEnumerator endDashTutorialAfter() {
		yield return new WaitForSeconds(3f);
		dashTutorialText.SetActive(false);
		notificationBarObj.SetActive(false);
	}
	
	/// <summary>
	/// Starts the Space-driven comic at panel 0. Update then reveals the remaining panels one per
	/// key release.
	/// </summary>
	public void callComicAnim() {
		comicIsActive = true;
		comicIndexCounter = 0;
		UIManager.Instance.unhideAndScale(allComicPanels[comicIndexCounter], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
	}
	
	/// <summary>
	/// Shows panels 0 to 6 in order and pauses through waitForComicKeyPress between them. It needs
	/// at least 7 entries in allComicPanels, or indexing throws.
	/// </summary>
	public IEnumerator animateComicPanels() {
		// 1.
		UIManager.Instance.unhideAndScale(allComicPanels[0], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		yield return StartCoroutine(waitForComicKeyPress());
		
		// 2.
		UIManager.Instance.unhideAndScale(allComicPanels[1], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		yield return StartCoroutine(waitForComicKeyPress());
		
		// 3.
		UIManager.Instance.unhideAndScale(allComicPanels[2], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		yield return StartCoroutine(waitForComicKeyPress());
		
		// 4.
		UIManager.Instance.unhideAndScale(allComicPanels[3], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		yield return StartCoroutine(waitForComicKeyPress());
		
		// 5.
		UIManager.Instance.unhideAndScale(allComicPanels[4], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		yield return StartCoroutine(waitForComicKeyPress());
		
		// 6.
		UIManager.Instance.unhideAndScale(allComicPanels[5], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		yield return StartCoroutine(waitForComicKeyPress());
		
		// 7.
		UIManager.Instance.unhideAndScale(allComicPanels[6], Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		
		// The Next button appears 1 second after the last panel. The 20-second timeout is started
		// by name so comicNextPressed can stop it by name.
		yield return new WaitForSeconds(1f);
		// NEXT BTN
		UIManager.Instance.unhideAndScale(comicNextBtn.gameObject, Vector3.zero,Vector3.one, 0.15f, iTween.EaseType.easeInCubic, string.Empty, gameObject);
		StartCoroutine("waitBeforeHidingComicPanels");
	}
	
	IEnumerator waitForComicKeyPress() {
		// If any key is held when this runs, it ends at once; otherwise it waits 4 seconds, so key
		// presses during the wait are not seen.
		while(Input.anyKey) {
			print("comic key pressed");
			yield break;
		}
		yield return new WaitForSeconds(4f);
	}
	
	
	public void callDestroyANS() {
		// Camera shake
		CameraShake.Instance.startShake(new Vector3(10f, 60, 0f), 0.5f);

		
		// Passing true includes inactive children and the root itself, so every object under the
		// text is switched on while the text's own colour is made fully transparent.
		Transform[] allObjs = ansText.transform.GetComponentsInChildren<Transform>(true);
		ansText.color = new Color(1,1,1,0);
		
		foreach(Transform t in allObjs) {
			t.gameObject.SetActive(true);
		}
	}
	
	
	
	public void callDestroyTBB() {
		Transform[] allObjs = tbbText.transform.GetComponentsInChildren<Transform>(true);
		tbbText.color = new Color(1,1,1,0);
		
		foreach(Transform t in allObjs) {
			t.gameObject.SetActive(true);
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Both halves start 500 units above and below and tween to the local origin in 0.4 seconds,
	/// ignoring timescale. The collision effects start 0.15 seconds in, and the bottom tween's
	/// oncomplete calls bbLogoExplosion on this GameObject.
	/// </summary>
	public void callBBFadeIn() {
		float landObjPos 		= bbLogoBottom.transform.localPosition.y;
		float airObjPos 		= bbLogoTop.transform.localPosition.y;
		
		bbLogoTop.transform.localPosition 		= new Vector3(bbLogoTop.transform.localPosition.x, 500f, bbLogoTop.transform.localPosition.z);
		bbLogoBottom.transform.localPosition 	= new Vector3(bbLogoBottom.transform.localPosition.x, -500f, bbLogoBottom.transform.localPosition.z);
		
		StartCoroutine(playExplosionAfter());
		bbLogoTop.gameObject.SetActive(true);
		bbLogoBottom.gameObject.SetActive(true);
		
		iTween.MoveTo(bbLogoTop, iTween.Hash(
											"position", Vector3.zero,
											"islocal", true,
											"time", 0.4f,
											"easeType", iTween.EaseType.easeOutCubic,
											"ignoretimescale", true)
		);
		
		iTween.MoveTo(bbLogoBottom, iTween.Hash(
											"position", Vector3.zero,
											"islocal", true,
											"time", 0.4f,
											"easeType", iTween.EaseType.easeOutCubic,
											"ignoretimescale", true,
											"oncomplete", "bbLogoExplosion",
											"onCompleteTarget", this.gameObject)
		);
	}
	
	IEnumerator playExplosionAfter() {
		yield return new WaitForSeconds(0.15f);
		
		// Play bbLogoCollideSFX and bbSteamSFX
		SoundManager.Instance.playSoundSFX(bbLogoCollideSFX, false, 0f, Vector3.zero);
		SoundManager.Instance.playSoundSFX(bbSteamSFX, false, 0f, Vector3.zero);
		
		// Play bbExplosionEffectAnim
		bbExplosionEffectAnim.gameObject.SetActive(true);
		// Each effect hides itself and clears its handler when its clip ends, so later clips on
		// the same animator are unaffected.
		bbExplosionEffectAnim.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			bbExplosionEffectAnim.gameObject.SetActive(false);
			bbExplosionEffectAnim.AnimationCompleted = null;
		};
		
		// Play bbSmokeEffectAnim
		bbSmokeEffectAnim.gameObject.SetActive(true);
		bbSmokeEffectAnim.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			bbSmokeEffectAnim.gameObject.SetActive(false);
			bbSmokeEffectAnim.AnimationCompleted = null;
		};
	}
	
	
	/// <summary>
	/// Invoked by name from iTween's oncomplete, so renaming it breaks the highlights without a
	/// compile error.
	/// </summary>
	void bbLogoExplosion() {
		bbHighlightsAnim.gameObject.SetActive(true);
	}
	
	
	
	
	/// <summary>
	/// The charge clip plays first; hideBBLogoAfter then plays the explosion sound at 0.5 seconds
	/// and hides the logo at 0.73 seconds.
	/// </summary>
	public void callBBFadeOut() {
		SoundManager.Instance.playSoundSFX(bbLogoChargeSFX, false, 0f, Vector3.zero);
		SpriteHelper.playClip(bbWeaponAnim, "Logo_Weapon_Charge");
		StartCoroutine(hideBBLogoAfter());
	}
	
	
	IEnumerator hideBBLogoAfter() {
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.playSoundSFX(bbExplosionSFX, false, 0f, Vector3.zero);
		// The particles and hiding land 0.23 seconds after the explosion sound.
		yield return new WaitForSeconds(0.23f);
			
		// Play particles
		bbLogoParticles.Play();
					
		// Hide BB Logo
		bbLogoTop.SetActive(false);
		bbLogoBottom.SetActive(false);
		
		// Hide Highlights
		bbHighlightsAnim.gameObject.SetActive(false);
	}
	
	
	
	
	public void callFadeInLogo(){
		ansLogo.gameObject.SetActive(true);
		SpriteHelper.playClip(ansLogo, "Logo_Awfully_FadeIn");
		// Fade-in chains once into the idle clip, then clears the handler so the fade-out's
		// handler is the only one left later.
		ansLogo.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			SpriteHelper.playClip(ansLogo, "Logo_Awfully_Idle");
			ansLogo.AnimationCompleted = null;
		};
	}
	
	public void callFadeOutLogo() {
		SpriteHelper.playClip(ansLogo, "Logo_Awfully_FadeOut");
		// The logo is deactivated only when the fade-out clip completes, not when this call
		// returns.
		ansLogo.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			ansLogo.gameObject.SetActive(false);
			ansLogo.AnimationCompleted = null;
		};
	}
	
	
	/// <summary>
	/// Both skip buttons end the comic and move the level straight to the spaceship-animation
	/// state, bypassing the timed streak sequence in comicNextPressed.
	/// </summary>
	void skipIntroPressed() {
		StopCoroutine("animateComicPanels");
		comicIsActive = false;
		comicIndexCounter = 0;
		comicPanelMoverObj.SetActive(false);
		fsmManager.changeState<State_StartLevel_isAnimatingSpaceShip>();
	}
	
	/// <summary>
	/// Fallback that closes the comic 20 seconds after the Next button appears if no one presses
	/// it.
	/// </summary>
	IEnumerator waitBeforeHidingComicPanels() {
		yield return new WaitForSeconds(20f);
		comicNextPressed();
	}
	
	void comicNextPressed() {
		// Stopped by name because it was started by name. When this runs from that same coroutine,
		// the coroutine has already reached its last step.
		StopCoroutine("waitBeforeHidingComicPanels");
		// Stop coroutine for comic panel trembling
		infoPanelShaker infoPanelTremblingScript = moveOutSpaceShipCtrl.GetComponent<infoPanelShaker>();
		infoPanelTremblingScript.StopAllCoroutines();
		infoPanelTremblingScript.enabled = false;
		
		// Move out of the screen - space ship control obj
		Vector3 outScreenPos = new Vector3(30000, 0, 0);
		// Moves the ship control object 30000 local units to the right over 1 second, ignoring
		// timescale, after its shaking coroutines are stopped and the shaker is disabled.
		iTween.MoveTo(moveOutSpaceShipCtrl, iTween.Hash(
					"position", outScreenPos,
					"islocal", true,
					"time", 1f,
					"easeType", iTween.EaseType.easeOutCubic,
					"ignoretimescale", true)
		);
		// Hide comic panels then show landing streak mask
		comicPanelMoverObj.SetActive(false);
		StartCoroutine(showLandingStreakAfter());
	}
	
	
	
	/// <summary>
	/// Timeline after the comic closes: the third thruster starts at 0.3 seconds, the landing
	/// streak mask at 1.5 seconds, and the spaceship-animation state at 3.5 seconds.
	/// </summary>
	IEnumerator showLandingStreakAfter() {
		yield return new WaitForSeconds(0.3f);
		
		// 3rd spaceship thruster on
		spaceShiptThirdThrusterObj.SetActive(true);
		
		yield return new WaitForSeconds(1.2f);
		
		// Enable the start streak landing masks
		landingStreakMaskAnim.enabled = true;
		landingStreakMaskAnim.Play();
		yield return new WaitForSeconds(2f);
		
		// Change to animate Space Ship State
		fsmManager.changeState<State_StartLevel_isAnimatingSpaceShip>();
	}
	
	
	
	// UI Methods
	public void showInfoMessage(GameObject messageObj) {
		// The notification bar is shared by every message, so hiding any one message also hides
		// the bar under any other message still showing.
		notificationBarObj.SetActive(true);
		messageObj.SetActive(true);
	}
	
	public void hideInfoMessage(GameObject messageObj) {
		notificationBarObj.SetActive(false);
		messageObj.SetActive(false);
	}
	
	/// <summary>
	/// Hides only the left/right message and the shared bar, 2 seconds after it starts.
	/// </summary>
	public IEnumerator hideInfoMessageAfter() {
		yield return new WaitForSeconds(2f);
		hideInfoMessage(leftRightMessageObj);
	}
}
