using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using SuperSplines;
using UnityEngine;

public class TriggerAmmo : MonoBehaviour {

	[HideInInspector]
	public int ammo = 20;							// How much ammo the 'Trigger' is loaded with
	[HideInInspector]
	public float reloadTime = 0.2f;					// The time in seconds that the 'Trigger' needs to reload ONE projectile so it can shoot it.
	[HideInInspector]
	public float reloadTimeBoostMultiplier = 0.05f;	// Multiplier applied to the reload time while the fire rate power-up is on.
	[HideInInspector]
	public float reloadTimeMin = 0.1f;				// Minimum time it needs to reload a projectile.
	[HideInInspector]
	public float reloadPowerResetAfter = 10f;		// Time after which reload power resets to minimum, this is normally only activated for a short time.
	[HideInInspector]
	public float damagePower = 1f;					// The power a projectile issues with Harry's 'Trigger' when it collides with an enemy.
	[HideInInspector]
	public float damagePowerMin = 1f;				// The minimum power a projectile issues with Harry's 'Trigger'.
	[HideInInspector]
	public float damagePowerMax = 2f;				// The maximum power a projectile issues with Harry's 'Trigger'.
	[HideInInspector]
	public float damagePowerResetAfter = 10f;		// Time after which damage power resets to minimum, this is normally only activated for a short time.
	[HideInInspector]
	public float railGunShockRate = 0.3f;			// The time in seconds that the railGun has between shocks, the hot point.
	[HideInInspector]
	public float weaponEnhanceStartTime = 100000000000000f;		// Time at which enhanced damage was set
	[HideInInspector]
	public float weaponReloadStartTime = 100000000000000f;		// Time at which enhanced fire speed was set
	[HideInInspector]
	public bool weaponSpeedPowerupIsOn = false;		// Is weapon speed enhanced?
	[HideInInspector]
	public bool weaponDamagePowerupIsOn = false;	// Is weapon damage enhanced?
	[HideInInspector]
	public bool isCharging = false;					// Is 'Trigger' charging?
	public GameObject[] allBulletPrefabs;			// Array containing all bullet prefabs, these are loaded into a pool manager.
	[HideInInspector]
	public float bulletHueShift;					// A hueshift that is passed onto the bullet after instantiation.

	public GameObject muzzleCharger;						// The object that houses the 'charging' animation.
	[HideInInspector]
	public float chargeAmountMax = 10f;						// The maximum time that the trigger can charge.
	[HideInInspector]
	public float chargeSpeedIncrease = 0.01f;				// Charge speed increase rate as it charges.
	[HideInInspector]
	public HarryController harryCtrlScript;					// Reference to this. 'Trigger' equals a weapon in Harry's prefab and includes all the maths for firing.
	[HideInInspector]
	public int currentAmmo = 0;								// How much ammo this weapon has left.
	tk2dUISpriteAnimator muzzleChargerAnimator;				// Sprite animator used to play charging animation.
	[HideInInspector]
	public float currentTime;								// Time of the game since last shot.
	/// <summary>
	/// Infinity means no flash is running. The flash tests also require muzzleIsOn.
	/// </summary>
	float muzzleFlashStartTime = float.PositiveInfinity;	// Sets the start of the muzzle flash.
	float chargeAmount;										// Current charge amount of this 'Trigger'.
	bool muzzleIsOn = false;								// Is the weapon firing? Used for switching between idle animation and firing animation.
	[HideInInspector]
	public bool canPlayEmptyFire = false;					// Determines if we're out of ammo. If we are out of ammo, Harry will play the default animation.
	[HideInInspector]
	public RailGunBehaviour railGunInstance;				// Instance of the railgun prefab, below are some railgum variables which don't need further explanation.

	// Gatling
	public GameObject gatlingGunElementsObj;								// Houses the two gatling gun smokestacks and the meter.
	public GameObject gatlingGunMeterMaskObj;								// Masking object for the gatling gun meter.
	public tk2dSpriteAnimator gatlingGunMeterEmptyAnim, gatlingGunMeterFullAnim; // Sprite animators for gatling gun meter.
	public AudioSource audioGatlingStart;									// Audio source for gatling gun start.
	public AudioSource audioGatlingLoop;									// Audio source for gatling gun loop.
	public AudioSource audioGatlingEnd;										// Audio source for gatling gun end.
	public AudioSource audioGatlingOverheat;								// Audio source for gatling gun overheat.
	public tk2dSpriteAnimator gatlingGunSmokeAnim;							// Sprite animator for gatling gun smoke.

	bool gatlingGunIsOverheated;										// Is the gun currently overheated?
	[HideInInspector]
	public bool triggerIsDown = false;			// Some weapons need this check, since there is no option for button mashing (when it's turned off)
	[HideInInspector]
	public bool canShootSingleBullets = true;   // Same but for lateron fire, less inputs over longer period.

	AudioSource currentGatlingIdleAudio;		// Audio source currently playing for gatling (only if there are bullets coming out).
	AudioSource currentGatlingStartAudio;		// Audio source currently playing for gatling start.
	AudioSource currentGatlingOverheatAudio;	// Audio source currently playing for gatling overheat.

	float gatlingCurrentMeterValue = 0f;		// Current value of gatling gun meter.

	float releaseBulletsAfter = 0.1f;

	public virtual void Awake () {
		// A HarryController must sit on the direct parent, or every later use fails.
		harryCtrlScript = gameObject.transform.parent.GetComponent<HarryController>();
		muzzleChargerAnimator = muzzleCharger.GetComponent<tk2dUISpriteAnimator>();
		// Start later overwrites this with the settings values for every weapon except the machine
		// gun.
		currentAmmo = ammo; // Set ammo equal to the ammo set per prefab, this will show up in managager.
	}

	// Use this for initialization
	void Start () {
		getSettingsManagerSettings();
	}

	public delegate void TriggerPowerupEvent();
	/// <summary>
	/// These events are static, so they fire for every instance and every subscriber.
	/// </summary>
	public static event TriggerPowerupEvent fireSetToMaxSpeed, fireSetToMaxDamage, fireSetToMinSpeed, fireSetToMinDamage;

	public virtual void getSettingsManagerSettings() {
		canShootSingleBullets = true;
		deleteRailGun();
		gatlingCurrentMeterValue = 0f;
		// This casts between two separate enums, so their underlying values must line up.
		SettingsManager.Instance.currentWeaponType = (SettingsManager.weaponTypes)harryCtrlScript.currentWeaponType;

		switch (harryCtrlScript.currentWeaponType) {
		case HarryController.weaponTypes.machineGun:
			// Base and minimum start equal. The boost works through getReloadBase and the
			// multiplier.
			this.reloadTime = SettingsManager.Instance.machineGunReloadTimeTotal;
			this.reloadTimeMin = SettingsManager.Instance.machineGunReloadTimeTotal;
			this.reloadTimeBoostMultiplier = SettingsManager.Instance.machineGunReloadTimeBoostMultiplier;
			this.reloadPowerResetAfter = SettingsManager.Instance.machineGunReloadResetAfter;
			this.damagePower = SettingsManager.Instance.machineGunDamagePowerBase;
			this.damagePowerMin = SettingsManager.Instance.machineGunDamagePowerBase;
			this.damagePowerMax = SettingsManager.Instance.machineGunDamagePowerMax;
			this.damagePowerResetAfter = SettingsManager.Instance.machineGunDamagePowerResetAfter;
			SettingsManager.Instance.updateUpgradeTotals(GameManager.upgradeables.machineGun);
			break;
		case HarryController.weaponTypes.rocketLauncher:
			this.ammo = SettingsManager.Instance.rocketLauncherAmmoTotal;
			this.currentAmmo = SettingsManager.Instance.rocketLauncherAmmoTotal;
			this.reloadTime = SettingsManager.Instance.rocketLauncherReloadTotal;
			this.reloadTimeMin = SettingsManager.Instance.rocketLauncherReloadTotal;
			this.reloadTimeBoostMultiplier = SettingsManager.Instance.rocketLauncherReloadBoostMultiplier;
			this.reloadPowerResetAfter = SettingsManager.Instance.rocketLauncherReloadResetAfter;
			this.damagePower = SettingsManager.Instance.rocketLauncherDamagePowerBase;
			this.damagePowerMin = SettingsManager.Instance.rocketLauncherDamagePowerBase;
			this.damagePowerMax = SettingsManager.Instance.rocketLauncherDamagePowerMax;
			this.damagePowerResetAfter = SettingsManager.Instance.rocketLauncherDamagePowerResetAfter;
			SettingsManager.Instance.updateUpgradeTotals(GameManager.upgradeables.rocketLauncher);
			break;
		case HarryController.weaponTypes.gatlingGun:
			this.reloadTime = SettingsManager.Instance.gatlingGunReloadTimeTotal;
			this.reloadTimeMin = SettingsManager.Instance.gatlingGunReloadTimeTotal;
			this.reloadTimeBoostMultiplier = SettingsManager.Instance.gatlingGunReloadTimeBoosMultiplier;
			this.reloadPowerResetAfter = SettingsManager.Instance.gatlingGunReloadResetAfter;
			this.damagePower = SettingsManager.Instance.gatlingGunDamagePowerBase;
			this.damagePowerMin = SettingsManager.Instance.gatlingGunDamagePowerBase;
			this.damagePowerMax = SettingsManager.Instance.gatlingGunDamagePowerMax;
			this.damagePowerResetAfter = SettingsManager.Instance.gatlingGunDamagePowerResetAfter;
			this.releaseBulletsAfter = SettingsManager.Instance.gatlingGunReleaseBulletAfter;
			this.ammo = SettingsManager.Instance.gatlingGunAmmoTotal;
			this.currentAmmo = SettingsManager.Instance.gatlingGunAmmoTotal;
			SettingsManager.Instance.updateUpgradeTotals(GameManager.upgradeables.gatlingGun);
			break;
		case HarryController.weaponTypes.railGun:
			// Ammo is per pickup of this weapon.
			this.ammo = SettingsManager.Instance.railGunAmmo;
			this.currentAmmo = SettingsManager.Instance.railGunAmmo;
			this.railGunShockRate = SettingsManager.Instance.railGunShockRateBase;
			this.reloadPowerResetAfter = SettingsManager.Instance.railGunShockRateResetAfter;
			this.damagePowerResetAfter = SettingsManager.Instance.railGunDamagePowerResetAfter;
			this.damagePower = SettingsManager.Instance.railGunDamagePowerBase;
			this.damagePowerMin = SettingsManager.Instance.railGunDamagePowerBase;
			this.damagePowerMax = SettingsManager.Instance.railGunDamagePowerMax;
			SettingsManager.Instance.updateUpgradeTotals(GameManager.upgradeables.railGun);
			break;
		case HarryController.weaponTypes.lightningGun:
			// Ammo is per pickup of this weapon.
			this.ammo = SettingsManager.Instance.lightningGunAmmo;
			this.currentAmmo = SettingsManager.Instance.lightningGunAmmo;
			this.reloadTime = SettingsManager.Instance.lightningGunReloadTimeBase;
			this.reloadTimeMin = SettingsManager.Instance.lightningGunReloadTimeBase;
			this.reloadTimeBoostMultiplier = SettingsManager.Instance.lightningGunReloadTimeBoostMultiplier;
			this.reloadPowerResetAfter = SettingsManager.Instance.lightningGunReloadResetAfter;
			this.damagePower = SettingsManager.Instance.lightningGunDamagePowerBase;
			this.damagePowerMin = SettingsManager.Instance.lightningGunDamagePowerBase;
			this.damagePowerMax = SettingsManager.Instance.lightningGunDamagePowerMax;
			this.damagePowerResetAfter = SettingsManager.Instance.lightningGunDamagePowerResetAfter;
			SettingsManager.Instance.updateUpgradeTotals(GameManager.upgradeables.lightningGun);
			break;
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// Power-up timers only count down in arcade mode.
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) { // Only in scroller mode

			// Check for powerup timer falldown.
			if (this.weaponSpeedPowerupIsOn) {
				if (harryCtrlScript.inputScript.fireIsDown) {
					// The bar drains only while fire is held, at reloadPowerResetAfter/20 of its x
					// scale per second. For example, 10 gives 0.5 per second, so a full bar (scale
					// 1) lasts 2 seconds of firing.
					float slidePower = UIManager.Instance.weaponPowerupRateProgressBar.transform.localScale.x - (reloadPowerResetAfter/20f)*Time.deltaTime;
					UIManager.Instance.updatePowerupNotification(UIManager.Instance.weaponPowerupRateProgressBar, slidePower);
					// This reads the bar after the update call. The power-up ends only once the
					// bar's x scale is 0 or below, and the flag is then cleared so draining stops.
					if(UIManager.Instance.weaponPowerupRateProgressBar.transform.localScale.x <= 0f){
						resetWeaponReload();
					}
				}
			}
			
			// Check for enhance timer falldown.
			if (this.weaponDamagePowerupIsOn) {
				if (harryCtrlScript.inputScript.fireIsDown) {
					float slidePower = UIManager.Instance.weaponPowerupDamageProgressBar.transform.localScale.x - (damagePowerResetAfter/20f)*Time.deltaTime;
					UIManager.Instance.updatePowerupNotification(UIManager.Instance.weaponPowerupDamageProgressBar, slidePower);
					if(UIManager.Instance.weaponPowerupDamageProgressBar.transform.localScale.x <= 0f){
						resetWeaponEnhance();
					}
				}
			}
		}

		if (muzzleCharger.activeSelf) { // Only if charger is on
			// The charger follows Harry on x only. It keeps its own y and z.
			muzzleCharger.transform.position = new Vector3(harryCtrlScript.transform.position.x, muzzleCharger.transform.position.y, muzzleCharger.transform.position.z);
		}
	}

	// Init the pressed fire
	public virtual void fireInit() {
		if(!harryCtrlScript.harryIsInPickupState){
			harryCtrlScript.harryIsFiring = true;
			
			switch(harryCtrlScript.currentWeaponType){
			case HarryController.weaponTypes.machineGun:
				
				deleteGatlingIdleSound();
				harryCtrlScript.harryIsBeaming = false;
				// In limited-ammo levels, pressing fire with the machine gun fires nothing here.
				if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.limitedAmmo) {
					fireSingleBullets();
				}
				break;
			case HarryController.weaponTypes.rocketLauncher:
				
				deleteGatlingIdleSound();
				fireSingleBullets();
				break;
			case HarryController.weaponTypes.gatlingGun:
				
				fireSingleBulletsLate();
				break;
			case HarryController.weaponTypes.lightningGun:
				
				deleteGatlingIdleSound();
				fireSingleBullets();
				break;
			case HarryController.weaponTypes.railGun:
				
				deleteGatlingIdleSound();
				fireCharge();
				break;
			}
		}
	}
	
	public void deleteGatlingIdleSound() {
		if (currentGatlingIdleAudio != null) {
			SoundManager.Instance.despawnSound(currentGatlingIdleAudio, "soundsSFX");
			currentGatlingIdleAudio = null;
		}
	}
	
	// Releasing the fire button
	public void releaseFireInit() {
		if(harryCtrlScript.harryIsInPickupState == false){
			harryCtrlScript.harryIsFiring = false;
			
			switch(harryCtrlScript.currentWeaponType){
			case HarryController.weaponTypes.machineGun:
				
				fireRelease();
				break;
			case HarryController.weaponTypes.rocketLauncher:
				
				fireRelease();
				break;
			case HarryController.weaponTypes.gatlingGun:
				
				// After an overheat, the end sound is skipped.
				if (!gatlingGunIsOverheated) {
					SoundManager.Instance.playSoundSFX(audioGatlingEnd, false, 0f);
				}
				deleteGatlingIdleSound();
				// Only the reference is dropped. The start sound was played without looping.
				currentGatlingStartAudio = null;
				
				fireRelease();
				break;
			case HarryController.weaponTypes.lightningGun:
				
				fireRelease();
				break;
			case HarryController.weaponTypes.railGun:
				
				fireReleaseChargedShot();
				break;
			}
		}
	}
	
	private void fireSingleBulletsLate() {
		if (!gatlingGunIsOverheated) {
			// chargeAmount builds up by Time.deltaTime on each call until it passes
			// releaseBulletsAfter. fireRelease sets it back to 0, so every new press spins up
			// again before bullets come out.
			if (chargeAmount > releaseBulletsAfter) {
				
				if (currentGatlingStartAudio != null) {
					SoundManager.Instance.despawnSound(currentGatlingStartAudio, "soundsSFX");
					currentGatlingStartAudio = null;
				}
				if (currentGatlingOverheatAudio != null) {
					SoundManager.Instance.despawnSound(currentGatlingOverheatAudio, "soundsSFX");
					currentGatlingOverheatAudio = null;
				}
				// The loop sound is started once per burst and kept until release, overheat or
				// empty ammo.
				if (currentGatlingIdleAudio == null) {
					currentGatlingIdleAudio = SoundManager.Instance.playSoundSFX(audioGatlingLoop, true, 0f);
				}
				
				harryCtrlScript.harryIsCharging = false;
				muzzleCharger.gameObject.SetActive(false);
				float rTime = getReloadTime();
				
				// currentTime is stored as Time.time + rTime, and this test adds rTime again, so
				// gatling shots are two reload times apart. For example, with rTime 0.1 a shot at
				// t=5 sets currentTime to 5.1, and the next shot needs t > 5.2.
				if (Time.time > currentTime + rTime && !gatlingGunIsOverheated && currentAmmo > 0) {
					// A full meter (1) turns what would have been a shot into an overheat. No ammo
					// is spent and no bullet is made.
					if (gatlingCurrentMeterValue < 1f) {
						updateAmmo ();
						createBullet();
						muzzleFlashStartTime = Time.time;
						muzzleIsOn = true;
						currentTime = Time.time + rTime;
					} else {
						deleteGatlingIdleSound ();
						gatlingGunIsOverheated = true;
					}
				}
				// An overheat switches straight to the empty clip even inside the flash window.
				if (Time.time < muzzleFlashStartTime + getMuzzleFlashTime() && muzzleIsOn && !gatlingGunIsOverheated) {
					harryCtrlScript.playFireClip();
				} else {
					// Infinity together with muzzleIsOn false marks that no flash is running.
					muzzleFlashStartTime = float.PositiveInfinity;
					muzzleIsOn = false;
					harryCtrlScript.playFireEmptyClip();
				}
				
			} else {
				playMuzzleCharger();
				harryCtrlScript.playChargeClip();
				chargeAmount += Time.deltaTime;
				harryCtrlScript.harryIsCharging = true;
				
				// Play the start sound as we're charging the weapon up.
				if (currentGatlingStartAudio == null) {
					currentGatlingStartAudio = SoundManager.Instance.playSoundSFX(audioGatlingStart, false, 0f);
				}
			}
		}
	}
	
	private void playMuzzleCharger() {
		muzzleCharger.gameObject.SetActive(true);
		
		// The charge clip restarts only at the very start of a charge, while chargeAmount is still
		// about 0. Later calls leave the running clip alone.
		if (chargeAmount <= 0.0001f) {
			muzzleChargerAnimator.StopAndResetFrame();
			muzzleChargerAnimator.PlayFromFrame(0);
			muzzleChargerAnimator.SetFrame(0);
			
			if (weaponDamagePowerupIsOn) {
				SpriteHelper.playClip(muzzleChargerAnimator, "RailGun_Charge_Double");
			} else {
				SpriteHelper.playClip(muzzleChargerAnimator, "RailGun_Charge");
			}
			
			muzzleChargerAnimator.SetFrame(0);
		}
		
		// Wait for the clip to finish and then play the idle clip.
		muzzleChargerAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) { 
			SpriteHelper.playClip(muzzleChargerAnimator, "RailGun_Charge_Idle"); 
			muzzleChargerAnimator.AnimationCompleted = null;
		};
	}

	// Gatling gun only.
	private void updateGatlingMeter() {
		if (gatlingGunIsOverheated) {
			// If the gatling gun is overheated, stop firing, stop charging
			harryCtrlScript.harryIsFiring = false;
			harryCtrlScript.harryIsCharging = false;
			// Fire input is forced off so holding the button cannot keep the gun firing while it
			// cools.
			harryCtrlScript.inputScript.fireIsDown = false;
			
			// The meter stays in 0..1. The mask's x scale is 1 minus the meter, so a full meter
			// gives a mask scale of 0.
			gatlingCurrentMeterValue = Mathf.Clamp((gatlingCurrentMeterValue - SettingsManager.Instance.gatlingGunCoolDownTimeTotal), 0f, 1f);
			gatlingGunMeterMaskObj.transform.localScale = new Vector3(1f - (gatlingCurrentMeterValue), 1f, 1f);
			
			// Once the gatling gun is emptied of overheat, activate new firing input
			if (gatlingCurrentMeterValue <= 0f) {
				gatlingGunIsOverheated = false;
				harryCtrlScript.harryIsFiring = true;
			}
			
		} else if(harryCtrlScript.inputScript.fireIsDown){ // Only if we're firing or holding the fire button.
			// Not charging
			if (!harryCtrlScript.harryIsCharging) {
				// Normal operation, firing
				gatlingCurrentMeterValue = Mathf.Clamp((gatlingCurrentMeterValue + SettingsManager.Instance.gatlingGunFullMeterAdd), 0f, 1f);
				gatlingGunMeterMaskObj.transform.localScale = new Vector3(1f - (gatlingCurrentMeterValue), 1f, 1f);
			} else {
				// Cool down while charging
				gatlingCurrentMeterValue = Mathf.Clamp((gatlingCurrentMeterValue - SettingsManager.Instance.gatlingGunCoolDownTimeTotal), 0f, 1f);
				gatlingGunMeterMaskObj.transform.localScale = new Vector3(1f - (gatlingCurrentMeterValue), 1f, 1f);
			}
			
		} else {
			// Cooldown while not firing
			gatlingCurrentMeterValue = Mathf.Clamp((gatlingCurrentMeterValue - SettingsManager.Instance.gatlingGunCoolDownTimeTotal), 0f, 1f);
			gatlingGunMeterMaskObj.transform.localScale = new Vector3(1f - (gatlingCurrentMeterValue), 1f, 1f);
		}
	}

	private void fireSingleBullets() {
		// This stays true here. It is not cleared in this method.
		if (!triggerIsDown) {
			triggerIsDown = true;	// Some weapons need this check, since there is no option for button mashing (when it's turned off)
		}

		// This gate is closed by singleBulletsHold for one reload time after each shot, so holding
		// fire cannot spawn faster than getReloadTime.
		if (canShootSingleBullets) {
			createBullet();									// Create the bullet
			// The machine gun never spends ammo.
			if (harryCtrlScript.currentWeaponType != HarryController.weaponTypes.machineGun) {
				updateAmmo();									// Update ammo after firing each bullet
			}
			muzzleFlashStartTime = Time.time;				// Record current time so we know for how long this muzzle flash should last
			muzzleIsOn = true;								// Start the muzzle flash
			// Started by name, so the coroutine name must match the method below.
			StartCoroutine ("singleBulletsHold");
		}
	
		// With a flash time of 0, as for lightning, the empty clip plays right after the shot.
		if (Time.time < muzzleFlashStartTime + getMuzzleFlashTime() && muzzleIsOn) {
			harryCtrlScript.playFireClip();
		} else {
			muzzleFlashStartTime = float.PositiveInfinity;
			muzzleIsOn = false;
			harryCtrlScript.playFireEmptyClip();
		}
	}

	// Waiting for the next shot to become available.
	private IEnumerator singleBulletsHold () {
		canShootSingleBullets = false;
		// The wait uses the reload time at the moment of the shot. A power-up that starts or ends
		// during the wait applies from the next shot.
		yield return new WaitForSeconds (getReloadTime());
		canShootSingleBullets = true;
	}

	// Getting the reload time, there is a lot to take into account, as the weapon has upgrades and a power-up. As well as normal reload time and fire power multiplier.
    public float getReloadTime() {
		if (harryCtrlScript.speedUpPowerupIsOn) {
			if(weaponSpeedPowerupIsOn){
				// This is recomputed from the settings base every time and never reads the
				// reloadTime field. For example, a base of 0.2 with a multiplier of 0.05 gives
				// 0.01, which is then divided by reversedSpeedMultiplier while Harry's speed-up is
				// on.
				return (getReloadBase()*reloadTimeBoostMultiplier / harryCtrlScript.reversedSpeedMultiplier);
			}else{
				return (getReloadBase() / harryCtrlScript.reversedSpeedMultiplier);
			}
		} else {
			if (weaponSpeedPowerupIsOn) {
				return (getReloadBase() * reloadTimeBoostMultiplier);
			} else {
				return (getReloadBase());
			}
		}
    }

	// Releasing the fire button.
	public virtual void fireRelease() {
		chargeAmount = 0f;
		muzzleChargerAnimator.StopAndResetFrame();
		muzzleCharger.SetActive(false);
		harryCtrlScript.harryIsCharging = false;
	}

	// Rate of fire for the railgun, although a charging weapon, it still fires machine gun bullets at a certain hot point in it's charge.
	// Hotpoint is animated and audio SFX is played. Hotpoint indicates permission to fire once.
	private void fireCharge() {
		// Ammo is spent on every call, even while a beam is already out, and before the check
		// below. When the last round is spent, updateAmmo tears the rail down and switches to
		// default ammo, so currentAmmo > 0 then fails.
		harryCtrlScript.triggerScript.updateAmmo();
		
		// Only one rail exists per beam. harryIsBeaming stays true until deleteRailGun clears it,
		// on release or when ammo runs out.
		if (!harryCtrlScript.harryIsBeaming && currentAmmo > 0) {
			createBullet();
			harryCtrlScript.harryIsBeaming = true;
		}

	}

	// Only called when the railgun fires.
	public void fireReleaseChargedShot() {
		deleteRailGun();
	}

	// This just deletes railgun and sets the projectile as not beaming anymore.
	public void deleteRailGun() {
		// This is cleared even when no rail instance exists.
		harryCtrlScript.harryIsBeaming = false;
		if (railGunInstance != null) {
			railGunInstance.destroyRail();
			railGunInstance = null;
		}
	}

	// Creates the bullet from the pool manager. Grabs the correct prefab
	public void createBullet() {

		Vector3 offset = new Vector3();
		GameObject bulletToInstantiate = getCurrentBulletPrefab();
		switch (harryCtrlScript.currentWeaponType) {
		case HarryController.weaponTypes.machineGun:
			// z is this transform's z plus Harry's z plus 1, because offset.z already holds
			// Harry's z.
			offset = new Vector3(harryCtrlScript.currentMainAnimator.Sprite.scale.x, 100f, harryCtrlScript.transform.position.z + 1f);
			Transform instanceMachineGun = PoolManager.Pools["bullets"].Spawn(bulletToInstantiate.transform, new Vector3(transform.position.x + offset.x, (transform.position.y + offset.y), transform.position.z + offset.z), transform.rotation);
			MachineGunBehaviour mgBehaviour = instanceMachineGun.GetComponent<MachineGunBehaviour>();
			mgBehaviour.initialize(harryCtrlScript, damagePower, bulletHueShift);
			break;
		case HarryController.weaponTypes.gatlingGun:
			offset = new Vector3(harryCtrlScript.currentMainAnimator.Sprite.scale.x, 100f, harryCtrlScript.transform.position.z + 1f);
			// A uniform x jitter in [-d, d], where d is gatlingGunBulletDistance.
			float randomXPos = Random.Range(SettingsManager.Instance.gatlingGunBulletDistance*-1f, SettingsManager.Instance.gatlingGunBulletDistance);
			Transform instanceGatlinGun = PoolManager.Pools["bullets"].Spawn(bulletToInstantiate.transform, new Vector3(transform.position.x + offset.x + randomXPos, (transform.position.y + offset.y), transform.position.z + offset.z), transform.rotation);
			GatlingGunBehaviour behaviour = instanceGatlinGun.GetComponent<GatlingGunBehaviour>();
			behaviour.initialize(harryCtrlScript, damagePower, bulletHueShift);
			break;
		case HarryController.weaponTypes.railGun:
			offset = new Vector3(harryCtrlScript.currentMainAnimator.Sprite.scale.x*5f, 20f, 5f);
			Transform instanceRailGun = PoolManager.Pools["bullets"].Spawn(bulletToInstantiate.transform, new Vector3(transform.position.x + offset.x, (transform.position.y + offset.y), transform.position.z + offset.z), new Quaternion(0, 0,0,0));
			railGunInstance = instanceRailGun.GetComponent<RailGunBehaviour>();
			// The rail gets the charge built up so far.
			railGunInstance.initialize(harryCtrlScript, offset, damagePower, chargeAmount, railGunShockRate, bulletHueShift);
			break;
		case HarryController.weaponTypes.rocketLauncher:
			offset = new Vector3(harryCtrlScript.currentMainAnimator.Sprite.scale.x*-10, 100f, harryCtrlScript.transform.position.z + 1f);
			StartCoroutine(launchRockets(offset, bulletToInstantiate));
			break;
		case HarryController.weaponTypes.lightningGun:
			offset = new Vector3(harryCtrlScript.currentMainAnimator.Sprite.scale.x, 100f, harryCtrlScript.transform.position.z + 1f);
			Transform instanceLightning = PoolManager.Pools["bullets"].Spawn(bulletToInstantiate.transform, new Vector3(transform.position.x + offset.x, (transform.position.y + offset.y), transform.position.z + offset.z), transform.rotation);
			ChainLightningBehaviour lightningBehaviour = instanceLightning.GetComponent<ChainLightningBehaviour>();
			lightningBehaviour.initialize(harryCtrlScript, damagePower, bulletHueShift);
			break;
		}
	}

	// Launches the rockets one after another.
	private IEnumerator launchRockets(Vector3 weaponOffset, GameObject bulletPrefab) {
		
		int rocketCounter = 0;
		while (rocketCounter < SettingsManager.Instance.rocketLauncherRocketsAmount) {
			// The delay comes before every rocket, including the first. Settings, the sprite scale
			// and damagePower are read again for each rocket, so changes during a volley affect
			// the later rockets.
			yield return new WaitForSeconds(SettingsManager.Instance.rocketLauncherRocketsDelay);
			
			// Rocket targets are laid out from startPosX in steps of spread*scale. For example,
			// with x 0, spread 10, amount 3 and scale 1, startPosX is -15 and the targets are at x
			// -15, -5 and 5, before the random jitter.
			float startPosX = transform.position.x - (SettingsManager.Instance.rocketLauncherSpread*SettingsManager.Instance.rocketLauncherRocketsAmount*harryCtrlScript.currentMainAnimator.Sprite.scale.x/2f);
			Vector3 p1 = transform.position;
			Vector3 p2 = new Vector3(startPosX + (SettingsManager.Instance.rocketLauncherSpread*rocketCounter*harryCtrlScript.currentMainAnimator.Sprite.scale.x), transform.position.y + 100f, transform.position.z);
			p2 = new Vector3(p2.x + Random.Range(-SettingsManager.Instance.rocketLauncherSpreadRandom, SettingsManager.Instance.rocketLauncherSpreadRandom), p2.y, p2.z); //Slight random spread
			Vector3 newDirection = (p2 - p1).normalized;
			
			// The spawn point uses the offset captured when the volley started, pushed 5 further
			// back in z.
			Transform instanceRocket = PoolManager.Pools["bullets"].Spawn(bulletPrefab.transform, new Vector3(transform.position.x + weaponOffset.x, (transform.position.y + weaponOffset.y), transform.position.z + weaponOffset.z - 5f), new Quaternion(0, 0,0,0));
			RocketLauncherBehaviour rocketInstance = instanceRocket.GetComponent<RocketLauncherBehaviour>();
			rocketInstance.initialize(harryCtrlScript, damagePower, bulletHueShift, newDirection);
			rocketCounter ++;
			yield return new WaitForEndOfFrame();
		}
	}
	
	// Get list of enemies close to contact point of the projectile, called usually from bullets that need it.
	public List<GameObject> getEnemiesWithinRange(float inputRange, Vector3 inputPos) {
		List<GameObject> outputEnemies = new List<GameObject>();
		// inputRange is treated as a diameter. For example, 50 gives an overlap sphere of radius
		// 25.
		inputRange/=2f;
		
		Collider[] hitColliders = Physics.OverlapSphere(inputPos, inputRange);
		foreach (Collider col in hitColliders) {
			// Only colliders tagged exactly "enemy" are kept. An empty hit gives an empty list.
			if (col.tag == "enemy") {
				outputEnemies.Add(col.gameObject);
			}
		}
		return outputEnemies;
	}

	// Fetches the correct prefab from the list of prefabs based on the weapon type.
	private GameObject getCurrentBulletPrefab() {
		GameObject retVal = null;
		
		// There is no break, so the last prefab whose name contains the key wins. The result is
		// null when no name matches.
		foreach (GameObject bulletPrefab in allBulletPrefabs) {
			switch(harryCtrlScript.currentWeaponType) {
			case HarryController.weaponTypes.machineGun:
				if (bulletPrefab.name.Contains("machineGun")) {
					retVal = bulletPrefab;
				}
				break;
			case HarryController.weaponTypes.railGun:
				if (bulletPrefab.name.Contains("railGun")) {
					retVal = bulletPrefab;
				}
				break;
			case HarryController.weaponTypes.rocketLauncher:
				if (bulletPrefab.name.Contains("rocketLauncher")) {
					retVal = bulletPrefab;
				}
				break;
			case HarryController.weaponTypes.gatlingGun:
				if (bulletPrefab.name.Contains("gatlingGun")) {
					retVal = bulletPrefab;
				}
				break;
			case HarryController.weaponTypes.lightningGun:
				if (bulletPrefab.name.Contains("chainLightning")) {
					retVal = bulletPrefab;
				}
				break;
			}
		}
		
		return retVal;
	}

	// Update the ammo of this weapon.
	public void updateAmmo() {
		// Ammo never goes below 0. Reaching 0 stops the gatling loop, clears charge, beam and
		// muzzle, and falls back to default ammo. The ammo bar is only refreshed while ammo is
		// left.
		currentAmmo = Mathf.Clamp(currentAmmo - 1, 0, 1000000);
		if (currentAmmo <= 0) {
			if (currentGatlingIdleAudio != null) {
				SoundManager.Instance.despawnSound(currentGatlingIdleAudio, "soundsSFX");
				currentGatlingIdleAudio = null;
			}
			chargeAmount = 0f;
			canShootSingleBullets = false;
			deleteRailGun();
			fireRelease();
			harryCtrlScript.harryIsBeaming = false;
			harryCtrlScript.switchToDefaultAmmo();
		} else {
			UIManager.Instance.updateAmmoBarBullets (harryCtrlScript, currentAmmo, ammo);
		}
	}

	// Update the weapon to enhance it's damage.
	public virtual void updateWeaponEnhance() {
		// If we already had this power up, we retrigger it and we don't return to the previous state of false after it runs.
		UIManager.Instance.showDamagePowerupNotification(harryCtrlScript);
		harryCtrlScript.damagePowerupObj.SetActive(true);
		// Picking the power-up up again just re-applies max damage and restarts the timer.
		this.damagePower = damagePowerMax;
		weaponDamagePowerupIsOn = true;
		this.weaponEnhanceStartTime = Time.time;
		// The hue shift is 160 while enhanced and is put back to 0 on reset.
		this.bulletHueShift = 160f;
		if (fireSetToMaxDamage != null) {
			fireSetToMaxDamage ();
		}
	}

	// Update the weapon to make it fire faster.
	public virtual void updateWeaponSpeed() {
		// If we already had this power up, we retrigger it and we don't return to the previous state of false after it runs.
		UIManager.Instance.showFireratePowerupNotification(harryCtrlScript);
		harryCtrlScript.speedPowerupObj.SetActive(true);
		// This field is set, but getReloadTime reads the boost flag and the settings base instead.
		this.reloadTime = getReloadBase() * reloadTimeBoostMultiplier;
		weaponSpeedPowerupIsOn = true;
		this.weaponReloadStartTime = Time.time;
		if (fireSetToMaxSpeed != null) {
			fireSetToMaxSpeed();
		}
	}

	private float getReloadBase() {
		float time = 0f;
		switch (harryCtrlScript.currentWeaponType) {
		case HarryController.weaponTypes.machineGun:
			time = SettingsManager.Instance.machineGunReloadTimeTotal;
			break;
		case HarryController.weaponTypes.gatlingGun:
			time = SettingsManager.Instance.gatlingGunReloadTimeTotal;
			break;
		case HarryController.weaponTypes.railGun:
			time = SettingsManager.Instance.railGunShockRateTotal;
			break;
		case HarryController.weaponTypes.rocketLauncher:
			time = SettingsManager.Instance.rocketLauncherReloadTotal;
			break;
		case HarryController.weaponTypes.lightningGun:
			time = SettingsManager.Instance.lightningGunReloadTimeTotal;
			break;
		}
		return time;
	}

	// Reset the weapon back to default, again overall healthbar and power ups will reset time first.
	public virtual void resetWeaponEnhance() {
		
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) {
			UIManager.Instance.hideDamagePowerupNotification(harryCtrlScript);
		}
		
		harryCtrlScript.damagePowerupObj.SetActive(false);
		weaponDamagePowerupIsOn = false;
		this.bulletHueShift = 0f;
		this.damagePower = this.damagePowerMin;
		if (fireSetToMinDamage != null) {
			fireSetToMinDamage();
		}
	}

	// Reset the weapon back to default, again overall healthbar and power ups will reset time first.
	public virtual void resetWeaponReload() {
		
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) {
			UIManager.Instance.hideFireratePowerupNotification(harryCtrlScript);
		}
		
		harryCtrlScript.speedPowerupObj.SetActive(false);
		weaponSpeedPowerupIsOn = false;
		// This puts reloadTime back to the settings base. getReloadTime then drops the multiplier
		// because the flag is off.
		this.reloadTime = getReloadBase();
		if (fireSetToMinSpeed != null) {
			fireSetToMinSpeed();
		}
	}

	public float getMuzzleFlashTime() {
		switch (harryCtrlScript.currentWeaponType) {
		case HarryController.weaponTypes.machineGun:
			return SettingsManager.Instance.machineGunMuzzleFlashTime;
		case HarryController.weaponTypes.railGun:
			// Railgun and lightning have no muzzle flash window.
			return 0f;
		case HarryController.weaponTypes.rocketLauncher:
			return SettingsManager.Instance.rocketLauncherMuzzleFlashTime;
		case HarryController.weaponTypes.gatlingGun:
			return SettingsManager.Instance.gatlingGunMuzzleFlashTime;
		case HarryController.weaponTypes.lightningGun:
			return 0f;
		default:
			return 0f;
		}
	}
}
