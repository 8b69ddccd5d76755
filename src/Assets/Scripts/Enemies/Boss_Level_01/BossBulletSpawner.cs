/*
 * Fires a burst of boss bullets from this transform, which initBulletShoot arms. Each Update spins
 * the spawner by rotationSpeed and spawns a bullet from the "enemies" pool whenever the spawn
 * interval has passed, until bulletsToSpawn are out. It can also turn the spawner toward the
 * player, with the target x kept within aimRange of the boss. The prefab's name decides which
 * bullet script gets initialized.
 */
using UnityEngine;

public class BossBulletSpawner : MonoBehaviour 
{
	public Enemy_Boss_Main bossScript;
    public Transform bulletPrefabTrans;

    public bool aimAtHarry = false;
    public bool aimUpwards = false;
    public float aimRange = 200.0f;
    public float shootRange = 500.0f;
    public Vector3 rotationSpeed = Vector3.zero;

    [HideInInspector]
    public int bulletCounter;
    [HideInInspector]
    public bool canShootBullets;
    [HideInInspector]
    public float spawnRate;
    [HideInInspector]
    public int bulletsToSpawn;
    [HideInInspector]
    public float bulletsDamage;
    [HideInInspector]
    public float bulletsSpeed;
    [HideInInspector]
    public float bulletsGravity;
    /// <summary>
    /// Starting far in the future keeps shootBullets from firing before initBulletShoot resets it
    /// to -10.
    /// </summary>
    [HideInInspector]
    public float bulletStartTime = 10000000000000f;
    [HideInInspector]
    public bool isAiming = false;


    private Quaternion origRot;
 
	void OnEnable()
	{
		// The rotation saved on enable is put back on disable, undoing the spin from rotationSpeed
		// and the aiming.
		origRot = transform.rotation;
	}
	
	void OnDisable()
	{
		transform.rotation = origRot;
    }
    
    public virtual void Awake () 
	{
	
	}
	
	public virtual void Update () 
	{
        transform.Rotate(rotationSpeed * Time.deltaTime);
	    	
	    shootBullets();

        if (aimAtHarry) {
            // Target x is clamped to the boss animator's x ± aimRange: with the boss at 0,
            // aimRange 200 and the player at 350, the spawner aims at x 200.
            float harryXConstrained = Mathf.Clamp(SettingsManager.Instance.harryTrans.position.x, bossScript.animator.transform.position.x - aimRange, bossScript.animator.transform.position.x + aimRange);
            if (aimUpwards) {
                this.transform.LookAt(new Vector3(harryXConstrained, this.transform.position.y + 200, this.transform.position.z));
            } else {
                this.transform.LookAt(new Vector3(harryXConstrained, SettingsManager.Instance.harryTrans.position.y + 75, this.transform.position.z));
            }
            isAiming = true;
        } 
        else 
            isAiming = false;
    }
    
    public void initBulletShoot() {
        canShootBullets = true;
		bulletStartTime = -10;
        bulletCounter = 0;
    }

    public virtual void shootBullets() {
        if (canShootBullets) 
		{
			if (bulletCounter < bulletsToSpawn)
			{			
				if (Time.time > bulletStartTime + spawnRate) {
					createBullet();
					// The next shot waits until Time.time exceeds this value plus spawnRate, so
					// with spawnRate 0.5 a shot at 3.0 allows the next one after 4.0.
					bulletStartTime = Time.time + spawnRate;
					bulletCounter++;
				}
			} else {
				canShootBullets = false;
			}
		
        }
    }

    public void createBullet() {
        if (bulletPrefabTrans.gameObject.name == "Boss_01_Projectile")
        {       
            EnemyBullet_SimpleProjectile bulletScript = PathologicalGames.PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, this.transform.position, Quaternion.identity).GetComponent<EnemyBullet_SimpleProjectile>();
            bulletScript.Initialize(this.transform.forward, bulletsDamage, bulletsSpeed);
        }


        if (bulletPrefabTrans.gameObject.name == "Boss_01_BouncingBlob")
        {
            Enemy_BouncingBlob_Base bulletScript = PathologicalGames.PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, this.transform.position, Quaternion.identity).GetComponent<Enemy_BouncingBlob_Base>();

            // A forward x of exactly zero keeps the default of -1.
            int moveDir = -1;
            if (this.transform.forward.x > 0)
                moveDir = 1;
            if (this.transform.forward.x < 0)
                moveDir = -1;

            bulletScript.initialize(this.transform.forward, 2, false, 0, moveDir, null, 1.0f, 1.0f);
        }

    }
}
