/*
 * Scientist bullet built on MachineGunBehaviour, with its own flight and impact clips. hitHead and
 * playRoofExplosion both play the hit clip and call destroyBullet once it finishes. The roof
 * version also leaves a pooled ceiling mark.
 */
using UnityEngine;




public class Scientist_BulletBehaviour : MachineGunBehaviour {



    public override void setBulletFlyAnim()
    {
		SpriteHelper.playClip(animator, "Bullet_Scientist");
	}

	public override void hitHead(GameObject hitEnemy = null){

		hitSomething = true;

		// The collider is turned off before the hit is reported, so the bullet cannot hit again
		// while the impact clip plays.
		GetComponent<Collider>().enabled = false;
		callBulletHit(hitEnemy);

		SpriteHelper.playClip(animator, "Bullet_Scientist_Hit");

		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
				destroyBullet();
				animator.AnimationCompleted = null;
		};
	}

	public override void playRoofExplosion(Collider coll, Vector3 rotation){

		SpriteHelper.playClip(animator, "Bullet_Scientist_Hit");

		Transform markTrans = PathologicalGames.PoolManager.Pools["effects"].Spawn(ceilingMarkTrans, transform.position, Quaternion.Euler(rotation));

		// The mark is parented to the struck collider, so it moves along with it.
		markTrans.parent = coll.transform;
		this.animator.gameObject.transform.Rotate(rotation);
		
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) {
			destroyBullet();
			animator.AnimationCompleted = null;
		};
		hitSomething = true;
	}
   

}
