/*
 * Runs the weapon-crate kick. On entry Harry is flagged as picking up, given walking speed and
 * made briefly invincible with the settings' enemy-hit timings, while the kick clip and sound
 * play. During the state he can still walk at factor 1 and fire. When the clip completes, the
 * pickup flag is cleared and the state returns to idle with aim; on the branch where
 * speedUpPowerupIsOn is false, turnSpeedUpOFF is called first.
 */
using UnityEngine;
using System.Collections;

public class State_Harry_isPickingWeapon : FSM_GameState {
	
	private FSM_StateManager fsmManager;
	
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;


	private float origZDepth;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
	}
	
	void Update () {
		if (harryCtrlScript.inputScript.leftKeyIsDown) {
			harryCtrlScript.harryIsMoving = true;
			harryMoveScript.moveDirection = new Vector3(-1f, 0f, 0f);
			harryCtrlScript.setSpriteDirection(-1f);
			harryMoveScript.moveCharacter(1f);
		}
		
		if (harryCtrlScript.inputScript.rightKeyIsDown) {
			harryCtrlScript.harryIsMoving = true;
			harryMoveScript.moveDirection = new Vector3(1f, 0f, 0f);
			harryCtrlScript.setSpriteDirection(1f);
			harryMoveScript.moveCharacter(1f);
		}
		
		// Runs every frame while fire is held. The trigger's coroutines are stopped and
		// releaseFireInit is sent before fireInit, so each frame's fireInit follows a release.
		if (harryCtrlScript.inputScript.fireIsDown) {
			harryCtrlScript.triggerScript.StopAllCoroutines();
			harryCtrlScript.triggerScript.canShootSingleBullets = true;
			harryCtrlScript.triggerScript.releaseFireInit();
			harryCtrlScript.harryIsFiring = true;
			harryCtrlScript.triggerScript.fireInit();
		} else {
			harryCtrlScript.harryIsFiring = false;
		}
	}

	public override void onActivate () {
		harryCtrlScript.harryIsInPickupState = true;
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		// The invincibility coroutine runs on this state component, not on the controller.
		StartCoroutine(harryCtrlScript.turnHarryInvincible(SettingsManager.Instance.harryEnemyHitInvincibleTime,
		                                          SettingsManager.Instance.harryEnemyHitInvincRateMin,
		                                          SettingsManager.Instance.harryEnemyHitInvincRateMax));
		SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "KickWeaponCrate");
		
		harryCtrlScript.currentMainAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			if (!harryCtrlScript.speedUpPowerupIsOn) {
				callIdleAnim();
			} else {
			harryCtrlScript.harryIsInPickupState = false;
			fsmManager.changeState<State_Harry_isIdleWithAim>();
			}
		};
		SoundManager.Instance.playSoundSFX(harryCtrlScript.audioWeaponCreateKick);
	}

	IEnumerator callNewWeaponPickupSoundAfter () {
		yield return new WaitForSeconds(0.3f);
		SoundManager.Instance.playSoundSFX(harryCtrlScript.audioNewWeaponPickup);
	}

	void callIdleAnim () {
		harryCtrlScript.turnSpeedUpOFF();
		harryCtrlScript.harryIsInPickupState = false;
		fsmManager.changeState<State_Harry_isIdleWithAim>();
	}
	
	public override void onDeactivate () {
		harryCtrlScript.harryIsInPickupState = false;
	}
}
