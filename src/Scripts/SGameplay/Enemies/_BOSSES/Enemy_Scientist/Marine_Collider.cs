/*
 * Trigger hitbox for the marine. While the marine is following the player, enemies and enemy
 * bullets that touch it pass their damagePower into updateHealth. While it is dropping or falling,
 * touching a floor or platform snaps it to the ground and clears isDropping, which the drop and
 * fall states wait for before they land. Leaving a "leftDoor" trigger turns on canFire, which
 * Marine_Trigger checks before each shot.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Marine_Collider : MonoBehaviour {
	public Marine_Base baseScript;

	private void OnTriggerEnter (Collider coll){
		float damagePower = 0;

		if (coll.tag == "enemy"){
			// Contact damage counts only in the running-with-player state; in any other state a
			// touch has no effect.
			if (baseScript.fsmManager.currentState.GetType() == typeof(State_Marine_isRunningWithHarry)){
				EnemyMain_Settings_Gen_Collider enemyGeneralScript = coll.gameObject.GetComponent<EnemyMain_Settings_Gen_Collider>();
				Enemy_Boss_BulletCollider enemyBossScript = coll.gameObject.GetComponent<Enemy_Boss_BulletCollider>();

				// Regular enemies and bosses keep damagePower on different scripts, so each
				// component is looked up separately and each one found adds its own damage.
				if (enemyGeneralScript != null){
					damagePower = enemyGeneralScript.enemyScript.damagePower;
					baseScript.updateHealth(damagePower);
				}

				if (enemyBossScript != null){
					damagePower = enemyBossScript.bossScript.damagePower;
					baseScript.updateHealth(damagePower);
				}
			}
		}

		if (coll.tag == "enemyBullet"){
			if (baseScript.fsmManager.currentState.GetType() == typeof(State_Marine_isRunningWithHarry)){
				EnemyBullet_Base bulletScript = coll.gameObject.GetComponent<EnemyBullet_Base>();
				damagePower = bulletScript.damagePower;
				baseScript.updateHealth(damagePower);
			}
		}

		if (coll.tag == "floor" || coll.tag == "platform"){
			// Because && binds tighter than ||, this means: in the dropping state, or in the
			// falling state while isDropping is still true.
			if (baseScript.fsmManager.currentState.GetType() == typeof(State_Marine_isDropping) || 
			    baseScript.fsmManager.currentState.GetType() == typeof(State_Marine_isFalling) && baseScript.isDropping){
				// The ray starts 200 units above this collider and points down, and only
				// bottom-collision tags count, so the hit point is the surface underneath.
				RaycastHit rayHit = RayHelper.getClosestRayHit(new Vector3(transform.position.x, transform.position.y + 200, transform.position.z), Vector3.down, baseScript.charCollScript.collTagsForBottom);
				float currentDist = (baseScript.transform.position - rayHit.point).magnitude;
				
				// The distance is measured from the marine's root transform. For example, a ground
				// point 120 units below snaps the marine onto it, while one 170 units below is
				// ignored until a later trigger contact.
				if (currentDist < 150f){
					baseScript.transform.position = rayHit.point;
					baseScript.isDropping = false;
				}
			}
		}
	}

	private void OnTriggerExit(Collider coll){
		if (coll.tag == "leftDoor"){
			// canFire is never cleared here, so once the marine has passed the door it may fire
			// from then on.
			baseScript.canFire = true;
		}
	}
} //End of class
