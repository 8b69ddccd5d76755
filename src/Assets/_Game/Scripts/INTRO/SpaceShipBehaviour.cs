/*
 * Drives the spaceship landing sequence through separate steps for wind, landing gear, engine off,
 * smoke, shake and touchdown. Sounds come from the clips held on StartLevelStateManager and play
 * through SoundManager. Several steps chain a follow-up clip on the ship animator's
 * AnimationCompleted, and touchdown ends by calling back into StartLevelStateManager to give Harry
 * control.
 */
using UnityEngine;
using System.Collections;

public class SpaceShipBehaviour : MonoBehaviour {

	public	tk2dSpriteAnimator	animator;
	public	tk2dSpriteAnimator	landingSmoke;
	public	tk2dSpriteAnimator	spaceShipDoorSmoke;
	
	public	StartLevelStateManager baseScript;
	
	public void callWind() {
		// Both wind and background music are started as looping, so they are never scheduled for
		// despawn.
		SoundManager.Instance.playSoundSFX(baseScript.stageWindSFX, true, 0f, Vector3.zero);
		
		SoundManager.Instance.playSoundSFX(baseScript.stageMusicBG, true, 0f, Vector3.zero);
		
		StartCoroutine(SpriteHelper.fadeAllAlphasTo(baseScript.allWindAnims, 0f, 0.2f, 0.5f));
	}

	public void callLandingGear() {
		SoundManager.Instance.playSoundSFX(baseScript.spaceShipLandingGearSFX, false, 0f, Vector3.zero);
		SpriteHelper.playClip(animator, "Spaceship_OpenLandingGear");
		// Assigning the handler replaces any earlier one on the animator; it clears itself, so the
		// idle clip is chained only after this one completion.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			SpriteHelper.playClip(animator, "Spaceship_OpenLandingGear_Idle");
			animator.AnimationCompleted = null;
		};
	}
	
	public void callTurnEngineOff() {
		SoundManager.Instance.playSoundSFX(baseScript.spaceShipEngineOffSFX, false, 0f, Vector3.zero);
		SpriteHelper.playClip(animator, "Spaceship_OpenLandingGear_EngineOff");
	}
	
	public void callLandedClip() {
		SoundManager.Instance.playSoundSFX(baseScript.spaceShipLandSFX, false, 0f, Vector3.zero);
	
		// TURN OFF CAM SHAKE
		baseScript.camShakeAnim.enabled = false;
	
		// Play spaceship landing animation
		SpriteHelper.playClip(animator, "Spaceship_Landing");
		
		// Turn off landing smoke
		landingSmoke.gameObject.SetActive(false);
	
		
		// Open Hatch - sound
		StartCoroutine(callOpenHatchSoundAfter());
		
		// When the landing clip ends, the door smoke plays, the ship switches to its idle clip and
		// callHarry hands over to Harry's state machine. The handler then clears itself so later
		// clips don't repeat this.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			// Spaceship Door Smoke Anim
			spaceShipDoorSmoke.gameObject.SetActive(true);
			spaceShipDoorSmoke.Play();
			// This handler stays attached to the door smoke animator, so each completion of its
			// clip deactivates the smoke object.
			spaceShipDoorSmoke.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
				spaceShipDoorSmoke.gameObject.SetActive(false);
			};
		
			// Spaceship Idle Anim
			SpriteHelper.playClip(animator, "SpaceShip_Landed_Idle");
			
			// Unhide harry and enable him in FSM
			baseScript.callHarry();
			
			animator.AnimationCompleted = null;
		};
	}
	
	/// <summary>
	/// Delays the hatch sound by 1 second, so it falls during the landing clip started alongside
	/// it.
	/// </summary>
	IEnumerator callOpenHatchSoundAfter() {
		yield return new WaitForSeconds(1f);
		SoundManager.Instance.playSoundSFX(baseScript.spaceShipOpenHatchSFX, false, 0f, Vector3.zero);
	}
	
	public void callLandedShake() {
		// Camera shake
		CameraShake.Instance.startShake(new Vector3(10f, 60f, 0f), 1f);
	}
	
	
	public void callLandingSmoke() {
		landingSmoke.gameObject.SetActive(true);
	}
	
}
