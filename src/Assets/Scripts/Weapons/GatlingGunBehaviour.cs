/*
 * Gatling gun bullet built on the machine gun bullet. It uses a random spread within
 * ±gatlingGunSpreadTotal and a fixed bullet speed scaled by the owner's reversedSpeedMultiplier.
 * Enemy hits and roof hits end differently. Both set hitSomething to stop movement, play the hit
 * clip at unit scale and despawn when it completes. Enemy hits also disable the collider and apply
 * damage.
 */
using UnityEngine;
using PathologicalGames;

public class GatlingGunBehaviour : MachineGunBehaviour {

	/// <summary>
	/// Random.Range with floats includes both ends, so a total of 5 gives any value from -5 to 5.
	/// </summary>
	public override float getSpreadAmount() {
		return (Random.Range(SettingsManager.Instance.gatlingGunSpreadTotal * -1f, SettingsManager.Instance.gatlingGunSpreadTotal));
	}

	public override void FixedUpdate() {
		
		if (!hitSomething) {
			direction = getDirection();
			transform.Translate(direction * SettingsManager.Instance.gatlingGunBulletSpeed * harryCtrlScript.reversedSpeedMultiplier * Time.deltaTime);
		}
	}

	public override void setBulletFlyAnim() {
		playCorrectClip("GatingGun_Bullet");
	}
	
	public override void hitHead(GameObject hitEnemy = null) {

		// Enemy hits use a fixed small vertical shake, while roof hits read the shake power and
		// duration from settings.
		CameraShake.Instance.startShake(new Vector3(0f, 4f, 0f), 0.15f);
		
		hitSomething = true;
		
		// disable the objects collider
		GetComponent<Collider>().enabled = false;
		
		callBulletHit(hitEnemy);

		// The sprite scale is reset to 1 before the hit clip plays, for both enemy and roof hits.
		animator.Sprite.scale = new Vector3(1f, 1f, 1f);
		playCorrectClip("GatlingGun_Hit");
		
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			destroyBullet();
			animator.AnimationCompleted = null;
		};
		
	}
	
	public override void playRoofExplosion(Collider coll, Vector3 rotation) {
		
		playHitSound();
		
		animator.Sprite.scale = new Vector3(1f, 1f, 1f);
		playCorrectClip("GatlingGun_Hit");
		
		CameraShake.Instance.startShake(new Vector3(SettingsManager.Instance.gatlingGunShakePower.x, SettingsManager.Instance.gatlingGunShakePower.y, 0f), SettingsManager.Instance.gatlingGunShakeDuration);

		// creates additionally a ceiling explosion mark:
		if (coll.tag != "platform" && !coll.gameObject.name.Contains("Acid")) {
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
}
