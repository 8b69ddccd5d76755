/*
 * Fires pooled bullets from a point 120 units above this object, no more often than the level's
 * marine reload time allows. fire and fireRelease are virtual hooks for subclasses.
 */
using UnityEngine;

public class Scientist_Trigger : MonoBehaviour {

    public GameObject bulletPrefab;

    private float currentTime;

    public virtual void fireRelease() { }

    public virtual void fire() {

        // currentTime holds the time a shot was fired plus marineReloadTime, and getReloadTime
        // adds 0. With a reload of 0.5, a shot at t = 10 blocks further shots until t is past
        // 10.5.
        if (Time.time > currentTime + getReloadTime()) {

            Vector3 muzzleOffset = new Vector3(0, 120, 0);
            Vector3 muzzlePos = new Vector3(transform.position.x, transform.position.y + muzzleOffset.y, transform.position.z);

            // The bullet is taken from the "bullets" pool and uses this object's rotation.
            Transform bulletHolder = PathologicalGames.PoolManager.Pools["bullets"].Spawn(bulletPrefab.transform, muzzlePos, transform.rotation);
            BulletBehaviour bulletScript = bulletHolder.GetComponent<BulletBehaviour>();
            
            currentTime = Time.time + LevelManager.Instance.marineReloadTime;
        }
	}

    private float getReloadTime() {
        return 0;
    }
}
