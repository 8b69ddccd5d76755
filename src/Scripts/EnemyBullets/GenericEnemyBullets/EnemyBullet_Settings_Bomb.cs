/*
 * Runs a bomb-type enemy bullet through idle, activated, hit and exploding clips on a tk2d
 * animator. Spawning resets it to the idle clip and turns on gravity, physics collisions and its
 * collider. A hit marks the bomb activated and plays a hit clip that settles into an active idle
 * loop, but during freeze it explodes at once. Touching the player, a wall, the roof, a bullet or
 * the floor plays an air or ground explosion, and a one-shot AnimationCompleted callback despawns
 * the bullet when that clip ends.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Settings_Bomb : EnemyBullet_Settings_Base
{
	public override void OnSpawned()
	{
		setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyIsIdle);
		wasHit = false;
		rb.useGravity = true;
		rb.detectCollisions = true;
		GetComponent<Collider>().enabled = true;
		setStageSettings();
	}

	public override void updateEnergyLevel(float damagePower)
	{
		// The flag is set before the freeze check, so a bomb that explodes under freeze still
		// counts as activated.
		bombIsActivated = true;
		if (LevelManager.Instance.freezeIsOn == true)
		{
			destroyEnemy();
			return;
		}
		setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyIsHit);
	}

	public override IEnumerator destroyEnemyAfter (float destroyAfter)
	{
		yield break;
	}

	public override void destroyEnemy()
	{
		// Unlike the collision explosions, this only stops the bounce movement and leaves gravity
		// and physics running.
		bounceMoveScript.bounceSpeedMult = 0;
		GetComponent<Collider>().enabled = false;
		setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyBombExplodeInAir);
		// The callback clears itself after despawning, so later clips on the reused animator do
		// not despawn it again.
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}

	public override void destroyInAir()
	{
		setRBAttributesWhenCollided();
		setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyBombExplodeInAir);
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}

	public override void destroyOnGround()
	{
		setRBAttributesWhenCollided();
		// Casts downward from 250 units above onto "floor" so the ground explosion sits on the
		// floor surface.
		transform.position = RayHelper.getRayHitPos(new Vector3(transform.position.x, transform.position.y + 250, transform.position.z), Vector3.down, "floor");
		
		setAnimationClip(EnemyBullet_Settings_Base.animationStates.enemyBombExplodeOnGround);
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}

	void bounceOffBullet()
	{
		rb.AddRelativeForce(Vector3.up * 3000000);
	}

	void setRBAttributesWhenCollided()
	{
		GetComponent<Collider>().enabled = false;
		rb.useGravity = false;
		rb.detectCollisions = false;
		// Zeroing motion and rotation keeps the explosion sprite still and upright where the bomb
		// touched.
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
		transform.rotation = Quaternion.identity;
	}

	public override void setAnimationClip(animationStates newState)
	{
		currentAnimationState = newState;
		switch (currentAnimationState)
		{	
			case animationStates.enemyIsIdle:
			SpriteHelper.playClip(animator, "Bomb_Idle");
			animator.PlayFromFrame(1);
			break;

			case animationStates.enemyBombIsActivated:
			SpriteHelper.playClip(animator, "Bomb_Idle_Active");
			animator.PlayFromFrame(1);
			break;

			case animationStates.enemyIsHit:
			SpriteHelper.playClip(animator, "Bomb_Hit");
			animator.PlayFromFrame(1);
			// Queues a switch to the active idle loop for when the hit clip finishes.
			resetAnimToIdle();
			break;

			case animationStates.enemyBombExplodeOnGround:
			SpriteHelper.playClip(animator, "Bomb_Explode_Ground");
			animator.PlayFromFrame(1);
			break;

			case animationStates.enemyBombExplodeInAir:
			SpriteHelper.playClip(animator, "Bomb_Explode_Air");
			animator.PlayFromFrame(1);
			break;

			

		}
	}

	public override void resetAnimToIdle()
	{
		animator.AnimationCompleted = (A_1, A_2) =>
		{
			SpriteHelper.playClip(animator, "Bomb_Idle_Active");
			currentAnimationState = EnemyBullet_Settings_Base.animationStates.enemyBombIsActivated;
			animator.AnimationCompleted = null;
		};
	}

	public override void OnTriggerEnter(Collider coll)
	{
		callBulletHit(coll);
		if (coll.tag == "Player")
		{
			destroyInAir();
		}
		if (coll.tag == "wall")
		{
			destroyInAir();
		}
		if (coll.tag == "floor")
		{
			destroyOnGround();
		}
		if (coll.tag == "roof")
		{
			// Casts upward from 550 units below onto "roof" to place the explosion against the
			// roof surface.
			transform.position = RayHelper.getRayHitPos(new Vector3(transform.position.x, transform.position.y - 550, transform.position.z), Vector3.up, "roof");
			destroyInAir();
		}
		if (coll.tag == "bullet")
		{
			destroyInAir();
		}
	}

}
