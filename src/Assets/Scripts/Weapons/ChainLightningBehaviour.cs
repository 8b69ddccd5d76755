/*
 * Chain lightning projectile built on the machine gun bullet. initialize stores the owner and
 * damage, sets the fly clip, tints this sprite and a muzzle burst with a hue shift, and plays the
 * fire sound. FixedUpdate then moves the bullet until hitSomething is set. On an enemy hit,
 * hitHead spawns a stretched arc effect toward every other enemy within the search radius, damages
 * each one and adds to the multi meter. It then damages the struck enemy and despawns after the
 * hit animation. Roof or platform contact plays the hit clip instead and leaves a ceiling mark
 * except on platforms.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class ChainLightningBehaviour : MachineGunBehaviour {

	public Transform electricMuzzlePrefab;
	public Transform electricMuzzlePrefabDouble;
	public Transform lightningRayPrefab;
	public AudioSource audioChainLightingFire;
	public AudioSource audioChainLightingHit;
	
	/// <summary>
	/// Set by initialize and reused to tint the chain arcs; OnSpawned resets it to 1.0.
	/// </summary>
	private float currentHueShift;
	
	void Start () {
		// randBulletOffset is zeroed both at Start and on every pool spawn, so reused pool
		// instances also start at zero.
		randBulletOffset = 0;
	}
	
	// Called when the object gets spawned from the pool manager
	public override void OnSpawned () {
		base.OnSpawned();

		randBulletOffset = 0;
		
		currentHueShift = 1.0f;
	}

	public override void initialize (HarryController inputHarryCtrlScript, float inputDamagePower, float inputHueShift) {

		harryCtrlScript = inputHarryCtrlScript;
		damagePower = inputDamagePower;
		
		// set the correct animation clip
		setBulletFlyAnim();
		
		// shift currently weapon colors according to given parameter
		gameObject.GetComponent<Renderer>().material.SetFloat("_HueShift", inputHueShift);

		// Create muzzle burst
		Transform muzzle = createMuzzleEffect(transform.rotation);

		// The launch burst keeps unit scale, while the burst created on impact is doubled.
		muzzle.localScale = Vector3.one;
		currentHueShift = inputHueShift;

		// play sound
		SoundManager.Instance.playSoundSFX(audioChainLightingFire);
	}

	public override void setBulletFlyAnim() {
		playCorrectClip("ChainLightning_Projectile");
	}

	/// <summary>
	/// There is no base call here. Speed is lightningGunBulletSpeedTotal times the owner's
	/// reversedSpeedMultiplier times frame time, and movement stops once hitSomething is true.
	/// </summary>
	public override void FixedUpdate() {
		if (!hitSomething) {
			direction = getDirection();
			transform.Translate(direction * SettingsManager.Instance.lightningGunBulletSpeedTotal * harryCtrlScript.reversedSpeedMultiplier * Time.deltaTime);
		}
	}
	
	public override void hitHead(GameObject hitEnemy = null) {
		
		SoundManager.Instance.playSoundSFX(audioChainLightingHit);

		// hitSomething stops FixedUpdate from moving the bullet, and disabling the collider stops
		// any further collision callbacks on it.
		hitSomething = true;
		
		// disable the objects collider
		GetComponent<Collider>().enabled = false;
		
		// create muzzle final
		Transform finalMuzzle = createMuzzleEffect(transform.rotation);
		finalMuzzle.localScale = new Vector3(2f, 2f, 2f);
		
		// Enemies come from the owner's trigger script within lightningGunSearchRadius of the
		// bullet. The struck enemy is removed so it does not also receive an arc.
		List<GameObject> allEnemies = harryCtrlScript.triggerScript.getEnemiesWithinRange(SettingsManager.Instance.lightningGunSearchRadius, transform.position);
		if (hitEnemy != null) {
			allEnemies.Remove (hitEnemy);
		}
		
		foreach (GameObject curEnemy in allEnemies) {
			
			// create chain middle
			Vector3 posDiff = curEnemy.transform.position - transform.position;
			// Each arc is rotated so its local up axis points from the bullet to the chained
			// enemy.
			Quaternion muzzleRot = Quaternion.FromToRotation(Vector3.up, posDiff);
			Transform middleMuzzle = createMuzzleEffect(muzzleRot);
			// Arc length is distance/120 on y, and the width uses the same ratio clamped to 1–3.
			// An enemy 240 units away gives a scale of (2, 2, 1); one 60 units away gives (1, 0.5,
			// 1).
			Vector3 scale = new Vector3(Mathf.Clamp(posDiff.magnitude/120f, 1f, 3f),posDiff.magnitude/120f, 1f);
			middleMuzzle.localScale = scale;
			middleMuzzle.gameObject.GetComponent<Renderer>().material.SetFloat("_HueShift", currentHueShift);

			// hits the current enemy
			callBulletHit(curEnemy);

			UIManager.Instance.addToMultiMeter(harryCtrlScript);
		}
		
		// hits the focussed enemy
		callBulletHit(hitEnemy);
		
		playCorrectClip("LaserGun_Hit");
		
		// The completion handler despawns the bullet and then clears itself, so a later clip on
		// this pooled animator does not run it again.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			destroyBullet();
			animator.AnimationCompleted = null;
		};
		
	}
	
	public override void playRoofExplosion(Collider coll, Vector3 rotation) {
		
		SoundManager.Instance.playSoundSFX(audioChainLightingHit);

		if (trailRender != null) {
			trailRender.enabled = false;
		}
		playCorrectClip("LaserGun_Hit");
		
		// creates additionally a ceiling explosion mark:
		if (coll.tag != "platform") {
			Transform ceilingMark = PoolManager.Pools["effects"].Spawn(ceilingMarkTrans, new Vector3(transform.position.x, transform.position.y, transform.position.z + 10f), transform.rotation);
			ceilingMark.parent = coll.transform;
			ceilingMark.Rotate(rotation);
		}		
		
		// rotate sprite
		animator.gameObject.transform.Rotate(rotation);
		
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			destroyBullet();
			animator.AnimationCompleted = null;
		};
		
		hitSomething = true;
	}
	
	
	/// <summary>
	/// Uses the double prefab while the damage powerup is on, checked on LevelManager's
	/// harryCtrlScript, and spawns the effect 100 units lower on z than the bullet.
	/// </summary>
	private Transform createMuzzleEffect(Quaternion inputRot) {

		Transform tmpMuzzle;
		if (LevelManager.Instance.harryCtrlScript.triggerScript.weaponDamagePowerupIsOn) {
			tmpMuzzle = PoolManager.Pools["effects"].Spawn(electricMuzzlePrefabDouble, new Vector3(transform.position.x, transform.position.y, transform.position.z - 100f), inputRot);
		} else {
			tmpMuzzle = PoolManager.Pools["effects"].Spawn(electricMuzzlePrefab, new Vector3(transform.position.x, transform.position.y, transform.position.z - 100f), inputRot);
		}
		
		return tmpMuzzle;
	}
}
