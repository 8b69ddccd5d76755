/*
 * A machine-gun bullet variant that uses its own flying and impact clips. On hitting a target or a
 * ceiling it stops, plays the impact clip and calls destroyBullet once that clip finishes. Unlike
 * the base class, it leaves the trail renderer and particle trail as they are and plays no hit
 * sound on a ceiling hit.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Marine_BulletBehaviour : MachineGunBehaviour {

	public override void setBulletFlyAnim(){
		SpriteHelper.playClip(animator, "Bullet_Scientist");
	}

	public override void hitHead(GameObject hitEnemy = null){
		// Setting hitSomething stops the base FixedUpdate from moving the bullet any further.
		hitSomething = true;
		GetComponent<Collider>().enabled = false;
		callBulletHit(hitEnemy);

		SpriteHelper.playClip(animator, "Bullet_Scientist_Hit");
		// The handler clears itself so that a later clip on the same pooled animator cannot
		// destroy the bullet a second time.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
			destroyBullet();
			animator.AnimationCompleted = null;
		};
	}

	public override void playRoofExplosion(Collider coll, Vector3 rotation){
		SpriteHelper.playClip(animator, "Bullet_Scientist_Hit");
		// The ceiling mark is spawned at the bullet's own position with no z shift and for any
		// collider tag. It is parented to the hit collider so it moves with that object.
		Transform t = PathologicalGames.PoolManager.Pools["effects"].Spawn(ceilingMarkTrans, transform.position, Quaternion.Euler(rotation));
		t.parent = coll.transform;
		animator.gameObject.transform.Rotate(rotation);
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
			destroyBullet();
			animator.AnimationCompleted = null;
		};
		hitSomething = true;
	}
} //End of class
