/*
 * Acid blobs use the base bouncing movement unchanged.
 */
using UnityEngine;

public class EnemyBullet_Move_Acid : EnemyBullet_Move_Base {
	
	
}
