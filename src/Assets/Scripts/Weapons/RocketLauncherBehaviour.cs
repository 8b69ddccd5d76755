/*
 * Drives a rocket bullet. initialize clears its hit state, re-enables the collider and points it
 * along the normalized direction. FixedUpdate multiplies its speed every step and moves it until
 * it hits something. A head hit or roof hit runs explode once, which damages every enemy in the
 * blast radius plus the enemy struck, shakes the camera and plays the explosion clip. The end of
 * that clip destroys the bullet.
 */
using UnityEngine;
using System.Collections.Generic;

public class RocketLauncherBehaviour : BulletBehaviour {

	public AudioSource audioRocketFire;
	public AudioSource audioRocketExplosion;

	[HideInInspector]
	public Vector3 direction = Vector3.up;
	[HideInInspector]
	public float currentSpeed;

	public void initialize(HarryController inputHarryCtrlScript, float inputDamagePower, float inputHueShift, Vector3 inputDirection){
		harryCtrlScript = inputHarryCtrlScript;
		damagePower = inputDamagePower;
		hitSomething = false;
		GetComponent<Collider>().enabled = true;
		direction = inputDirection.normalized;
		currentSpeed = SettingsManager.Instance.rocketLauncherBulletSpeedTotal;

		// point the rocket into its flying direction
		transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);

		gameObject.GetComponent<Renderer>().material.SetFloat("_HueShift", inputHueShift);

		playCorrectClip("RocketLauncher_Rocket");
		SoundManager.Instance.playSoundSFX(audioRocketFire);
	}

	public override void FixedUpdate(){
		base.FixedUpdate();

		if (hitSomething == false){
			// the rocket speeds up while flying
			currentSpeed = currentSpeed * SettingsManager.Instance.rocketLauncherBulletSpeedIncrease;
			transform.position = new Vector3(transform.position.x + direction.x * currentSpeed * harryCtrlScript.reversedSpeedMultiplier * Time.deltaTime,
			                                 transform.position.y + direction.y * currentSpeed * harryCtrlScript.reversedSpeedMultiplier * Time.deltaTime,
			                                 transform.position.z);
		}
	}

	public override void hitHead(GameObject hitEnemy = null){
		explode(hitEnemy);
	}

	public override void playRoofExplosion(Collider coll, Vector3 rotation){
		explode(null);
	}

	// the explosion hits the enemy it touched and every other enemy within the explosion radius
	private void explode(GameObject hitEnemy){
		// Guards against a second contact in the same flight exploding again.
		if (hitSomething){
			return;
		}
		hitSomething = true;
		GetComponent<Collider>().enabled = false;

		List<GameObject> allEnemies = harryCtrlScript.triggerScript.getEnemiesWithinRange(SettingsManager.Instance.rocketLauncherExploRadiusTotal, transform.position);
		// The struck enemy is taken out of the radius list and hit separately, so it takes one
		// hit, not two.
		if (hitEnemy != null){
			allEnemies.Remove(hitEnemy);
		}

		foreach (GameObject curEnemy in allEnemies){
			callBulletHit(curEnemy);
		}
		// For a roof hit, hitEnemy is null here.
		callBulletHit(hitEnemy);

		SoundManager.Instance.playSoundSFX(audioRocketExplosion);
		CameraShake.Instance.startShake(new Vector3(SettingsManager.Instance.rocketLauncherShakePower.x, SettingsManager.Instance.rocketLauncherShakePower.y, 0f), SettingsManager.Instance.rocketLauncherShakeDuration);

		transform.rotation = Quaternion.identity;
		playCorrectClip("RocketLauncher_Explosion");

		// The callback clears itself after destroying, so the animator does not destroy the bullet
		// again when a later clip completes.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}
}
