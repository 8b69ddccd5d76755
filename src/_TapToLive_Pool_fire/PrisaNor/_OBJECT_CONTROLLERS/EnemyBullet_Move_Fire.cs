/*
 * Moves like the base bouncer, but bullet contact causes no lift.
 */
using UnityEngine;

public class EnemyBullet_Move_Fire : EnemyBullet_Move_Base {
	

		#region bounce off
		public override void bounceOffBullet(){
		}
		#endregion
}
