/*
 * Drives one player character: it picks sprite clips for firing, running, turning and dying,
 * applies damage from trigger contacts, and runs pickups, powerups and the two-player punish
 * moves. Awake caches sibling components (movement, input, ammo trigger, character controller,
 * both animators) and Start equips the machine gun, so those objects must exist before any other
 * method runs. Damage flows from OnTriggerEnter and OnTriggerStay through canTouchEnemy into
 * updateHarryHealth. There an active shield absorbs the hit, or health changes through UIManager
 * and the FSM switches to a dead or waiting-to-be-revived state. Powerups and punishments run on
 * timed coroutines and static events and share flags such as speedUpPowerupIsOn, harryIsInvincible
 * and LevelManager's freezeIsOn. In two-player mode the other Harry is reached through
 * LevelManager by playerNumber.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class HarryController : MonoBehaviour
{
	[Header("Setup")]
	public tk2dSpriteAnimation animLibaryEasy;
	public tk2dSpriteAnimation animLibaryMedium;
	public tk2dSpriteAnimation animLibaryHard;
	public tk2dSpriteAnimation animLibaryDeathEasy;
	public tk2dSpriteAnimation animLibaryDeathMedium;
	public tk2dSpriteAnimation animLibaryDeathHard;
	public tk2dSpriteAnimation animLibaryBlueMedium;
	public tk2dSpriteAnimation animLibaryBlueHard;
	public tk2dSpriteAnimation animLibaryBlueDeathMedium;
	public tk2dSpriteAnimation animLibaryBlueDeathHard;
	public FSM_StateManager fsmManager;
	[HeaderAttribute("Generic Settings")]
	public Vector3 charControllerOffset;
	public GameObject[] allPunishIcons;
	public GameObject punishIconMain;
	public GameObject meatCreatorPrefab;
	public GameObject harryDeathParticles;
	public Transform harryDashSmokeEffect;
	public Transform harryDashGostFrame;
	public GameObject harryMainObj;
	public GameObject harryDeathObj;
	public tk2dSpriteAnimator harryFreezeSprite;
	public Transform harryFreezeShootEffect;
	public Transform harryUnfreezeEffect;
	public GameObject speedPowerupObj;
	public GameObject damagePowerupObj;
	public GameObject railGunMaskObj;
	public GameObject health1upTextObj;
	public GameObject damageTextObj;
	public GameObject fireRateTextObj;
	public GameObject vignetteObj;
	public tk2dSpriteAnimator shieldAnim;
	public GameObject speedLinesObj;
	public GameObject sprintSmokeObj;
	public tk2dSpriteAnimator rocketsPowerupFlashAnim;
	public ParticleSystem rocketsPowerupParticles;
	public ParticleSystem adrenalineParticles;
	/// <summary>
	/// Filled in Awake from harryMainObj and harryDeathObj. The main animator plays the live clips
	/// (run, fire, turn, kick); the death animator plays kill, squash and kicked clips.
	/// </summary>
	[HideInInspector]
	public tk2dUISpriteAnimator currentMainAnimator;
	[HideInInspector]
	public tk2dUISpriteAnimator currentDeathAnimator;
	[HideInInspector]
	public int scientistsRunningWithHarry;
	[HideInInspector]
	public List<Marine_Base> allAttachedMarineScripts;
	[HideInInspector]
	public EnemyMain_Settings_Base chasedByEnemy;
	[HideInInspector]
	public CharacterController charControl;
	[HideInInspector]
	public TriggerAmmo triggerScript;
	[HideInInspector]
	public HarryMovement moveScript;
	[HideInInspector]
	public InputManagerANS inputScript;
	[HideInInspector]
	public int currentPowerupMultiplier;
	/// <summary>
	/// While true, Update sets harryIsInvincible again every frame and turnHarryInvincible and
	/// unFreezeEnemiesAfter leave invincibility on; both the speed-up powerup and adrenaline mode
	/// set it.
	/// </summary>
	[HideInInspector]
	public bool speedUpPowerupIsOn;
	[HideInInspector]
	public bool protectiveBubbleIsOn;
	[HideInInspector]
	public float speedUpStartTime;
	/// <summary>
	/// Handle of the looping freeze sound; deleteFreezeIdleSound despawns it and sets it to null,
	/// so a second call does nothing.
	/// </summary>
	[HideInInspector]
	public AudioSource currentFreezeIdleAudio;
	/// <summary>
	/// Handle returned by SoundManager when speed-up or adrenaline starts; turnSpeedUpOFF despawns
	/// it and clears the reference when it is set.
	/// </summary>
	private AudioSource currentSpeedupAudio;
	[HideInInspector]
	public EndlessWaves endlessWaveScript;
	[HeaderAttribute("Audio Setup")]
	public AudioSource audioHealthpickup;
	public AudioSource audioWeaponPowerup;
	public AudioSource audioWeaponCreateKick;
	public AudioSource audioNewWeaponPickup;
	public AudioSource audioCoinPickup;
	public AudioSource audioTimeCoinPickup;
	public AudioSource audioPullUpGun;
	public AudioSource audioFootstepMetal;
	public AudioSource audioFootstepGravel;
	public AudioSource audioHarryTurns;
	public AudioSource audioHarryDiesV1;
	public AudioSource audioHarryDiesV2;
	public AudioSource audioRocketsPowerup;
	public AudioSource audioSpeedPowerup;
	public AudioSource audioWeaponPickup;
	public AudioSource audioYawnSFX;
	public AudioSource audioRocketLauncherExcitement;
	public AudioSource audioHarryDashSFX;
	public AudioSource audioHarryKickSFX;
	public AudioSource audioHarryReviveSFX;
	public AudioSource audioHarryReviveCountdownSFX;
	public AudioSource audioHarryReviveCountdownEndSFX;
	/// <summary>
	/// One entry is chosen at random for each pushing hit; Random.Range with int bounds excludes
	/// Count, so every index from 0 to Count-1 can be picked.
	/// </summary>
	public List<AudioSource> audioHarryHits;
	public List<AudioSource> aodioHarryExcited;
	public float dashSpeed = 10.0f;
	public AnimationCurve dashSpeedCurve;
	[HeaderAttribute("Dash Settings")]
	public GameObject dashBulletCollObj;
	public float dashIncreaseValue = 0.1f;
	/// <summary>
	/// updateDashMeter adds this rate per second to the meter mask's x scale. At 0.02 an empty
	/// meter (x 0) takes 50 seconds to reach the clamp at 1.
	/// </summary>
	public float dashDecreaseValue = 0.02f;
	[HideInInspector]
	public bool dashIsCoolingDown;
	/// <summary>
	/// Refill rate used instead of dashDecreaseValue while dashIsCoolingDown is set by
	/// callDashCoolDown.
	/// </summary>
	public float dashDecreaseValueOverheat = 0.02f;
	public float dashTurnOffGhostingAfter = 0.5f;
	public float dashEffectRepeatEveryNth = 0.1f;
	public Vector3 dashEffectOffset;
	[HeaderAttribute("Invincible Settings")]
	public float slowmoMultiplier = 0.5f;
	public float invincibleTime = 0.75f;
	public float invincMinBlinkRate = 0.15f;
	public float invincMaxBlinkRate = 0.03f;
	/// <summary>
	/// Checked in every Update; while on, harryIsInvincible is set again each frame, so any code
	/// that clears it is undone on the next frame.
	/// </summary>
	public bool forceInvincibility;
	[HeaderAttribute("MULTIPLAYER")]
	public string MULTIPLAYERSETTINGS = "MULTISETTINGS";
	public float reviveColliderOffset = -40f;
	public float multiplayerLives = 2;
	public float respawnHarryAfter = 3;
	public float raiseElevatorBy = 20;
	public float lowerElevatorBy = 30;
	public float comboRaiseMultiplier = 0.5f;
	public GameObject beamFor2Player;
	public tk2dSpriteAnimator reaperSpriteAnim;
	public GameObject reviveKOEffectAnim;
	public Transform reviveKOKickEffectPrefab;
	public Vector3 reviveEffectOffset;
	public GameObject noWeaponPickupIcon;
	public tk2dSpriteAnimator reviveButtonSprite;
	public tk2dTextMesh reviveCountdownText;
	public Collider reviveCollider;
	public Transform protectiveBubblePrefab;
	[HeaderAttribute("Game Values")]
	public bool comboIsActivated;
	public int enemiesKilled;
	public int numberOfRevives;
	public int currentCombo;
	public int currentLevelScore;
	public int currentHighestCombo;
	public int currentLevelMoney;
	/// <summary>
	/// Compared against 1 and 2. It selects the blue clip variants, which Harry receives kicks,
	/// lasers and freezes, and the index into per-player endless unlock tables.
	/// </summary>
	public int playerNumber;
	/// <summary>
	/// updateHarryHealth reads this right after calling UIManager.updateHarryHealth, so that call
	/// is where the change lands; a value at or below zero counts as dead.
	/// </summary>
	public float harryHealthLevel;
	public bool harryIsAnimated;
	public bool harryIsInvincible;
	public bool harryIsGrounded;
	public bool harryIsMoving;
	public bool harryIsGameOver;
	public bool harryIsFiring;
	public bool harryIsInPickupState;
	public bool harryIsCharging;
	public bool harryIsBeaming;
	public bool harryIsPushed;
	public bool punishIsActivated;
	public Transform respawnEffect;
	/// <summary>
	/// Punishment waiting to be fired. setPunishIcon shows the icon whose object name matches it,
	/// and callPunishPowers resets it to none after firing.
	/// </summary>
	public HarryController.punishingPowers currentPunishPower;
	public bool multipliesWithComboValue;
	public AnimationCurve comboMultiGraph;
	public Transform punishCratePrefab;
	public GameObject cagePunishObj;
	public Transform cagePunishSpawnEffect;
	public GameObject laserPunishObj;
	public GameObject wallPunishObj;
	public GameObject bombPunishObj;
	public Vector3 harryDiedAtPosition;
	public bool harryIsInAdrenalineMode;
	[HideInInspector]
	public bool activatedEndlessSpeed;
	[HideInInspector]
	public bool isHelping;
	public HarryController.harryStates currentHarryState;
	public HarryController.weaponTypes currentWeaponType;
	public HarryController.powerupTypes currentPowerup;
	/// <summary>
	/// The events are static, so a subscriber hears them from either Harry. Each one is invoked
	/// only after a null check, so having no subscribers is fine.
	/// </summary>
	public static event HarryController.powerupEvents freeze;
	public static event HarryController.powerupEvents unFreeze;
	public static event HarryController.powerupEvents powerupFinsihed;
	public static event HarryController.otherEvents kickedHarry;
	[HideInInspector]
	public float currentspeedUpDuration = 9999;
	[HideInInspector]
	public float reversedSpeedMultiplier = 1;
	/// <summary>
	/// Caches sibling components and the animators on the main and death child objects. Most
	/// methods use these references without null checks, so every one of these components must be
	/// present.
	/// </summary>
	private void Awake()
	{
		this.currentMainAnimator = this.harryMainObj.GetComponent<tk2dUISpriteAnimator>();
		this.currentDeathAnimator = this.harryDeathObj.GetComponent<tk2dUISpriteAnimator>();
		this.moveScript = base.GetComponent<HarryMovement>();
		this.triggerScript = this.harryMainObj.GetComponent<TriggerAmmo>();
		this.inputScript = base.GetComponent<InputManagerANS>();
		this.endlessWaveScript = base.GetComponent<EndlessWaves>();
		this.charControl = base.GetComponent<CharacterController>();
	}
	/// <summary>
	/// Equips the machine gun through switchToDefaultAmmo and aligns the collider center with the
	/// starting facing, then zeroes the kill and revive counters for the new run.
	/// </summary>
	private void Start()
	{
		this.switchToDefaultAmmo();
		this.updateCharacterCollider();
		this.enemiesKilled = 0;
		this.numberOfRevives = 0;
	}
	/// <summary>
	/// Speed-up and forced invincibility are applied again every frame rather than once, so a
	/// cleared flag comes back on the next frame while either is on. The dash meter only refills
	/// while the FSM object is active.
	/// </summary>
	private void Update()
	{
		if (this.forceInvincibility)
		{
			this.harryIsInvincible = true;
		}
		if (this.speedUpPowerupIsOn)
		{
			this.harryIsInvincible = true;
		}
		if (this.fsmManager.gameObject.activeSelf)
		{
			this.updateDashMeter();
		}
	}
	/// <summary>
	/// Refills the dash meter by growing the mask's x scale at rate times deltaTime, clamped to
	/// 0..1, using the overheat rate while cooling down. At 0.02 per second and a deltaTime of
	/// 0.016, x rises by 0.00032 per frame.
	/// </summary>
	private void updateDashMeter()
	{
		if (this.dashIsCoolingDown)
		{
			this.triggerScript.gatlingGunMeterMaskObj.transform.localScale = new Vector3(Mathf.Clamp(this.triggerScript.gatlingGunMeterMaskObj.transform.localScale.x + this.dashDecreaseValueOverheat * Time.deltaTime, 0f, 1f), this.triggerScript.gatlingGunMeterMaskObj.transform.localScale.y, this.triggerScript.gatlingGunMeterMaskObj.transform.localScale.z);
		}
		else
		{
			this.triggerScript.gatlingGunMeterMaskObj.transform.localScale = new Vector3(Mathf.Clamp(this.triggerScript.gatlingGunMeterMaskObj.transform.localScale.x + this.dashDecreaseValue * Time.deltaTime, 0f, 1f), this.triggerScript.gatlingGunMeterMaskObj.transform.localScale.y, this.triggerScript.gatlingGunMeterMaskObj.transform.localScale.z);
		}
		// Cooldown ends only once the meter is full and the FSM is not in the dashing state, so a
		// dash in progress keeps the meter elements visible even at 1.
		if (this.triggerScript.gatlingGunMeterMaskObj.transform.localScale.x >= 1f && this.fsmManager.currentState.GetType() != typeof(State_Harry_isDashing))
		{
			this.dashIsCoolingDown = false;
			this.triggerScript.gatlingGunElementsObj.SetActive(false);
		}
	}
	/// <summary>
	/// Plays on the death animator, which holds the knocked-out pose. Player 1 gets the default
	/// clip and any other number the blue one; PlayFromFrame(0) restarts the clip even if it was
	/// already running.
	/// </summary>
	public void playgettingKickedClip()
	{
		if (this.playerNumber == 1)
		{
			SpriteHelper.playClip(this.currentDeathAnimator, "GettingKicked");
		}
		else
		{
			SpriteHelper.playClip(this.currentDeathAnimator, "GettingKicked_Blue");
		}
		// Raised for either Harry, since the event is static.
		if (HarryController.kickedHarry != null)
		{
			HarryController.kickedHarry();
		}
		this.currentDeathAnimator.PlayFromFrame(0);
	}
	/// <summary>
	/// Counts the kick toward the combo and adds EndlessManager's revivalScoreBonus to the score.
	/// It then plays the kick on this Harry and the kicked clip and effect on the other one.
	/// </summary>
	public void callHarryKick()
	{
		LevelManager.Instance.updateComboCounter(this);
		UIManager.Instance.updateScoreText(this, EndlessManager.Instance.revivalScoreBonus, true);
		SoundManager.Instance.playSoundSFX(this.audioHarryKickSFX, false, 0f, default(Vector3));
		SpriteHelper.playClip(this.currentMainAnimator, "Kick");
		// The completion handler returns to Idle and then removes itself, so later clips on this
		// animator don't also fall back to Idle when they end.
		this.currentMainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
		{
			SpriteHelper.playClip(this.currentMainAnimator, "Idle");
			this.currentMainAnimator.AnimationCompleted = null;
		};
		this.kickOtherHarry();
	}
	private void kickOtherHarry()
	{
		// Player 1 targets harryCtrlScript_2; any other player number targets harryCtrlScript.
		if (this.playerNumber == 1)
		{
			LevelManager.Instance.harryCtrlScript_2.playgettingKickedClip();
			this.playKickEffectOnHarry(LevelManager.Instance.harryCtrlScript_2);
		}
		else
		{
			LevelManager.Instance.harryCtrlScript.playgettingKickedClip();
			this.playKickEffectOnHarry(LevelManager.Instance.harryCtrlScript);
		}
	}
	private void playKickEffectOnHarry(HarryController inputHarryCtrlScript)
	{
		// The effect position is the target Harry's position plus reviveEffectOffset, component by
		// component: a target at (100, 20, 0) with offset (0, 40, -10) gives (100, 60, -10).
		Vector3 position = new Vector3(inputHarryCtrlScript.transform.position.x + this.reviveEffectOffset.x, inputHarryCtrlScript.transform.position.y + this.reviveEffectOffset.y, inputHarryCtrlScript.transform.position.z + this.reviveEffectOffset.z);
		PoolManager.Pools["effects"].Spawn(this.reviveKOKickEffectPrefab, position, Quaternion.identity);
	}
	public void playFireClip()
	{
		if (!this.harryIsMoving)
		{
			SpriteHelper.playClip(this.currentMainAnimator, "Fire");
		}
		else
		{
			// Captures the running clip's elapsed seconds so the swapped run-and-shoot clip
			// resumes at the same point. This keeps the stride from jumping back to the first
			// frame when fire starts mid-run.
			float timeSinceStart = this.currentMainAnimator.ClipTimeSeconds;
			if (GameManager.Instance.currentHarrySuit == GameManager.harrySuits.suit_01_speed)
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Run_AimShoot_Idle_Fast");
			}
			else
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Run_AimShoot_Idle");
			}
			this.currentMainAnimator.PlayFrom(timeSinceStart);
		}
	}
	public void playFireEmptyClip()
	{
		// Standing still falls back to playIdle, which keeps a wall, beaming or pickup clip if one
		// is active; moving keeps the run in step as in playFireClip.
		if (!this.harryIsMoving)
		{
			this.playIdle();
		}
		else
		{
			float timeSinceStart = this.currentMainAnimator.ClipTimeSeconds;
			if (GameManager.Instance.currentHarrySuit == GameManager.harrySuits.suit_01_speed)
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Run_Aim_Idle_Fast");
			}
			else
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Run_Aim_Idle");
			}
			this.currentMainAnimator.PlayFrom(timeSinceStart);
		}
	}
	public void playChargeClip()
	{
		if (!this.harryIsMoving)
		{
			SpriteHelper.playClip(this.currentMainAnimator, "Charge_Weapon");
		}
		else if (!this.currentMainAnimator.IsPlaying("Run_Aim_Idle"))
		{
			// Standing uses the charge clip; while moving, Run_Aim_Idle is only requested when it
			// isn't already playing, so repeated calls during a charge don't request it again.
			SpriteHelper.playClip(this.currentMainAnimator, "Run_Aim_Idle");
		}
	}
	public void playIdle()
	{
		// Leaves PostUp_Idle (from playAgainstWall), beaming and weapon-pickup states alone, so
		// Idle never cuts those short.
		if (!this.currentMainAnimator.IsPlaying("PostUp_Idle") && !this.harryIsBeaming && !this.harryIsInPickupState)
		{
			SpriteHelper.playClip(this.currentMainAnimator, "Idle");
		}
	}
	public void playIdleWithAim()
	{
		// PullUp plays first and Idle follows on completion; the handler clears itself after one
		// use. Beaming and pickup states block both.
		if (!this.harryIsBeaming && !this.harryIsInPickupState)
		{
			SpriteHelper.playClip(this.currentMainAnimator, "PullUp");
			this.currentMainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Idle");
				this.currentMainAnimator.AnimationCompleted = null;
			};
		}
	}
	public void playDash()
	{
		SpriteHelper.playClip(this.currentMainAnimator, "Harry_Dash");
	}
	public void playMove()
	{
		// A held rail gun keeps the aiming run clip and skips the turn logic entirely, so Harry
		// doesn't turn visually while it is held.
		if (this.currentWeaponType == HarryController.weaponTypes.railGun && this.inputScript.fireIsDown)
		{
			SpriteHelper.playClip(this.currentMainAnimator, "Run_Aim_Idle");
		}
		else if (this.moveScript.moveDirection.x != this.currentMainAnimator.Sprite.scale.x)
		{
			// The sprite's x scale holds the facing written by setSpriteDirection. When
			// moveDirection.x differs from it, Harry is turning, and the collider center is
			// recomputed from the current scale.
			this.updateCharacterCollider();
			SpriteHelper.playClip(this.currentMainAnimator, "Turn");
			Transform transform = PoolManager.Pools["effects"].prefabs["Harry_TurnSmoke"];
			// Turn smoke spawns 5 units below Harry and takes the sprite's scale, so it points the
			// same way as the sprite.
			Transform transform2 = PoolManager.Pools["effects"].Spawn(transform, new Vector3(base.transform.position.x, base.transform.position.y - 5f, base.transform.position.z), Quaternion.identity);
			SoundManager.Instance.playSoundSFX(this.audioHarryTurns, false, 0f, default(Vector3));
			transform2.localScale = this.currentMainAnimator.Sprite.scale;
			// After Turn completes, the run clip is chosen by the same sprint rule used below,
			// footsteps are attached to it, and the handler removes itself.
			this.currentMainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
			{
				// Sprint plays during speed-up or adrenaline, after the level timer has finished,
				// once endless speed is activated, or with the speed suit in any mode except the
				// tutorial level.
				if (this.speedUpPowerupIsOn || UIManager.Instance.levelTimeHasFinished || this.activatedEndlessSpeed || (GameManager.Instance.currentHarrySuit == GameManager.harrySuits.suit_01_speed && LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel))
				{
					SpriteHelper.playClip(this.currentMainAnimator, "Sprint");
					this.currentMainAnimator.AnimationEventTriggered = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(this.callFootstepSound);
				}
				else
				{
					SpriteHelper.playClip(this.currentMainAnimator, "Run_Idle");
					this.currentMainAnimator.AnimationEventTriggered = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(this.callFootstepSound);
				}
				this.currentMainAnimator.AnimationCompleted = null;
			};
		}
		else if (!this.currentMainAnimator.IsPlaying("Turn"))
		{
			// While Turn is still playing nothing changes, so the turn finishes and its completion
			// handler picks the run clip.
			if (this.speedUpPowerupIsOn || UIManager.Instance.levelTimeHasFinished || this.activatedEndlessSpeed || (GameManager.Instance.currentHarrySuit == GameManager.harrySuits.suit_01_speed && LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel))
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Sprint");
				this.currentMainAnimator.AnimationEventTriggered = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(this.callFootstepSound);
			}
			else
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Run_Idle");
				this.currentMainAnimator.AnimationEventTriggered = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>(this.callFootstepSound);
			}
		}
	}
	/// <summary>
	/// Animation-event callback for the run clips. Steps are silent while fire is held; the
	/// tutorial level uses gravel and every other level mode uses metal.
	/// </summary>
	public void callFootstepSound(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		if (!this.inputScript.fireIsDown)
		{
			if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.tutorialLevel)
			{
				SoundManager.Instance.playSoundSFX(this.audioFootstepGravel, false, 0f, default(Vector3));
			}
			else
			{
				SoundManager.Instance.playSoundSFX(this.audioFootstepMetal, false, 0f, default(Vector3));
			}
		}
	}
	public void playFall()
	{
		SpriteHelper.playClip(this.currentMainAnimator, "Fall_Idle");
	}
	public void playAgainstWall()
	{
		if (!this.harryIsInPickupState)
		{
			SpriteHelper.playClip(this.currentMainAnimator, "PostUp_Idle");
		}
	}
	/// <summary>
	/// Logs a PlayerDied event through FlurryInitializer, with DurationPlayed sent as a string.
	/// </summary>
	private void sendGameOverEvent()
	{
		float totalSeconds = (int)GameManager.Instance.allLevelSettings[LevelManager.Instance.currentLevelNumber].levelTime;
		// levelTime is truncated to whole seconds, then totalSeconds - (totalSeconds -
		// currentLevelTime) reduces to currentLevelTime. For example, levelTime 90.6 becomes 90,
		// and with currentLevelTime 35 the result is 90 - 55 = 35.
		float num = totalSeconds - (totalSeconds - LevelManager.Instance.currentLevelTime);
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("DurationPlayed", num.ToString());
		FlurryInitializer.Instance.logEvent("PlayerDied", dictionary);
	}
	/// <summary>
	/// Chooses the death animation from the cause. A null collider means a squash, a timeout choke
	/// or a generic death; a collider named Acid or Fire, or tagged fire, gives those deaths; any
	/// other collider gives the face-hugger grab or the generic death. The FSM is not touched here,
	/// because callers switch to the dead state before calling it.
	/// </summary>
	public void playGameOver(Collider coll = null, EnemyMain_Settings_Base enemyScript = null)
	{
		this.sendGameOverEvent();
		// Speed effects and the shield are hidden and the vignette shown for every cause, before
		// any clip is chosen.
		this.sprintSmokeObj.SetActive(false);
		this.speedLinesObj.SetActive(false);
		this.shieldAnim.gameObject.SetActive(false);
		this.vignetteObj.SetActive(true);
		if (coll == null)
		{
			// A squash is detected from the movement collision state, not from a collider; time
			// slows to 0.2 for this death.
			if (this.moveScript.charCollScript.currentCollState == CheckCharacterCollisions.charCollStates.touchedTop)
			{
				Time.timeScale = 0.2f;
				SpriteHelper.playClip(this.currentDeathAnimator, "Squash");
			}
			else if (UIManager.Instance.levelTimeHasFinished)
			{
				// Running out of level time chokes Harry without slow motion. The blue clip goes
				// only to a player other than 1 in a game that isn't single-player.
				if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
				{
					SpriteHelper.playClip(this.currentDeathAnimator, "Choke");
				}
				else if (this.playerNumber == 1)
				{
					SpriteHelper.playClip(this.currentDeathAnimator, "Choke");
				}
				else
				{
					SpriteHelper.playClip(this.currentDeathAnimator, "Choke_Blue");
				}
				SoundManager.Instance.playSoundSFX(this.audioHarryDiesV1, false, 0f, default(Vector3));
			}
			else
			{
				Time.timeScale = 0.2f;
				SpriteHelper.playClip(this.currentDeathAnimator, "BaseSuit");
				SoundManager.Instance.playSoundSFX(this.audioHarryDiesV2, false, 0f, default(Vector3));
			}
		}
		else if (coll.gameObject.name.Contains("Acid") || coll.gameObject.name.Contains("Fire"))
		{
			// Both name checks run, so a name containing both Acid and Fire requests the Acid clip
			// and then the Fire clip, and Fire is the last one played.
			if (coll.gameObject.name.Contains("Acid"))
			{
				Time.timeScale = 0.2f;
				SoundManager.Instance.playSoundSFX(this.audioHarryDiesV1, false, 0f, default(Vector3));
				SpriteHelper.playClip(this.currentDeathAnimator, "Acid");
			}
			if (coll.gameObject.name.Contains("Fire"))
			{
				Time.timeScale = 0.2f;
				// Fire deaths face the death sprite opposite to Harry's current facing: a main
				// scale x of 1 gives a death scale x of -1.
				this.currentDeathAnimator.Sprite.scale = new Vector3(this.currentMainAnimator.Sprite.scale.x * -1f, this.currentMainAnimator.Sprite.scale.y, this.currentMainAnimator.Sprite.scale.z);
				SoundManager.Instance.playSoundSFX(this.audioHarryDiesV1, false, 0f, default(Vector3));
				SpriteHelper.playClip(this.currentDeathAnimator, "Fire");
			}
		}
		else if (coll.tag == "fire")
		{
			Time.timeScale = 0.2f;
			SoundManager.Instance.playSoundSFX(this.audioHarryDiesV1, false, 0f, default(Vector3));
			this.currentDeathAnimator.Sprite.scale = new Vector3(this.currentMainAnimator.Sprite.scale.x * -1f, this.currentMainAnimator.Sprite.scale.y, this.currentMainAnimator.Sprite.scale.z);
			SpriteHelper.playClip(this.currentDeathAnimator, "Fire");
		}
		else
		{
			Time.timeScale = 0.2f;
			if (enemyScript != null)
			{
				// attackFromDir 1 faces the death sprite +1 and any other value -1 before the
				// FaceHugger clip plays.
				if (enemyScript.attackFromDir == 1)
				{
					this.currentDeathAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					this.currentDeathAnimator.Sprite.scale = new Vector3(-1f, 1f, 1f);
				}
				SpriteHelper.playClip(this.currentDeathAnimator, "FaceHugger");
			}
			else
			{
				SpriteHelper.playClip(this.currentDeathAnimator, "BaseSuit");
				SoundManager.Instance.playSoundSFX(this.audioHarryDiesV2, false, 0f, default(Vector3));
			}
		}
	}
	/// <summary>
	/// Kills outright without needing a collider: health drops by 100, the heavy shake and dead
	/// state follow, then the same effects, slow motion and Acid clip as playGameOver's acid
	/// branch.
	/// </summary>
	public void callAcidDeath()
	{
		UIManager.Instance.updateHarryHealth(this, -100f);
		CameraShake.Instance.startShake(new Vector3(60f, 90f, 0f), 0.25f);
		this.fsmManager.changeState<State_Harry_isDead>();
		this.sendGameOverEvent();
		this.sprintSmokeObj.SetActive(false);
		this.speedLinesObj.SetActive(false);
		this.shieldAnim.gameObject.SetActive(false);
		this.vignetteObj.SetActive(true);
		Time.timeScale = 0.2f;
		SoundManager.Instance.playSoundSFX(this.audioHarryDiesV1, false, 0f, default(Vector3));
		SpriteHelper.playClip(this.currentDeathAnimator, "Acid");
	}
	private void playPushHarry(Collider hit)
	{
		// Only a grounded Harry who isn't game over is pushed, always away from the hit. A hit
		// left of Harry pushes right and one to the right pushes left, while an equal x pushes
		// neither way. Invincibility follows only if health remains.
		if (this.harryIsGrounded && !this.harryIsGameOver)
		{
			if (hit.transform.position.x < base.transform.position.x)
			{
				this.moveScript.pushHarryToRight();
			}
			if (hit.transform.position.x > base.transform.position.x)
			{
				this.moveScript.pushHarryToLeft();
			}
			if (this.harryHealthLevel > 0f)
			{
				base.StartCoroutine(this.turnHarryInvincible(SettingsManager.Instance.harryEnemyHitInvincibleTime, SettingsManager.Instance.harryEnemyHitInvincRateMin, SettingsManager.Instance.harryEnemyHitInvincRateMax));
			}
		}
	}
	/// <summary>
	/// Blinks the sprite between the two colors for the duration, then clears invincibility unless
	/// speed-up is still on. WaitForSeconds uses scaled time, so under Time.timeScale 0.2 a 0.75
	/// second window lasts 3.75 real seconds.
	/// </summary>
	public IEnumerator turnHarryInvincible(float duration, float minRate, float maxRate)
	{
		this.harryIsInvincible = true;
		 // The blink runs as its own coroutine; StartCoroutine returns immediately, so the wait
		 // below runs alongside it.
		 base.StartCoroutine( SpriteHelper.blinkSpriteValue(this.currentMainAnimator, duration, minRate, maxRate, new Color(0f, 0f, 0f, 1f), new Color(0.5f, 0.5f, 0.5f, 1f)));
		yield return new WaitForSeconds(duration);
		if (!this.speedUpPowerupIsOn)
		{
			this.harryIsInvincible = false;
		}
	}
	/// <summary>
	/// Negative damage hurts and positive damage heals. An active shield absorbs any hurt and
	/// grants invincibility; otherwise health changes through UIManager, and a result at or below
	/// zero ends or suspends the run depending on game mode.
	/// </summary>
	public void updateHarryHealth(float damage, bool pushHarry = false, Collider hit = null, EnemyMain_Settings_Base enemyScript = null)
	{
		// The shield only blocks negative damage; healing skips this branch and is applied
		// normally even while shielded.
		if (this.shieldAnim.gameObject.activeSelf && damage < 0f)
		{
			CameraShake.Instance.startShake(new Vector3(15f, 30f, 0f), 0.25f);
			 base.StartCoroutine(this.turnHarryInvincible(SettingsManager.Instance.harryEnemyHitInvincibleTime, SettingsManager.Instance.harryEnemyHitInvincRateMin, SettingsManager.Instance.harryEnemyHitInvincRateMax));
			SpriteHelper.playClip(this.shieldAnim, "Protective_Bubble_Despawn");
			// The shield object is hidden once its despawn clip ends, and the handler removes
			// itself.
			this.shieldAnim.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
			{
				this.shieldAnim.gameObject.SetActive(false);
				this.shieldAnim.AnimationCompleted = null;
			};
		}
		else
		{
			// Any hurt resets the combo through LevelManager, whether or not it is fatal.
			if (damage < 0f)
			{
				LevelManager.Instance.resetComboCounter(this, true);
			}
			UIManager.Instance.updateHarryHealth(this, damage);
			// Arcade always dies. In endless, Harry dies when level time is over; otherwise two
			// players wait to be revived, and a single player waits too unless the killer is a
			// facehugger.
			if (this.harryHealthLevel <= 0f)
			{
				if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
				{
					CameraShake.Instance.startShake(new Vector3(60f, 90f, 0f), 0.25f);
					this.fsmManager.changeState<State_Harry_isDead>();
					this.playGameOver(hit, enemyScript);
				}
				if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
				{
					if (UIManager.Instance.levelTimeHasFinished)
					{
						CameraShake.Instance.startShake(new Vector3(60f, 90f, 0f), 0.25f);
						this.fsmManager.changeState<State_Harry_isDead>();
						this.playGameOver(hit, enemyScript);
					}
					else
					{
						CameraShake.Instance.startShake(new Vector3(60f, 90f, 0f), 0.25f);
						if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
						{
							this.fsmManager.changeState<State_Harry_isWaitingToBeRevived>();
						}
						else if (enemyScript != null)
						{
							// A facehugger kill in single-player endless ends the run: wave
							// spawning pauses and the endless win menu is scheduled. Time slows to
							// 0.3, replacing the 0.2 that playGameOver set just before.
							if (enemyScript.gameObject.name.Contains("Facehugger"))
							{
								this.fsmManager.changeState<State_Harry_isDead>();
								this.playGameOver(hit, enemyScript);
								Time.timeScale = 0.3f;
								EndlessManager.Instance.waveScript.pauseIsOn = true;
								UIManager_endless uIManager_endless = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
								base.StartCoroutine(uIManager_endless.callWinMenuAfter(this));
							}
							else
							{
								this.fsmManager.changeState<State_Harry_isWaitingToBeRevived>();
							}
						}
						else
						{
							this.fsmManager.changeState<State_Harry_isWaitingToBeRevived>();
						}
					}
				}
			}
			else if (pushHarry)
			{
				// Non-fatal hurts push only when the caller asks; healing pickups pass false and
				// get neither shake nor sound.
				CameraShake.Instance.startShake(new Vector3(40f, 60f, 0f), 0.25f);
				SoundManager.Instance.playSoundSFX(this.audioHarryHits[Random.Range(0, this.audioHarryHits.Count)], false, 0f, default(Vector3));
				this.playPushHarry(hit);
			}
		}
	}
	/// <summary>
	/// Casts from Harry toward his facing with a slight upward tilt (x ±1, y 0.5) against the side
	/// collision tags. The dash state is entered only when the nearest hit lies more than 200 units
	/// away.
	/// </summary>
	public void callDashState()
	{
		CheckCharacterCollisions component = base.GetComponent<CheckCharacterCollisions>();
		RaycastHit closestRayHit = RayHelper.getClosestRayHit(base.transform.position, new Vector3(this.getSpriteDirection(), 0.5f, 0f), component.collTagsForSides);
		float magnitude = (base.transform.position - closestRayHit.point).magnitude;
		if (magnitude > 200f)
		{
			this.fsmManager.changeState<State_Harry_isDashing>();
		}
	}
	/// <summary>
	/// Marks the meter as overheated, which switches updateDashMeter to the overheat refill rate
	/// until the meter is full again.
	/// </summary>
	public void callDashCoolDown()
	{
		this.triggerScript.gatlingGunMeterFullAnim.Play("GatlingGun_Meter_Full_NoFireFlash");
		this.dashIsCoolingDown = true;
	}
	/// <summary>
	/// These three only switch FSM states; the entered states do the work.
	/// </summary>
	public void callWeaponPickup()
	{
		this.fsmManager.changeState<State_Harry_isPickingWeapon>();
	}
	public void callPowerupState()
	{
		this.fsmManager.changeState<State_Harry_isReleasingPowerup>();
	}
	public void callPunishState()
	{
		this.fsmManager.changeState<State_Harry_isReleasingPunish>();
	}
	/// <summary>
	/// Arcade coins add coinValue to this player's score and money. Endless coins add money to
	/// every Harry in LevelManager's list but no score. Time coins extend the running wave timer by
	/// timeCoinBonustime.
	/// </summary>
	private void callCoinPickup(Collider coll)
	{
		PowerupBubbleBehaviour component = coll.GetComponent<PowerupBubbleBehaviour>();
		if (component.currentPowerupType == PowerupBubbleBehaviour.powerupType.coin)
		{
			if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
			{
				UIManager.Instance.updateScoreText(this, (int)GameManager.Instance.coinValue, false);
				UIManager.Instance.updateMoneyText(this, (int)GameManager.Instance.coinValue);
			}
			if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
			{
				foreach (HarryController current in LevelManager.Instance.allHarryCtrlScripts)
				{
					UIManager.Instance.updateMoneyText(current, (int)GameManager.Instance.coinValue);
				}
			}
			component.destroyBubble(true, false);
			SoundManager.Instance.playSoundSFX(this.audioCoinPickup, false, 0f, default(Vector3));
		}
		if (component.currentPowerupType == PowerupBubbleBehaviour.powerupType.timeCoin)
		{
			EndlessManager.Instance.waveScript.currentWaveTimer += EndlessManager.Instance.timeCoinBonustime;
			component.destroyBubble(true, true);
			SoundManager.Instance.playSoundSFX(this.audioTimeCoinPickup, false, 0f, default(Vector3));
		}
	}
	/// <summary>
	/// Air bubbles heal through updateHarryHealth with a positive value, so neither the shield
	/// branch nor the combo reset applies; the two weapon types go to triggerScript.
	/// </summary>
	private void callWeaponPowerupPickup(Collider coll)
	{
		GameObject self = coll.gameObject;
		PowerupBubbleBehaviour component = self.GetComponent<PowerupBubbleBehaviour>();
		switch (component.currentPowerupType)
		{
		case PowerupBubbleBehaviour.powerupType.airBubble:
			SoundManager.Instance.playSoundSFX(this.audioHealthpickup, false, 0f, default(Vector3));
			this.updateHarryHealth(SettingsManager.Instance.harryHealthIncrease, false, null, null);
			break;
		case PowerupBubbleBehaviour.powerupType.weaponEnhance:
			SoundManager.Instance.playSoundSFX(this.audioWeaponPowerup, false, 0f, default(Vector3));
			this.triggerScript.updateWeaponEnhance();
			break;
		case PowerupBubbleBehaviour.powerupType.weaponSpeed:
			SoundManager.Instance.playSoundSFX(this.audioWeaponPowerup, false, 0f, default(Vector3));
			this.triggerScript.updateWeaponSpeed();
			break;
		}
		// Disabling the collider stops further trigger events from this bubble. Any type not
		// matched above also reaches this line and is switched off without effect.
		coll.enabled = false;
	}
	private void updateCharacterCollider()
	{
		// Mirrors the collider center's x with the facing: an offset of (12, 30, 0) with scale x
		// -1 gives a center of (-12, 30, 0).
		this.charControl.center = new Vector3(this.charControllerOffset.x * this.currentMainAnimator.Sprite.scale.x, this.charControllerOffset.y, this.charControllerOffset.z);
	}
	/// <summary>
	/// Each tag is tested on its own. Pickups and the multiplayer laser ignore canTouchEnemy;
	/// bullets, enemies and fire only hurt while it allows contact.
	/// </summary>
	private void OnTriggerEnter(Collider coll)
	{
		if (coll.tag == "weaponCrate")
		{
			this.callTouchedWeaponCrate(coll);
		}
		if (coll.tag == "pickupCoin")
		{
			this.callCoinPickup(coll);
		}
		if (coll.tag == "pickupPowerupBubble")
		{
			this.callWeaponPowerupPickup(coll);
		}
		if (coll.tag == "harryMultiLaser")
		{
			this.updateHarryHealth(-100f, false, coll, null);
		}
		if (coll.tag == "enemyBullet" && this.canTouchEnemy())
		{
			this.updateHarryHealth(-1f, true, coll, null);
		}
		if (coll.tag == "enemy" && this.canTouchEnemy())
		{
			EnemyMain_Settings_Gen_Collider component = coll.gameObject.GetComponent<EnemyMain_Settings_Gen_Collider>();
			Enemy_Boss_GenCollider component2 = coll.gameObject.GetComponent<Enemy_Boss_GenCollider>();
			if (component != null)
			{
				// An attacking facehugger kills instantly and passes its script, so the death
				// plays the grab; other enemies deal their damagePower with a push.
				if (component.enemyScript.gameObject.name.Contains("Facehugger") && component.enemyScript.isInAttackMode)
				{
					this.updateHarryHealth(-100f, false, coll, component.enemyScript);
				}
				else
				{
					this.updateHarryHealth(-component.enemyScript.damagePower, true, coll, null);
				}
			}
			if (component2 != null)
			{
				this.updateHarryHealth(-component2.bossScript.damagePower, true, coll, null);
			}
			// An enemy-tagged collider with neither component deals 1 damage; one carrying both
			// components applies both amounts.
			if (component2 == null && component == null)
			{
				this.updateHarryHealth(-1f, true, coll, null);
			}
		}
		if (coll.tag == "fire" && this.canTouchEnemy())
		{
			this.updateHarryHealth(-1f, true, coll, null);
		}
	}
	/// <summary>
	/// Keeps hurting while Harry overlaps an enemy, so the invincibility started by each push is
	/// what spaces out repeated hits. Here the damage comes from an EnemyMain_Settings_Base on the
	/// collider's own object.
	/// </summary>
	private void OnTriggerStay(Collider coll)
	{
		if (coll.tag == "enemy" && this.canTouchEnemy())
		{
			EnemyMain_Settings_Base component = coll.gameObject.GetComponent<EnemyMain_Settings_Base>();
			if (component == null)
			{
				this.updateHarryHealth(-1f, true, coll, null);
			}
			else
			{
				this.updateHarryHealth(-component.damagePower, true, coll, null);
			}
		}
		// Crates are retried on every physics step, so a crate that lands while Harry overlaps it
		// is picked up once it is grounded.
		if (coll.tag == "weaponCrate")
		{
			this.callTouchedWeaponCrate(coll);
		}
	}
	/// <summary>
	/// Forwards only in arcade and endless modes; crates touched in any other mode are ignored.
	/// </summary>
	private void callTouchedWeaponCrate(Collider coll)
	{
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
		{
			this.touchedWeaponCrate(coll);
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			this.touchedWeaponCrate(coll);
		}
	}
	private void touchedWeaponCrate(Collider coll)
	{
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
		{
			WeaponCrate component = coll.transform.GetComponent<WeaponCrate>();
			// Arcade crates count only after landing and before the level timer finishes.
			if (component.isGrounded && !UIManager.Instance.levelTimeHasFinished)
			{
				SoundManager.Instance.playSoundSFX(this.audioWeaponPickup, false, 0f, default(Vector3));
				// Harry's horizontal speed is set to walking speed before the pickup state starts.
				this.moveScript.currentXSpeed = this.moveScript.getCurrentWalkingSpeed();
				this.callWeaponPickup();
				LevelManager.Instance.currentNumberOfPickedCrates++;
				// The weapon type is set before triggerScript reloads its settings and the icon
				// updates, the same order switchToDefaultAmmo uses.
				this.currentWeaponType = component.currentWeaponType;
				this.triggerScript.getSettingsManagerSettings();
				UIManager.Instance.updateWeaponIcon(this);
				component.destroyCrate();
			}
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			// This first draw is replaced below: single player draws from slot 1 and two players
			// from their own playerNumber slot.
			HarryController.weaponTypes weaponTypes = EndlessManager.Instance.getRandomWeaponType(1);
			if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
			{
				weaponTypes = EndlessManager.Instance.getRandomWeaponType(1);
			}
			else
			{
				weaponTypes = EndlessManager.Instance.getRandomWeaponType(this.playerNumber);
			}
			// A result of none means no weapon is available, so the icon shows for 2 seconds and
			// the crate stays. OnTriggerStay also calls this, so a new icon coroutine starts on
			// each step of overlap, and each one hides the icon 2 seconds after it began.
			if (weaponTypes == HarryController.weaponTypes.none)
			{
				 base.StartCoroutine(this.showNoWeaponAvaiableIconFor());
			}
			else
			{
				WeaponCreate_endless component2 = coll.transform.GetComponent<WeaponCreate_endless>();
				if (component2.isGrounded)
				{
					this.currentWeaponType = weaponTypes;
					SoundManager.Instance.playSoundSFX(this.audioWeaponPickup, false, 0f, default(Vector3));
					this.moveScript.currentXSpeed = this.moveScript.getCurrentWalkingSpeed();
					this.callWeaponPickup();
					this.triggerScript.getSettingsManagerSettings();
					UIManager.Instance.updateWeaponIcon(this);
					component2.destroyCrate();
				}
			}
		}
	}
	/// <summary>
	/// Uses scaled WaitForSeconds, so slow motion stretches the 2 seconds.
	/// </summary>
	private IEnumerator showNoWeaponAvaiableIconFor()
	{
		this.noWeaponPickupIcon.gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		this.noWeaponPickupIcon.gameObject.SetActive(false);
		yield break;
	}
	/// <summary>
	/// Reuses speedUpPowerupIsOn, so Update keeps Harry invincible and playMove picks Sprint.
	/// Unlike turnSpeedUpON it starts no timer, so only turnAdrenalinOFF ends it. Nothing happens
	/// if a speed-up is already running.
	/// </summary>
	public void turnAdrenalinON()
	{
		if (!this.speedUpPowerupIsOn)
		{
			this.adrenalineParticles.gameObject.SetActive(true);
			this.harryIsInvincible = true;
			this.speedUpPowerupIsOn = true;
			this.speedUpStartTime = Time.time;
			Time.timeScale = 1f;
			this.reversedSpeedMultiplier = 1.8f;
			this.currentSpeedupAudio = SoundManager.Instance.playSoundSFX(SettingsManager.Instance.audioSpeedup, false, 0f, default(Vector3));
		}
	}
	public void turnAdrenalinOFF()
	{
		if (this.speedUpPowerupIsOn)
		{
			MonoBehaviour.print("now turning Adrenalin OFF");
			this.adrenalineParticles.gameObject.SetActive(false);
			// Resets the tint to the same color the invincibility blink uses as its first value.
			this.currentMainAnimator.Sprite.color = new Color(0f, 0f, 0f, 1f);
			this.speedUpPowerupIsOn = false;
			this.harryIsInvincible = false;
			if (this.currentMainAnimator.IsPlaying("Sprint"))
			{
				SpriteHelper.playClip(this.currentMainAnimator, "Run_Idle");
			}
			this.reversedSpeedMultiplier = 1f;
			Time.timeScale = 1f;
		}
	}
	/// <summary>
	/// Only arcade and endless pick a new powerup; any other mode leaves currentPowerup unchanged.
	/// </summary>
	public void getRandomPowerup()
	{
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
		{
			this.currentPowerup = this.getRandomPowerupEnum();
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			this.currentPowerup = this.getRandomPowerupEndless();
		}
	}
	/// <summary>
	/// Collects unlocked types except none and bonus, reading currentLevel at index 1 in single
	/// player and at playerNumber otherwise, then picks one uniformly. With nothing unlocked it
	/// returns none, which callPowerup ignores.
	/// </summary>
	private HarryController.powerupTypes getRandomPowerupEndless()
	{
		List<HarryController.powerupTypes> list = new List<HarryController.powerupTypes>();
		foreach (EndlessPowerupUnlocks current in EndlessManager.Instance.allPowerupUnlocks)
		{
			if (current.powerupType != HarryController.powerupTypes.none && current.powerupType != HarryController.powerupTypes.bonus)
			{
				switch (GameManager.Instance.currentPlayers)
				{
				case GameManager.players.singlePlayer:
					if (current.currentLevel[1] > 0)
					{
						list.Add(current.powerupType);
					}
					break;
				default:
					if (current.currentLevel[this.playerNumber] > 0)
					{
						list.Add(current.powerupType);
					}
					break;
				}
			}
		}
		if (list.Count == 0)
		{
			return HarryController.powerupTypes.none;
		}
		return list[Random.Range(0, list.Count)];
	}
	/// <summary>
	/// Arcade unlocks are read by fixed index: 0 is speed-up, 1 freeze and 2 rockets. The chosen
	/// names go through a string list and are parsed back into the enum.
	/// </summary>
	private HarryController.powerupTypes getRandomPowerupEnum()
	{
		List<string> list = new List<string>();
		if (GameManager.Instance.allPowerupUnlocks[0].currentLevel > 0)
		{
			list.Add(HarryController.powerupTypes.speedUp.ToString());
		}
		if (GameManager.Instance.allPowerupUnlocks[1].currentLevel > 0)
		{
			list.Add(HarryController.powerupTypes.freeze.ToString());
		}
		if (GameManager.Instance.allPowerupUnlocks[2].currentLevel > 0)
		{
			list.Add(HarryController.powerupTypes.rockets.ToString());
		}
		string value = list[Random.Range(0, list.Count)];
		return (HarryController.powerupTypes)System.Enum.Parse(typeof(HarryController.powerupTypes), value);
	}
	/// <summary>
	/// none and bonus match no case and do nothing.
	/// </summary>
	public void callPowerup()
	{
		switch (this.currentPowerup)
		{
		case HarryController.powerupTypes.freeze:
			this.callFreezePowerup();
			break;
		case HarryController.powerupTypes.speedUp:
			this.turnSpeedUpON(SettingsManager.Instance.speedUpMultiplier, SettingsManager.Instance.speedUpDurationTotal, true, true);
			break;
		case HarryController.powerupTypes.rockets:
			this.callRocketsPowerup();
			break;
		case HarryController.powerupTypes.bubble:
			this.callBubblePowerup();
			break;
		}
	}
	public void callBubblePowerup()
	{
		// The bubble spawns 10 units lower on z than Harry and gets this controller as its owner;
		// the powerup meter fades over the bubble's despawnAfter time.
		Transform transform = PoolManager.Pools["effects"].Spawn(this.protectiveBubblePrefab, new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 10f), Quaternion.identity);
		ProtectiveBubbleBehaviour component = transform.GetComponent<ProtectiveBubbleBehaviour>();
		component.inputHarryCtrlScript = this;
		this.protectiveBubbleIsOn = true;
		UIManager.Instance.callFadeOutPowerupMeter(this, component.despawnAfter);
	}
	/// <summary>
	/// Schedules its own end after inputDuration; with the default 0 the off coroutine runs on the
	/// next frame. Time.timeScale returns to 1, which cancels any slow motion. Overlapping calls
	/// each start their own timer, and the first to finish turns speed-up off.
	/// </summary>
	public void turnSpeedUpON(float inputspeedUpMultiplier, float inputDuration = 0f, bool isPowerup = false, bool showDistortionPlane = true)
	{
		UIManager.Instance.callFadeOutPowerupMeter(this, inputDuration);
		this.speedUpPowerupIsOn = true;
		if (isPowerup)
		{
			this.speedUpPowerupIsOn = true;
		}
		this.speedUpStartTime = Time.time;
		Time.timeScale = 1f;
		this.currentspeedUpDuration = inputDuration;
		base.StartCoroutine(this.turnSpeedUpOFFAfter(inputDuration));
		// With the speed suit the multiplier keeps its current value.
		if (GameManager.Instance.currentHarrySuit != GameManager.harrySuits.suit_01_speed)
		{
			this.reversedSpeedMultiplier = SettingsManager.Instance.speedUpMultiplier;
		}
		if (UIManager.Instance.speedUpScreen != null)
		{
			UIManager.Instance.speedUpScreen.SetActive(true);
		}
		if (UIManager.Instance.powerupMeterCoolDown != null)
		{
			UIManager.Instance.powerupMeterCoolDown.gameObject.SetActive(true);
		}
		this.currentSpeedupAudio = SoundManager.Instance.playSoundSFX(SettingsManager.Instance.audioSpeedup, false, 0f, default(Vector3));
	}
	/// <summary>
	/// Invincibility stays on in the tutorial level. Fires powerupFinsihed and despawns the
	/// speed-up sound if one is held, then clears that handle.
	/// </summary>
	public void turnSpeedUpOFF()
	{
		if (LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel)
		{
			this.harryIsInvincible = false;
		}
		if (UIManager.Instance.speedUpScreen != null)
		{
			UIManager.Instance.speedUpScreen.SetActive(false);
		}
		if (UIManager.Instance.powerupMeterCoolDown != null)
		{
			UIManager.Instance.powerupMeterCoolDown.gameObject.SetActive(false);
		}
		this.speedUpPowerupIsOn = false;
		if (this.currentMainAnimator.IsPlaying("Sprint"))
		{
			SpriteHelper.playClip(this.currentMainAnimator, "Run_Idle");
		}
		this.reversedSpeedMultiplier = 1f;
		Time.timeScale = 1f;
		if (HarryController.powerupFinsihed != null)
		{
			HarryController.powerupFinsihed();
		}
		if (this.currentSpeedupAudio != null)
		{
			SoundManager.Instance.despawnSound(this.currentSpeedupAudio, "soundsSFX");
			this.currentSpeedupAudio = null;
		}
	}
	public IEnumerator turnSpeedUpOFFAfter(float waitingTime)
	{
		yield return new WaitForSeconds(waitingTime);
		this.turnSpeedUpOFF();
		yield break;
	}
	/// <summary>
	/// Launches rocketsNumberOfRocketsTotal rockets from 150 units above Harry. Rocket i targets
	/// the nearest remaining enemy by x while i is below the enemy count, and each target is
	/// removed from the copy so no enemy gets two rockets. With 5 rockets and 3 enemies, rockets 0
	/// to 2 are aimed and 3 and 4 get a null target.
	/// </summary>
	public void callRocketsPowerup()
	{
		List<GameObject> list = this.getAllEnemies();
		List<GameObject> list2 = new List<GameObject>(list);
		Vector3 position = new Vector3(this.currentMainAnimator.transform.position.x, this.currentMainAnimator.transform.position.y + 150f, this.currentMainAnimator.transform.position.z);
		tk2dSpriteAnimator component = PoolManager.Pools["effects"].Spawn(SettingsManager.Instance.rocketStartTransPrefab, position, Quaternion.identity).GetComponent<tk2dSpriteAnimator>();
		// The launch sprite takes Harry's scale so it faces the same way.
		component.Sprite.scale = this.currentMainAnimator.Sprite.scale;
		PoolManager.Pools["effects"].Spawn(SettingsManager.Instance.rocketStartFlashPrefab, position, Quaternion.Euler(0f, 0f, 180f));
		int num = 0;
		for (int i = 0; i < SettingsManager.Instance.rocketsNumberOfRocketsTotal; i++)
		{
			position = new Vector3(this.currentMainAnimator.transform.position.x, this.currentMainAnimator.transform.position.y + 150f, this.currentMainAnimator.transform.position.z);
			Transform transform = PoolManager.Pools["bullets"].Spawn(SettingsManager.Instance.rocketTransPrefab, position, Quaternion.identity);
			RocketPowerUpBehaviour componentInChildren = transform.GetComponentInChildren<RocketPowerUpBehaviour>();
			if (i < list.Count)
			{
				Transform closestEnemy = this.getClosestEnemy(position, list2);
				list2.Remove(closestEnemy.gameObject);
				componentInChildren.initialize(this, closestEnemy, SettingsManager.Instance.rocketsDamagePowerTotal, num, SettingsManager.Instance.rocketsNumberOfRocketsTotal);
			}
			else
			{
				componentInChildren.initialize(this, null, SettingsManager.Instance.rocketsDamagePowerTotal, num, SettingsManager.Instance.rocketsNumberOfRocketsTotal);
			}
			// num always equals i; each rocket receives its index together with the total count.
			num++;
		}
		this.playRocketsFlash();
		list.Clear();
		list2.Clear();
	}
	/// <summary>
	/// The particle system is instantiated at Harry's position rather than taken from a pool. The
	/// flash sprite comes from the effects pool, 250 units above Harry and 50 lower on z.
	/// </summary>
	public void playRocketsFlash()
	{
		ParticleSystem component = ((GameObject)UnityEngine.Object.Instantiate(this.rocketsPowerupParticles.gameObject, base.transform.position, Quaternion.identity)).GetComponent<ParticleSystem>();
		component.Play();
		PoolManager.Pools["effects"].Spawn(this.rocketsPowerupFlashAnim.transform, new Vector3(base.transform.position.x, base.transform.position.y + 250f, base.transform.position.z - 50f), Quaternion.identity);
	}
	/// <summary>
	/// Compares horizontal distance only, and ties keep the earlier entry because the test is
	/// strictly less. It starts from element 0, so the list must hold at least one enemy;
	/// callRocketsPowerup calls it only while targets remain.
	/// </summary>
	private Transform getClosestEnemy(Vector3 sourcePos, List<GameObject> searchArray)
	{
		float num = float.PositiveInfinity;
		GameObject gameObject = searchArray[0];
		foreach (GameObject current in searchArray)
		{
			float num2 = Mathf.Abs(current.transform.position.x - sourcePos.x);
			if (num2 < num)
			{
				gameObject = current;
				num = num2;
			}
		}
		return gameObject.transform;
	}
	/// <summary>
	/// FindGameObjectsWithTag returns only active objects tagged enemy, captured at the moment of
	/// the call.
	/// </summary>
	public List<GameObject> getAllEnemies()
	{
		List<GameObject> list = new List<GameObject>();
		GameObject[] array = GameObject.FindGameObjectsWithTag("enemy");
		list.AddRange(array);
		return list;
	}
	/// <summary>
	/// Sets LevelManager.freezeIsOn, which also makes canTouchEnemy false, so contact damage stops
	/// for the freeze. The unfreeze timer starts before the freeze event fires.
	/// </summary>
	public void callFreezePowerup()
	{
		UIManager.Instance.freezeScreenLeft.gameObject.SetActive(true);
		UIManager.Instance.freezeScreenRight.gameObject.SetActive(true);
		UIManager.Instance.freezeBlueScreen.gameObject.SetActive(true);
		if (UIManager.Instance.powerupMeterCoolDown != null)
		{
			UIManager.Instance.powerupMeterCoolDown.gameObject.SetActive(true);
		}
		if (UIManager.Instance.freezeTimeFrame != null)
		{
			UIManager.Instance.freezeTimeFrame.gameObject.SetActive(true);
		}
		 base.StartCoroutine(this.unFreezeEnemiesAfter());
		LevelManager.Instance.freezeIsOn = true;
		if (HarryController.freeze != null)
		{
			HarryController.freeze();
		}
	}
	/// <summary>
	/// After freezeHoldForTotal scaled seconds it fires unFreeze, clears the freeze flag and
	/// screens, and drops invincibility unless speed-up is on. It then removes the freeze loop
	/// sound and plays the shatter sound.
	/// </summary>
	private IEnumerator unFreezeEnemiesAfter()
	{
		MonoBehaviour.print("now unfreezing enemies after");
		float time = SettingsManager.Instance.freezeHoldForTotal;
		UIManager.Instance.callFadeOutPowerupMeter(this, time);
		yield return new WaitForSeconds(time);
		if (HarryController.unFreeze != null)
		{
			HarryController.unFreeze();
		}
		LevelManager.Instance.freezeIsOn = false;
		UIManager.Instance.freezeScreenLeft.SetActive(false);
		UIManager.Instance.freezeScreenRight.SetActive(false);
		UIManager.Instance.freezeBlueScreen.gameObject.SetActive(false);
		if (UIManager.Instance.powerupMeterCoolDown != null)
		{
			UIManager.Instance.powerupMeterCoolDown.gameObject.SetActive(false);
		}
		if (UIManager.Instance.freezeTimeFrame != null)
		{
			UIManager.Instance.freezeTimeFrame.gameObject.SetActive(false);
		}
		if (!this.speedUpPowerupIsOn)
		{
			this.harryIsInvincible = false;
		}
		this.deleteFreezeIdleSound();
		SoundManager.Instance.playSoundSFX(SettingsManager.Instance.audioFreezeShatter, false, 0f, default(Vector3));
		yield break;
	}
	public void deleteFreezeIdleSound()
	{
		if (this.currentFreezeIdleAudio != null)
		{
			SoundManager.Instance.despawnSound(this.currentFreezeIdleAudio, "soundsSFX");
			this.currentFreezeIdleAudio = null;
		}
	}
	/// <summary>
	/// Always returns wall.
	/// </summary>
	public HarryController.punishingPowers getRandomPunishPowerMultiplayer()
	{
		return HarryController.punishingPowers.wall;
	}
	/// <summary>
	/// Shows the main icon and only the child whose object name equals the enum name, so a stored
	/// laser needs an icon object named laser.
	/// </summary>
	public void setPunishIcon()
	{
		this.punishIsActivated = true;
		this.punishIconMain.SetActive(true);
		GameObject[] array = this.allPunishIcons;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject = array[i];
			gameObject.SetActive(false);
			if (gameObject.name == this.currentPunishPower.ToString())
			{
				gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Fires the stored punishment, then resets it to none and hides every icon, so each stored
	/// power fires once; none matches no case and only clears.
	/// </summary>
	public void callPunishPowers()
	{
		switch (this.currentPunishPower)
		{
		case HarryController.punishingPowers.cage:
			this.callCageDrop();
			break;
		case HarryController.punishingPowers.laser:
			this.callLaserDrop();
			break;
		case HarryController.punishingPowers.wall:
			this.callWallDrop();
			break;
		case HarryController.punishingPowers.freeze:
			this.callFreeze();
			break;
		case HarryController.punishingPowers.bombs:
			this.callBombDrop();
			break;
		case HarryController.punishingPowers.drop:
			this.callElevatorDropByPunish();
			break;
		}
		this.punishIsActivated = false;
		this.currentPunishPower = HarryController.punishingPowers.none;
		UIManager.Instance.hidePunishIcons(this);
		this.punishIconMain.SetActive(false);
		GameObject[] array = this.allPunishIcons;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject = array[i];
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Uses the other player's elevator. It takes the first bullet spawner, or the second if the
	/// first is already shooting, slides it from local x -900 to 640 in 1 second regardless of time
	/// scale, and spawns 10 bullets 0.05 seconds apart.
	/// </summary>
	public void callBombDrop()
	{
		MultiplayerElevatorBehaviour elevator = this.getElevator(false);
		EnemyBulletSpawner enemyBulletSpawner = elevator.allBulletSpawners[0];
		if (enemyBulletSpawner.canShootBullets)
		{
			enemyBulletSpawner = elevator.allBulletSpawners[1];
		}
		enemyBulletSpawner.transform.localPosition = new Vector3(-900f, enemyBulletSpawner.transform.localPosition.y, enemyBulletSpawner.transform.localPosition.z);
		Vector3 vector = new Vector3(640f, enemyBulletSpawner.transform.localPosition.y, enemyBulletSpawner.transform.localPosition.z);
		iTween.MoveTo(enemyBulletSpawner.gameObject, iTween.Hash(new object[]
		{
			"position",
			vector,
			"islocal",
			true,
			"time",
			1f,
			"easeType",
			iTween.EaseType.linear,
			"ignoretimescale",
			true
		}));
		enemyBulletSpawner.spawnRate = 0.05f;
		enemyBulletSpawner.bulletsToSpawn = 10;
		enemyBulletSpawner.initBulletShoot(false);
	}
	/// <summary>
	/// Drops the elevator Harry is standing in, through its death drop.
	/// </summary>
	private void callElevatorDrop()
	{
		MultiplayerElevatorBehaviour elevator = this.getElevator(true);
		elevator.dropElevatorByDeath();
	}
	/// <summary>
	/// Same elevator as callElevatorDrop, but through the punish drop.
	/// </summary>
	private void callElevatorDropByPunish()
	{
		MultiplayerElevatorBehaviour elevator = this.getElevator(true);
		elevator.dropElevatorByPunish();
	}
	/// <summary>
	/// Spawns the laser at getOppositePosition without the Harry override, aims it at the other
	/// player, and parents it to the other elevator. A playerNumber other than 1 or 2 leaves its
	/// target unset.
	/// </summary>
	private void callLaserDrop()
	{
		Vector3 oppositePosition = this.getOppositePosition(false);
		GameObject gameObject = UnityEngine.Object.Instantiate(this.laserPunishObj, oppositePosition, Quaternion.identity) as GameObject;
		LaserPunishBehaviour component = gameObject.GetComponent<LaserPunishBehaviour>();
		if (this.playerNumber == 1)
		{
			component.harryCtrlScript = LevelManager.Instance.harryCtrlScript_2;
		}
		if (this.playerNumber == 2)
		{
			component.harryCtrlScript = LevelManager.Instance.harryCtrlScript;
		}
		gameObject.transform.parent = this.getElevator(false).transform;
	}
	/// <summary>
	/// The cage spawns at the other Harry's position and is parented to the other elevator.
	/// </summary>
	private void callCageDrop()
	{
		Vector3 oppositePosition = this.getOppositePosition(true);
		GameObject gameObject = UnityEngine.Object.Instantiate(this.cagePunishObj, oppositePosition, Quaternion.identity) as GameObject;
		gameObject.transform.parent = this.getElevator(false).transform;
	}
	/// <summary>
	/// Punishment freeze: ends this Harry's own speed-up, runs the full freeze powerup, then puts
	/// the other Harry into the frozen state. The freeze flag and side screens are set here and
	/// again inside callFreezePowerup.
	/// </summary>
	private void callFreeze()
	{
		this.deleteFreezeIdleSound();
		LevelManager.Instance.freezeIsOn = true;
		UIManager.Instance.freezeScreenLeft.SetActive(true);
		UIManager.Instance.freezeScreenRight.SetActive(true);
		this.turnSpeedUpOFF();
		this.callFreezePowerup();
		if (this.playerNumber == 1)
		{
			LevelManager.Instance.harryCtrlScript_2.fsmManager.changeState<State_Harry_isFrozen>();
		}
		else
		{
			LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isFrozen>();
		}
	}
	/// <summary>
	/// Without fromHarry, x is the far wall's x plus Harry's x: right of 0 uses the left wall,
	/// otherwise the right wall, and y comes from the other elevator. Harry at x 200 with the left
	/// wall at -640 gives x -440. With fromHarry, players 1 and 2 get the other Harry's full
	/// position instead.
	/// </summary>
	private Vector3 getOppositePosition(bool fromHarry = false)
	{
		Vector3 vector = Vector3.zero;
		if (base.transform.position.x > 0f)
		{
			vector = new Vector3(this.getLeftWall().position.x + base.transform.position.x, this.getElevator(false).transform.position.y, base.transform.position.z);
		}
		else
		{
			vector = new Vector3(this.getRightWall().position.x + base.transform.position.x, this.getElevator(false).transform.position.y, base.transform.position.z);
		}
		if (fromHarry)
		{
			if (this.playerNumber == 1)
			{
				vector = LevelManager.Instance.harryCtrlScript_2.transform.position;
			}
			if (this.playerNumber == 2)
			{
				vector = LevelManager.Instance.harryCtrlScript.transform.position;
			}
		}
		return vector;
	}
	/// <summary>
	/// Both walls are looked up by object name on every call.
	/// </summary>
	public Transform getLeftWall()
	{
		return GameObject.Find("leftWall").transform;
	}
	public Transform getRightWall()
	{
		return GameObject.Find("rightWall").transform;
	}
	/// <summary>
	/// The wall spawns 1280 units above the other Harry and is not parented to anything.
	/// </summary>
	private void callWallDrop()
	{
		Vector3 vector = this.getOppositePosition(true);
		vector = new Vector3(vector.x, vector.y + 1280f, vector.z);
		UnityEngine.Object.Instantiate(this.wallPunishObj, vector, Quaternion.identity);
	}
	/// <summary>
	/// Returns false while invincible, during any freeze, or when currentHarryState is harryIsDead;
	/// otherwise true.
	/// </summary>
	private bool canTouchEnemy()
	{
		bool result = true;
		if (this.harryIsInvincible)
		{
			result = false;
		}
		if (LevelManager.Instance.freezeIsOn)
		{
			result = false;
		}
		if (this.currentHarryState == HarryController.harryStates.harryIsDead)
		{
			result = false;
		}
		return result;
	}
	/// <summary>
	/// Writes the facing to both animators, so the death sprite starts facing the same way; y and z
	/// scale are reset to 1.
	/// </summary>
	public void setSpriteDirection(float inputDirection)
	{
		this.currentMainAnimator.Sprite.scale = new Vector3(inputDirection, 1f, 1f);
		this.currentDeathAnimator.Sprite.scale = new Vector3(inputDirection, 1f, 1f);
	}
	public float getSpriteDirection()
	{
		return this.currentMainAnimator.Sprite.scale.x;
	}
	/// <summary>
	/// Sets the weapon type first, then reloads trigger settings and the HUD icon.
	/// </summary>
	public void switchToDefaultAmmo()
	{
		this.currentWeaponType = HarryController.weaponTypes.machineGun;
		this.triggerScript.getSettingsManagerSettings();
		UIManager.Instance.updateWeaponIcon(this);
	}
	/// <summary>
	/// Horizontal distance only, so it gives the same value when called from either Harry.
	/// </summary>
	public float getDistToOtherHarry()
	{
		return Mathf.Abs(LevelManager.Instance.harryCtrlScript_2.transform.position.x - LevelManager.Instance.harryCtrlScript.transform.position.x);
	}
	/// <summary>
	/// Raises the elevator Harry is not standing in and passes this controller to it.
	/// </summary>
	public void raiseElevatorOfOtherHarry()
	{
		MultiplayerElevatorBehaviour elevator = this.getElevator(false);
		elevator.raiseElevator(this);
	}
	/// <summary>
	/// Harry is in the left elevator only when his x lies strictly inside its collider bounds; any
	/// other x, including one outside both elevators, counts as the right one. getCurrent true
	/// returns Harry's own elevator and false returns the other.
	/// </summary>
	public MultiplayerElevatorBehaviour getElevator(bool getCurrent)
	{
		GameObject gameObject = GameObject.Find("elevatorLeft");
		GameObject gameObject2 = GameObject.Find("elevatorRight");
		GameObject original;
		GameObject original2;
		if (base.transform.position.x > gameObject.GetComponent<Collider>().bounds.min.x && base.transform.position.x < gameObject.GetComponent<Collider>().bounds.max.x)
		{
			original = gameObject;
			original2 = gameObject2;
		}
		else
		{
			original = gameObject2;
			original2 = gameObject;
		}
		MultiplayerElevatorBehaviour component = original.GetComponent<MultiplayerElevatorBehaviour>();
		MultiplayerElevatorBehaviour component2 = original2.GetComponent<MultiplayerElevatorBehaviour>();
		if (getCurrent)
		{
			return component;
		}
		return component2;
	}
	/// <summary>
	/// Of these, only harryIsDead is read in this class, by canTouchEnemy.
	/// </summary>
	public enum harryStates
	{
		harryIsFiring,
		harryIsFiringEmpty,
		harryIsFiringEmptyWhileRunning,
		harryIsFiringWhileRunnning,
		harryIsIdle,
		harryIsFalling,
		harryIsWalking,
		harryIsChargingFire,
		harryIsAiming,
		harryIsAgainstWall,
		harryIsHitLeft,
		harryIsHitRight,
		harryIsDead,
		harryIsSquashed,
		harryIsKickingCrate,
		harryIsLanding
	}
	public delegate void otherEvents();
	public enum perkTypes
	{
		none,
		faster,
		combo,
		shield,
		bonus,
		health
	}
	public delegate void powerupEvents();
	/// <summary>
	/// none and bonus are never picked by getRandomPowerupEndless and trigger nothing in
	/// callPowerup.
	/// </summary>
	public enum powerupTypes
	{
		speedUp,
		freeze,
		rockets,
		bubble,
		none,
		bonus
	}
	/// <summary>
	/// setPunishIcon compares these names with the punish icon object names, so the names and icon
	/// objects must match.
	/// </summary>
	public enum punishingPowers
	{
		none,
		cage,
		wall,
		laser,
		freeze,
		bombs,
		drop
	}
	/// <summary>
	/// EndlessManager's weapon draw returns none when no weapon is available; machineGun is the
	/// type switchToDefaultAmmo sets.
	/// </summary>
	public enum weaponTypes
	{
		machineGun,
		railGun,
		rocketLauncher,
		gatlingGun,
		lightningGun,
		random,
		none,
		bonus
	}
}
