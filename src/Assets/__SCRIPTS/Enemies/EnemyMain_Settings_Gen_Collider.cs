/*
 * Routes an enemy's trigger contacts to its EnemyMain_Settings_Base by the other collider's tag.
 * Entering bullets, walls, floor, roof, platforms, protective bubbles and the player each call a
 * bounce method, and bubbles are treated as platforms. A rail gun beam that stays inside hits
 * again each time the shock interval passes. Leaving a portal's open-portal trigger marks the
 * enemy as out of the portal.
 */
using UnityEngine;

public class EnemyMain_Settings_Gen_Collider : MonoBehaviour {

	public EnemyMain_Settings_Base enemyScript;

	[HideInInspector]
	public HarryController harryCtrlScript;
	[HideInInspector]
	public float shockStartTime;

	//---------- COLLISION ---------------

	public virtual void OnTriggerEnter(Collider coll){
		if(coll.tag == "bullet"){
			// Records the hit time so OnTriggerStay waits a full shock interval before the next
			// rail gun hit.
			shockStartTime = Time.time;
			enemyScript.bounceOffBullet(coll);
		}
		if(coll.tag == "wall"){
			enemyScript.bounceOffWall(coll);
		}
		if(coll.tag == "floor"){
			enemyScript.bounceOffGround(coll);
		}
		if(coll.tag == "roof"){
			enemyScript.bounceOffRoof(coll);
		}
		if(coll.tag == "platform"){
			enemyScript.bounceOffPlatform(coll);
		}
		if(coll.tag == "protectiveBubble"){
			enemyScript.bounceOffPlatform(coll);
		}
		if(coll.tag == "Player"){
			enemyScript.bounceOffPlayer(coll);
		}
	}

	public virtual void OnTriggerStay(Collider coll){
		//the railGun beam stays inside the enemy and shocks it every shock rate
		if(coll.tag == "bullet"){
			harryCtrlScript = LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);

			if(harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun && Time.time > shockStartTime + getShockRate()){
				shockStartTime = Time.time;
				enemyScript.bounceOffBullet(coll);
				UIManager.Instance.addToMultiMeter(harryCtrlScript);
			}
		}
	}

	public virtual void OnTriggerExit(Collider coll){
		//out through the open portal: now in the playing field (floor, walls, bullets count from here)
		if(coll.transform.parent != null && coll.transform.parent.GetComponent<PortalSpawner>() != null && coll.gameObject == coll.transform.parent.GetComponent<PortalSpawner>().openPortalTrigger){
			enemyScript.isInsidePortal = false;
		}
	}

	/// <summary>
	/// The boost multiplier scales the interval: a 0.5 s rate times 0.5 gives a hit every 0.25 s.
	/// </summary>
	private float getShockRate(){
		if(harryCtrlScript.triggerScript.weaponSpeedPowerupIsOn){
			return SettingsManager.Instance.railGunShockRateTotal * SettingsManager.Instance.railGunShockRateBoostMultiplier;
		}
		return SettingsManager.Instance.railGunShockRateTotal;
	}
}
