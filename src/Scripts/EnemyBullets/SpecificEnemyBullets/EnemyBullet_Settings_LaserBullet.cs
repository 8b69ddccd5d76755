/*
 * Drives a laser enemy bullet whose flight and hit clip names are set per instance; Initialize
 * passes direction and speed to the movement component and aims the sprite at the player. Touching
 * a bubble, floor, wall, player, roof or platform disables the collider and despawns the bullet
 * after the hit clip, or at once if no hit clip is named.
 */
using UnityEngine;

public class EnemyBullet_Settings_LaserBullet : EnemyBullet_Base
{
	public string hitAnimClipName = "LaserGun_Hit";
	public string flyingAnimClipName = "LaserGun_Bullet";
	private tk2dSpriteAnimator animator;
	private EnemyBullet_Move_LaserBullet moveScript;

	void Awake()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
		moveScript = GetComponent<EnemyBullet_Move_LaserBullet>();
	}

	void OnSpawned()
	{
		// Restores normal scale, since a floor hit flips the sprite and pooled instances are
		// reused.
		animator.Sprite.scale = new Vector3(1, 1, 1);
		GetComponent<Collider>().enabled = true;
	}	

	public void Initialize (Vector3 moveDirection, float inputDamagePower, float inputSpeed)
	{
		if (flyingAnimClipName != string.Empty)
		{
			SpriteHelper.playClip(animator, flyingAnimClipName);
		}
		moveScript.moveDirection = moveDirection;
		moveScript.currentSpeed = inputSpeed;
		damagePower = inputDamagePower;

		Vector3 temp = SettingsManager.Instance.harryTrans.position - transform.position;
		transform.rotation = Quaternion.FromToRotation(Vector3.up, temp);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.tag == "floor")
		{
			// A floor hit clears the rotation and flips the sprite vertically before the hit clip
			// plays.
			transform.eulerAngles = Vector3.zero;
			animator.Sprite.scale = new Vector3(1, -1, 1);
		}
		if (coll.tag == "protectiveBubble" || coll.tag == "floor" || coll.tag == "wall" || coll.tag == "Player" || coll.tag == "roof" || coll.tag == "platform")
		{
			callDestroyBullet();
		}
		
	}

	void callDestroyBullet()
	{
		GetComponent<Collider>().enabled = false;
		if (hitAnimClipName != string.Empty)
		{
			SpriteHelper.playClip(animator, hitAnimClipName);
			animator.AnimationCompleted = (A_1, A_2) =>
			{
				destroyBullet();
				animator.AnimationCompleted = null;
			};
		}
		else
		{
			destroyBullet();
		}
	}

	


}
