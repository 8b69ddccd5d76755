/*
 * Dash bullet that damages whatever it hits, does nothing on roof contact, and counts frozen
 * Facehugger dashes in the Steam stats.
 */
using UnityEngine;

public class HarryDashBullet : BulletBehaviour {
	
	public HarryController inputHarryCtrlScript;

	/// <summary>
	/// Replaces the base Awake without calling it; the owner is taken from the inspector field.
	/// </summary>
	public override void Awake() {
		
		harryCtrlScript = inputHarryCtrlScript;
		
	}

	public override void hitHead(GameObject hitEnemy) {

		callBulletHit(hitEnemy);

		print("hit enemy is " + hitEnemy.name);
		// A stat is added and achievements are re-checked only when the enemy's name contains
		// Facehugger while freeze is on.
		if (hitEnemy.gameObject.name.Contains("Facehugger") && LevelManager.Instance.freezeIsOn) {
			print ("\t**** now adding value to facehugger dashed");
			SteamStats.Instance.totalFrozenFacehuggersDashed++;
			SteamStats.Instance.evaluateAchievements();
		}
	}

	public override void playRoofExplosion (Collider coll, Vector3 rotation)
	{
	}
}
