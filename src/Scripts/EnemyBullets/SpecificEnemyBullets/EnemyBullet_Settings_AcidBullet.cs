/*
 * Fires an acid projectile: Initialize hands direction, speed and gravity to the movement
 * component on the same object and turns the sprite toward the player's position. Hitting level
 * geometry or the player plays a death sound and an explosion clip, and the bullet despawns when
 * that clip ends.
 */
using UnityEngine;

public class EnemyBullet_Settings_AcidBullet : EnemyBullet_Base
{
	[HideInInspector]public tk2dSpriteAnimator animator;
	private EnemyBullet_Move_AcidBullet moveScript;



	void Awake()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
		moveScript = GetComponent<EnemyBullet_Move_AcidBullet>();
	}

	public void Initialize (Vector3 moveDirection, float inputDamagePower, float inputSpeed, float inputGravity)
	{
		SpriteHelper.playClip(animator, "Projectile");
		moveScript.moveDirection = moveDirection;
		moveScript.currentSpeed = inputSpeed;
		moveScript.currentGravity = inputGravity;
		damagePower = inputDamagePower;

		Vector3 temp = SettingsManager.Instance.harryTrans.position - transform.position;
		// Points the sprite's up axis at the player, then zeroes the Y Euler angle so only the X
		// and Z angles remain.
		transform.rotation = Quaternion.FromToRotation(Vector3.up, temp);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
	}

	void OnSpawned()
	{
		GetComponent<Collider>().enabled = true;
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.tag == "floor" || coll.tag == "wall" || coll.tag == "roof" || coll.tag == "platform")
		{
			playExplosionOnGround();
		}
		if (coll.tag == "Player")
		{
			playExplosionOnHarry();
		}

	}

	void playExplosionOnGround()
	{
		SoundManager.Instance.playSoundSFX(audioDeathSFX, false, 0, transform.position);
		// Disabling the collider first keeps further triggers from restarting the explosion.
		GetComponent<Collider>().enabled = false;
		SpriteHelper.playClip(animator, "Projectile_ExplodeGround");
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}

	void playExplosionOnHarry()
	{
		SoundManager.Instance.playSoundSFX(audioDeathSFX, false, 0, transform.position);
		// Rotation is reset so the explosion on the player is drawn upright.
		transform.rotation = Quaternion.identity;
		GetComponent<Collider>().enabled = false;
		SpriteHelper.playClip(animator, "Projectile_ExplodeHarry");
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}



}
