/*
 * Bomb movement: touching a player, wall or roof goes to the settings script's destroyInAir and
 * the floor goes to destroyOnGround. Only a bullet still lifts it.
 */
using UnityEngine;

public class EnemyBullet_Move_Bomb : EnemyBullet_Move_Base {
	
	#region xySettings
	public override void OnTriggerEnter(Collider coll) {
        if (coll.tag == "Player") {
            enemyScript.destroyInAir();
        }

        if (coll.tag == "wall") {
			enemyScript.destroyInAir();
        }

        if (coll.tag == "floor") {
			enemyScript.destroyOnGround();
        }

        if (coll.tag == "roof") {
			enemyScript.destroyInAir();
        }

        if (coll.tag == "bullet") {
               bounceOffBullet();
        }
    }
	#endregion
	}
