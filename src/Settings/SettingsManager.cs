/*
 * Holds the game's tuning values and shared runtime state in one scene-persistent object reached
 * through Instance. It covers the player, five weapons and three power-ups, plus status flags,
 * counters, power-up meter rates, audio multipliers, health and score. Awake keeps the first
 * instance across scene loads and destroys any later one; every instance also turns on vSync,
 * clears pause and resets the time scale. Start caches the transform of the object tagged "Player"
 * if there is one. updateUpgradeTotals recomputes the "Total" fields of one weapon or power-up as
 * its base value plus its "APL" value times the upgrade level, taking that level from
 * GameManager's unlock tables in arcade mode and using 1 in any other mode.
 */
using UnityEngine;

[System.Serializable]
public class SettingsManager : MonoBehaviour
{

    #region SINGLETON PATTERN

    /// <summary>
    /// Assigned only in Awake by the first instance; other scripts read the shared settings through
    /// it.
    /// </summary>
    public static SettingsManager Instance
    {
        get;
        private set;
    }

    #endregion


    public int targetFrameRate = 60;


    public GameObject harryPrefab;

    public float harryHealthIncrease = 1.0f;

    public float harryWalkingSpeed = 1.0f;
    public float harryEnemyHitInvincibleTime = 0.75f;

    public float harryEnemyHitInvincRateMin = 0.15f;
    public float harryEnemyHitInvincRateMax = 0.03f;

    public float harryEnemyHitPushTime = 0.2f;
    public float harryEnemyHitPushSpeed = 650.0f;

    public float machineGunWalkSpeedMulti = 1.0f;

    public int machineGunAmmo = 200;

    public float machineGunMuzzleFlashTime = 0.05f;

    public Vector2 machineGunShakePower = new Vector2(6, 3);
    public float machineGunShakeDuration = 0.1f;

    public int machineGunUpgradeLevel = 1;

    public float machineGunReloadTimeBase = 0.2f;
    /// <summary>
    /// With a negative per-level value the reload time falls as the level rises: level 1 gives 0.2
    /// + (-0.1 × 1) = 0.1.
    /// </summary>
    public float machineGunReloadTimeAPL = -0.1f;
    /// <summary>
    /// The starting values of the "Total" fields are replaced whenever updateUpgradeTotals runs for
    /// that weapon.
    /// </summary>
    public float machineGunReloadTimeTotal = 0.2f;
    public float machineGunReloadTimeBoostMultiplier = 1.0f;
    public float machineGunReloadResetAfter = 5.0f;

    public float machineGunDamagePowerBase = 5.0f;
    public float machineGunDamagePowerMax = 5.0f;
    public float machineGunDamagePowerResetAfter = 5.0f;

    public float machineGunBulletSpeed = 300.0f;
    public float machineGunBulletSpeedAPL = 300.0f;
    public float machineGunBulletSpeedTotal = 300.0f;

    public float machineGunSpread = 30.0f;
    /// <summary>
    /// The spread total at level 1 is 30 + (-10 × 1) = 20.
    /// </summary>
    public float machineGunSpreadAPL = -10.0f;
    public float machineGunSpreadTotal = -10.0f;






    public float rocketLauncherWalkSpeedMulti = 0.8f;

    public float rocketLauncherMuzzleFlashTime = 0.5f;

    public Vector2 rocketLauncherShakePower = new Vector2(30.0f, 40.0f);
    public float rocketLauncherShakeDuration = 0.5f;
    public float rocketLauncherSpread = 30.0f;
    public float rocketLauncherSpreadRandom = 3.0f;

    public int rocketLauncherRocketsAmount = 5;
    public float rocketLauncherRocketsDelay = 0.01f;
    public int rocketLauncherUpgradeLevel = 1;

    public float rocketLauncherReloadBase = 1.5f;
    /// <summary>
    /// The rocket launcher reload total at level 1 is 1.5 + 2.5 × 1 = 4.0.
    /// </summary>
    public float rocketLauncherReloadAPL = 2.5f;
    public float rocketLauncherReloadTotal = 2.5f;
    public float rocketLauncherReloadBoostMultiplier = 2.5f;
    public float rocketLauncherReloadResetAfter = 5.0f;

    public float rocketLauncherDamagePowerBase = 5.0f;
    public float rocketLauncherDamagePowerMax = 5.0f;
    public float rocketLauncherDamagePowerResetAfter = 5.0f;

    public int rocketLauncherAmmo = 20;
    /// <summary>
    /// Ammo at level 1 is 20 + 50 × 1 = 70, which replaces the starting total of 100.
    /// </summary>
    public int rocketLauncherAmmoAPL = 50;
    public int rocketLauncherAmmoTotal = 100;

    public float rocketLauncherBulletSpeed = 600;
    /// <summary>
    /// Bullet speed at level 1 is 600 + 200 × 1 = 800.
    /// </summary>
    public float rocketLauncherBulletSpeedAPL = 200.0f;
    public float rocketLauncherBulletSpeedTotal = 200.0f;
    public float rocketLauncherBulletSpeedIncrease = 1.05f;

    public float rocketLauncherExploRadius = 5.0f;
    public float rocketLauncherExploRadiusAPL = 5.0f;
    public float rocketLauncherExploRadiusTotal = 5.0f;



    public float gatlingGunWalkSpeedMulti = 0.7f;
    public int gatlingGunBulletsLimit = 100;
    public float gatlingGunReleaseBulletAfter = 3.0f;
    public float gatlingGunBulletSpeed = 600.0f;
    public float gatlingGunBulletDistance = 30.0f;
    public float gatlingGunMuzzleFlashTime = 0.05f;
    public Vector2 gatlingGunShakePower = new Vector2(6, 4);
    public float gatlingGunShakeDuration = 0.05f;

    public float gatlingGunDamagePowerBase = 5.0f;
    public float gatlingGunDamagePowerMax = 5.0f;
    public float gatlingGunDamagePowerResetAfter = 5.0f;

    public int gatlingGunUpgradeLevel = 1;

    public float gatlingGunReloadTimeBase = 0.2f;
    /// <summary>
    /// This has no starting value, so it is 0 unless set in the Inspector, and then the reload
    /// total stays at the 0.2 base at every level.
    /// </summary>
    public float gatlingGunReloadTimeAPL;
    public float gatlingGunReloadTimeTotal;
    public float gatlingGunReloadTimeBoosMultiplier = 1.0f;
    public float gatlingGunReloadResetAfter = 5.0f;

    public int gatlingGunAmmo = 40;
    /// <summary>
    /// Gatling ammo at level 1 is 40 + 40 × 1 = 80.
    /// </summary>
    public int gatlingGunAmmoAPL = 40;
    public int gatlingGunAmmoTotal = 40;

    public float gatlingGunSpread = 30.0f;
    public float gatlingGunSpreadAPL = 30.0f;
    public float gatlingGunSpreadTotal = 30.0f;

    public float gatlingGunCoolDownTime = 3.0f;
    /// <summary>
    /// The cool-down total at level 1 is 3 + 3 × 1 = 6 seconds.
    /// </summary>
    public float gatlingGunCoolDownTimeAPL = 3.0f;
    public float gatlingGunCoolDownTimeTotal = 3.0f;

    public float gatlingGunFullMeterAdd = 0.002f;





    public float railGunWalkSpeedMulti = 1.0f;

    public Vector2 railGunShakePower = new Vector2(3, 8);
    public float railGunShakeDuration = 0.15f;
    
    public float railGunDamagePowerBase = 5.0f;
    public float railGunDamagePowerMax = 5.0f;
    public float railGunDamagePowerResetAfter = 5.0f;

    public int railGunUpgradeLevel = 1;

    public float railGunShockRateBase = 0.3f;
    /// <summary>
    /// The shock rate at level 1 is 0.3 + 0.3 × 1 = 0.6.
    /// </summary>
    public float railGunShockRateAPL = 0.3f;
    public float railGunShockRateTotal = 0.3f;
    public float railGunShockRateBoostMultiplier = 0.1f;
    public float railGunShockRateResetAfter = 5.0f;
    
    public int railGunAmmo = 5;
    /// <summary>
    /// Rail gun ammo at level 1 is 5 + 5 × 1 = 10.
    /// </summary>
    public int railGunAmmoAPL = 5;
    public int railGunAmmoTotal = 5;


    public float lightningGunWalkSpeedMulti = 1.0f;

    public float lightningGunRaySpeed = 0.5f;

    public float lightningGunReloadTimeBase = 0.2f;
    /// <summary>
    /// The reload total at level 1 is 0.2 + 0.2 × 1 = 0.4, which replaces the starting total of
    /// 1.0.
    /// </summary>
    public float lightningGunReloadTimeAPL = 0.2f;
    public float lightningGunReloadTimeBoostMultiplier = 1.0f;
    public float lightningGunReloadTimeTotal = 1.0f;
    public float lightningGunReloadResetAfter = 5.0f;

    public float lightningGunDamagePowerBase = 5.0f;
    public float lightningGunDamagePowerMax = 5.0f;
    public float lightningGunDamagePowerResetAfter = 5.0f;

    public int lightningGunUpgradeLevel = 1;
    public int lightningGunAmmo = 5;
    public int lightningGunAmmoAPL = 5;
    public int lightningGunAmmoTotal = 5;

    public float lightningGunBulletSpeed = 1600.0f;
    public float lightningGunBulletSpeedAPL = 1600.0f;
    public float lightningGunBulletSpeedTotal = 1600.0f;

    public float lightningGunSearchRadius = 400.0f;
    /// <summary>
    /// The search radius at level 1 is 400 + 400 × 1 = 800.
    /// </summary>
    public float lightningGunSearchRadiusAPL = 400.0f;
    public float lightningGunSearchRadiusTotal = 400.0f;




    /// <summary>
    /// The order of these values is their integer order, so inserting or reordering members changes
    /// any value stored or compared as a number.
    /// </summary>
    public enum weaponTypes
    {
        machineGun,
        railGun,
        rocketLauncher,
        gatlingGun,
        lightningGun,
        random,
    };

    public weaponTypes currentWeaponType;

    public Transform harryTrans;

    /// <summary>
    /// Runtime status flags live here on the persistent object, so they carry over between scenes
    /// unless something resets them; only pauseIsOn is reset, in Awake.
    /// </summary>
    public bool harryIsInvincible;
    public bool harryIsAnimated;
    public bool harryIsPushed;
    public bool harryIsGrounded;
    public bool harryIsGameOver;
    public bool harryIsSquashed;
    public bool harryIsMoving;
    public bool harryIsFiring;
    public bool harryIsBeaming;
    public bool harryIsInPickupState;
    public bool harryIsCharging;
    public bool pauseIsOn;

    public Transform freezeGrenadeTransPrefab;
    public AudioSource audioFreezeShatter;
    /// <summary>
    /// The power-up fields from here on have no starting values, so unless they are set in the
    /// Inspector their totals come out as 0 + 0 × level = 0.
    /// </summary>
    public int freezeUpgradeLevel;
    public float freezeHoldFor;
    public float freezeHoldForAPL;
    public float freezeHoldForTotal;


    public int rocketsUpgradeLevel;
    public Transform rocketTransPrefab;
    public Transform rocketStartTransPrefab;
    public Transform rocketStartFlashPrefab;
    /// <summary>
    /// This field is the base that updateUpgradeTotals adds the per-level rocket count to.
    /// </summary>
    public int rocketsNomberOfRockets;
    public int rocketsNumberOfRocketsAPL;
    public int rocketsNumberOfRocketsTotal;
    public float rocketsDamagePower;
    public float rocketsDamagePowerAPL;
    public float rocketsDamagePowerTotal;
    public float rocketsSpeed;



    public int speedUpUpgradeLevel;
    public AudioSource audioSpeedup;
    public float speedUpDuration;
    public float speedUpDurationAPL;
    public float speedUpDurationTotal;
    public float speedUpMultiplier;



    /// <summary>
    /// Shared counters that gameplay scripts are expected to update; nothing shown here resets
    /// them.
    /// </summary>
    public int bulletsFlyingInScene;

    public float enemyComboDamageScore;
    public int enemyCounterForAirBubble;
    public int enemyCounter;
    public int bulletsHeadHitEnemy;
    public int bulletsHitEnemy;
    public int bulletsHitRoof;


    /// <summary>
    /// The power-up meter's gain per hit; the power-up tutorial state swaps in 0.165 for its
    /// duration and restores this value afterwards.
    /// </summary>
    public float powerupMeterAdd = 0.02f;
    public float powerupMeterReduceRate = 0.0005f;


    public float soundSFXMultiplier = 1.0f;
    public float soundMusicMultiplier = 1.0f;

    /// <summary>
    /// Default health of 4 tanks and a health level of 16.
    /// </summary>
    public int harryHealthTanks = 4;
    public float harryHealthLevel = 16.0f;


    public int scoreMultiplier = 1;



    GameObject[] allEnemiesInScene;

    tk2dUIManager uiManagerTk2d;







    void Awake()
    {
        // The first instance claims Instance and survives scene loads, so its Inspector values
        // stay in force.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the lines below still run on a
            // duplicate and reset vSync, pause and time scale each time a scene containing another
            // copy loads.
            Destroy(gameObject);
        }

        QualitySettings.vSyncCount = 1;

        pauseIsOn = false;

        // Restores normal time in case the previous scene left time slowed or stopped.
        Time.timeScale = 1.0f;
    }

    // Use this for initialization
    void Start()
    {
        

        // FindGameObjectWithTag returns null when no object has the tag, and harryTrans then keeps
        // whatever it held before.
        GameObject obj = GameObject.FindGameObjectWithTag("Player");

        if (obj != null)
        {
            harryTrans = obj.transform;
        }
    }


    /// <summary>
    /// Update Upgrade level for upgrades
    /// </summary>
    public void updateUpgradeTotals(GameManager.upgradeables inputType)
    {
        // Only the listed upgrade types change anything. In arcade mode the weapon levels come
        // from allWeaponUnlocks entries 0 to 4 and the power-up levels from allPowerupUnlocks
        // entries 0 to 2, with currentLevel cast to int, which drops any fraction. Any other mode
        // uses level 1.
        switch (inputType)
        {
            case GameManager.upgradeables.machineGun:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    machineGunUpgradeLevel = (int) GameManager.Instance.allWeaponUnlocks[0].currentLevel;
                }
                else
                {
                    machineGunUpgradeLevel = 1;
                }

                // At level 2, for example, bullet speed is 300 + 300 × 2 = 900, reload is 0.2 +
                // (-0.1 × 2) = 0.0 and spread is 30 + (-10 × 2) = 10.
                machineGunBulletSpeedTotal = machineGunBulletSpeed + machineGunBulletSpeedAPL * machineGunUpgradeLevel;
                machineGunReloadTimeTotal = machineGunReloadTimeBase + machineGunReloadTimeAPL * machineGunUpgradeLevel;
                machineGunSpreadTotal = machineGunSpread + machineGunSpreadAPL * machineGunUpgradeLevel;
                break;
            case GameManager.upgradeables.railGun:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    railGunUpgradeLevel = (int) GameManager.Instance.allWeaponUnlocks[1].currentLevel;
                }
                else
                {
                    railGunUpgradeLevel = 1;
                }

                // At level 2 rail gun ammo is 5 + 5 × 2 = 15 and the shock rate is 0.3 + 0.3 × 2 =
                // 0.9.
                railGunAmmoTotal = railGunAmmo + railGunAmmoAPL * railGunUpgradeLevel;
                railGunShockRateTotal = railGunShockRateBase + railGunShockRateAPL * railGunUpgradeLevel;
                break;
            case GameManager.upgradeables.rocketLauncher:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    rocketLauncherUpgradeLevel = (int) GameManager.Instance.allWeaponUnlocks[2].currentLevel;
                }
                else
                {
                    rocketLauncherUpgradeLevel = 1;
                }

                // Four totals follow one level; at level 2 ammo is 20 + 50 × 2 = 120 and the
                // explosion radius is 5 + 5 × 2 = 15.
                rocketLauncherAmmoTotal = rocketLauncherAmmo + rocketLauncherAmmoAPL * rocketLauncherUpgradeLevel;
                rocketLauncherBulletSpeedTotal = rocketLauncherBulletSpeed + rocketLauncherBulletSpeedAPL * rocketLauncherUpgradeLevel;
                rocketLauncherExploRadiusTotal = rocketLauncherExploRadius + rocketLauncherExploRadiusAPL * rocketLauncherUpgradeLevel;
                rocketLauncherReloadTotal = rocketLauncherReloadBase + rocketLauncherReloadAPL * rocketLauncherUpgradeLevel;
                break;
            case GameManager.upgradeables.gatlingGun:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    gatlingGunUpgradeLevel = (int)GameManager.Instance.allWeaponUnlocks[3].currentLevel;
                }
                else
                {
                    gatlingGunUpgradeLevel = 1;
                }

                // At level 2 gatling ammo is 40 + 40 × 2 = 120 and spread is 30 + 30 × 2 = 90.
                gatlingGunAmmoTotal = gatlingGunAmmo + gatlingGunAmmoAPL * gatlingGunUpgradeLevel;
                gatlingGunReloadTimeTotal = gatlingGunReloadTimeBase + gatlingGunReloadTimeAPL * gatlingGunUpgradeLevel;
                gatlingGunCoolDownTimeTotal = gatlingGunCoolDownTime + gatlingGunCoolDownTimeAPL * gatlingGunUpgradeLevel;
                gatlingGunSpreadTotal = gatlingGunSpread + gatlingGunSpreadAPL * gatlingGunUpgradeLevel;
                break;
            case GameManager.upgradeables.lightningGun:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    lightningGunUpgradeLevel = (int)GameManager.Instance.allWeaponUnlocks[4].currentLevel;
                }
                else
                {
                    lightningGunUpgradeLevel = 1;
                }

                // At level 2 bullet speed is 1600 + 1600 × 2 = 4800 and the search radius is 400 +
                // 400 × 2 = 1200.
                lightningGunAmmoTotal = lightningGunAmmo + lightningGunAmmoAPL * lightningGunUpgradeLevel;
                lightningGunBulletSpeedTotal = lightningGunBulletSpeed + lightningGunBulletSpeedAPL * lightningGunUpgradeLevel;
                lightningGunReloadTimeTotal = lightningGunReloadTimeBase + lightningGunReloadTimeAPL * lightningGunUpgradeLevel;
                lightningGunSearchRadiusTotal = lightningGunSearchRadius + lightningGunSearchRadiusAPL * lightningGunUpgradeLevel;
                break;
            case GameManager.upgradeables.speedPowerup:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    speedUpUpgradeLevel = (int)GameManager.Instance.allPowerupUnlocks[0].currentLevel;
                }
                else
                {
                    speedUpUpgradeLevel = 1;
                }

                // Speed-up duration uses the first power-up unlock entry's level.
                speedUpDurationTotal = speedUpDuration + speedUpDurationAPL * speedUpUpgradeLevel;
                break;
            case GameManager.upgradeables.freezePowerup:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    freezeUpgradeLevel = (int)GameManager.Instance.allPowerupUnlocks[1].currentLevel;
                }
                else
                {
                    freezeUpgradeLevel = 1;
                }

                // Freeze hold time uses the second power-up unlock entry's level.
                freezeHoldForTotal = freezeHoldFor + freezeHoldForAPL * freezeUpgradeLevel;
                break;
            case GameManager.upgradeables.rocketsPowerup:
                if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
                {
                    rocketsUpgradeLevel = (int)GameManager.Instance.allPowerupUnlocks[2].currentLevel;
                }
                else
                {
                    rocketsUpgradeLevel = 1;
                }

                // Rocket count and damage use the third power-up unlock entry's level, on top of
                // the base values rocketsNomberOfRockets and rocketsDamagePower.
                rocketsNumberOfRocketsTotal = rocketsNomberOfRockets + rocketsNumberOfRocketsAPL * rocketsUpgradeLevel;
                rocketsDamagePowerTotal = rocketsDamagePower + rocketsDamagePowerAPL * rocketsUpgradeLevel;
                break;
        }
    }
}
