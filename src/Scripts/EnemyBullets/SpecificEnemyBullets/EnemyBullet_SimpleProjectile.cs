/*
 * Moves a straight-flying enemy projectile each frame and destroys it on contact, with two flags
 * deciding how it treats platforms.
 */
using UnityEngine;

public class EnemyBullet_SimpleProjectile : EnemyBullet_Base
{
	public bool canDestroyPlatform = false;
	public bool canCollideWithPlatform = false;
	private tk2dSpriteAnimator animator;
	private Vector3 moveDirection;
	private float bulletSpeed;
	private float currentSpeed;



	void Awake()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
	}

	public void Initialize (Vector3 inputMoveDirection, float inputDamagePower, float inputSpeed)
	{
		SpriteHelper.playClip(animator, "Projectile");
		GetComponent<Collider>().enabled = true;
		moveDirection = inputMoveDirection;
		bulletSpeed = inputSpeed;
		currentSpeed = bulletSpeed;
		damagePower = inputDamagePower;
	}

	void OnSpawned()
	{
		GetComponent<Collider>().enabled = true;
		SpriteHelper.playClip(animator, "Projectile");
	}

	void Update()
	{
		// The step is moveDirection times speed times frame time: direction (1,0,0) at speed 200
		// over 0.02 s moves 4 units along X. The direction is not normalized here, so its length
		// also scales the speed.
		transform.position = new Vector3(transform.position.x + (moveDirection.x * Time.deltaTime * currentSpeed), transform.position.y + (moveDirection.y * Time.deltaTime * currentSpeed), transform.position.z + (moveDirection.z * Time.deltaTime * currentSpeed));
		// Turns the sprite's up axis along the flight direction.
		transform.rotation = Quaternion.FromToRotation(Vector3.up, moveDirection.normalized);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.tag == "floor" || coll.tag == "protectiveBubble" || coll.tag == "wall" || coll.tag == "Player" || coll.tag == "roof")
		{
			// Speed drops to zero so the bullet stays put while its hit clip plays.
			currentSpeed = 0;
			callDestroyBullet();
		}
		if (coll.tag == "platform")
		{
			// With canDestroyPlatform the platform takes a hit from this bullet's collider; only
			// canCollideWithPlatform stops the bullet, so with both off it passes through.
			if (canDestroyPlatform == true)
			{
				FloatingPlatformBehaviour temp = coll.GetComponent<FloatingPlatformBehaviour>();
				if (temp != null)
				{
					temp.bulletHit(GetComponent<Collider>());
				}
			}
			if (canCollideWithPlatform == true)
			{
				currentSpeed = 0;
				callDestroyBullet();
			}
		}
	}

	void callDestroyBullet()
	{
		GetComponent<Collider>().enabled = false;
		SpriteHelper.playClip(animator, "Projectile_Hit");
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			destroyBullet();
			animator.AnimationCompleted = null;
		};

	}
}
