/*
 * Spawns marine bullets from the "bullets" pool, in front of and above the marine, whenever fire
 * is called after the reload time has passed and canFire is set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Marine_Trigger : MonoBehaviour {
	public Marine_Base baseScript;
	public GameObject bulletPrefab;
	private float currentTime;

	public virtual void fireRelease(){}

	public virtual void fire(){
		// currentTime stores the last shot time plus marineReloadTime, and getReloadTime adds 0.
		// The next shot is therefore allowed once Time.time passes that stored value.
		if (Time.time > currentTime + getReloadTime()){
			if (baseScript.canFire){
				// The sprite's scale.x (±1) puts the muzzle 20 units toward the facing side and
				// 180 units up.
				Vector3 shootPosOffsetMain = new Vector3(baseScript.mainAnimator.Sprite.scale.x * 20, 180, 0);
				Vector3 spawnPos = new Vector3(transform.position.x + shootPosOffsetMain.x, transform.position.y + shootPosOffsetMain.y, transform.position.z);

				Transform newBullet = PathologicalGames.PoolManager.Pools["bullets"].Spawn(bulletPrefab.transform, spawnPos, transform.rotation);
				BulletBehaviour bulletScript = newBullet.GetComponent<BulletBehaviour>();

				currentTime = Time.time + LevelManager.Instance.marineReloadTime;
			}
		}
	}

	/// <summary>
	/// Always returns 0, so the whole cooldown comes from marineReloadTime stored in currentTime.
	/// </summary>
	private float getReloadTime(){
		float newReloadTime = 0;

		return newReloadTime;
	}
} //End of class
