/*
 * Drives Harry's dash. onActivate widens the collider, starts the ghost and smoke effect
 * coroutines and plays the dash animation. Update then moves Harry along a speed curve each frame
 * while draining a meter, and onDeactivate restores the collider and stops every coroutine. Update
 * leaves the dash for the wall state on contact, for the aiming idle state when the meter empties
 * or the dash key is released, and for the running-shot state when fire is pressed while level
 * time remains.
 */
using UnityEngine;
using System.Collections;

public class State_Harry_isDashing : FSM_GameState {

	private FSM_StateManager fsmManager;
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
	private InputManagerANS inputScript;
	private TriggerAmmo triggerScript;
	private float dashStartTime;
	private float dashCurrentTime;
	/// <summary>
	/// Seconds since the dash began, used as the time input to dashSpeedCurve and reset to 0 on
	/// each activate.
	/// </summary>
	private float currentLerpValue;
	private float sourcePosX;
	private float targetPosX;
	/// <summary>
	/// Collider radius saved on activate and restored on deactivate, because the dash forces the
	/// radius to 80.
	/// </summary>
	private float origCollWidth;

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Awake()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
		inputScript = harryCtrlScript.GetComponent<InputManagerANS>();
		triggerScript = harryCtrlScript.transform.GetComponentInChildren<TriggerAmmo>();
	}
	
	void Update ()
	{
		if(SettingsManager.Instance.pauseIsOn == true)
		{
			harryMoveScript.moveDirection = Vector3.zero;
			fsmManager.changeState<State_Harry_isIdle>();
		}

		// *** Hit a Wall? ***
		if(harryMoveScript.isAgainstWallBool == true)
		{
			fsmManager.changeState<State_Harry_isAgainstWall>();
		}
		else
		{
			// *** Create Dash Hit Collider ***
			if(LevelManager.Instance.freezeIsOn == true)
			{
				harryCtrlScript.dashBulletCollObj.SetActive(true);
				// Puts the dash hit collider 32 units ahead in the facing direction, e.g. x = -32
				// when the sprite's x scale is -1.
				harryCtrlScript.dashBulletCollObj.transform.localPosition = new Vector3(harryCtrlScript.currentMainAnimator.Sprite.scale.x * 32, harryCtrlScript.dashBulletCollObj.transform.localPosition.y, harryCtrlScript.dashBulletCollObj.transform.localPosition.z);
			}
			else
			{
				harryCtrlScript.dashBulletCollObj.SetActive(false);
			}

			// Shrinks the meter mask by dashIncreaseValue per second. With a scale of 1 and a
			// value of 2, it empties in 0.5 s, which triggers the cooldown.
			harryCtrlScript.triggerScript.gatlingGunMeterMaskObj.transform.localScale = new Vector3(harryCtrlScript.triggerScript.gatlingGunMeterMaskObj.transform.localScale.x - harryCtrlScript.dashIncreaseValue * Time.deltaTime, harryCtrlScript.triggerScript.gatlingGunMeterMaskObj.transform.localScale.y, harryCtrlScript.triggerScript.gatlingGunMeterMaskObj.transform.localScale.z);

			if(harryCtrlScript.triggerScript.gatlingGunMeterMaskObj.transform.localScale.x <= 0)
			{
				harryCtrlScript.callDashCoolDown();
				callAimAndIdleState();
			}

			this.currentLerpValue += Time.deltaTime;
			// The distance for this frame is speed times the curve value at the elapsed time times
			// frame time, e.g. 1000 × 0.5 × 0.02 = 10 units. Multiplying by the sprite's x scale
			// sends Harry in the facing direction.
			float moveHarryXpos = harryCtrlScript.dashSpeed * harryCtrlScript.dashSpeedCurve.Evaluate(this.currentLerpValue) * Time.deltaTime;
			harryMoveScript.transform.position = new Vector3 (harryMoveScript.transform.position.x + moveHarryXpos * harryCtrlScript.currentMainAnimator.Sprite.scale.x, harryMoveScript.transform.position.y, harryMoveScript.transform.position.z);

			// *** Back to Normal? ***
			if(inputScript.dashKeyIsDown == false)
			{
				callAimAndIdleState();
			}
		
			// *** Shooting? ***
			if(inputScript.fireIsDown == true && UIManager.Instance.levelTimeHasFinished == false)
			{
				callShootState();
			}

			// *** Set spriteDirection ***
			if(harryCtrlScript.getSpriteDirection() <= 0)
			{
				harryCtrlScript.setSpriteDirection(-1);
			} 
			else 
			{
				harryCtrlScript.setSpriteDirection(1);
			}
		}
	}

	/// <summary>
	/// Every 0.03 s, spawns a ghost frame 50 units behind Harry and 10 further in z. It repeats by
	/// restarting itself by name, which lets StopCoroutine with the same name end the chain.
	/// </summary>
	IEnumerator createHarryGhosts()
	{
		Transform dashGhost = PathologicalGames.PoolManager.Pools["effects"].Spawn(harryCtrlScript.harryDashGostFrame, new Vector3(transform.position.x + harryCtrlScript.currentMainAnimator.Sprite.scale.x*-1*50, transform.position.y, transform.position.z+10), Quaternion.identity);

		if(harryCtrlScript.currentMainAnimator.Sprite.scale.x <= 0)
		{
			dashGhost.localScale = new Vector3(-1,1,1);
		}
		else
		{
			dashGhost.localScale = new Vector3(1,1,1);
		}

		yield return new WaitForSeconds(0.03f);
		StartCoroutine("createHarryGhosts");
	}

	/// <summary>
	/// Ends the ghost trail after dashTurnOffGhostingAfter seconds, while the dash itself may
	/// continue.
	/// </summary>
	IEnumerator turnOffHarryGhostsAfter()
	{
		yield return new WaitForSeconds(harryCtrlScript.dashTurnOffGhostingAfter);
		StopCoroutine("createHarryGhosts");
	}

	void callShootState()
	{
		fsmManager.changeState<State_Harry_isShootingAndRunning>();
	}

	void callAimAndIdleState()
	{
		fsmManager.changeState<State_Harry_isIdleWithAim>();
	}

	void callIdleState()
	{
		fsmManager.changeState<State_Harry_isIdle>();
	}

	public override void onActivate()
	{
		harryCtrlScript.triggerScript.gatlingGunElementsObj.SetActive(true);
		harryCtrlScript.triggerScript.gatlingGunMeterFullAnim.Play("GatlingGun_Meter_Full");

		this.origCollWidth = harryCtrlScript.charControl.radius;
		// The radius must be stored before it is overwritten, or onDeactivate would restore 80.
		harryCtrlScript.charControl.radius = 80; 
		this.currentLerpValue = 0;

		SoundManager.Instance.playSoundSFX(harryCtrlScript.audioHarryDashSFX, false, 0, Vector3.zero);

		if(harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun)
		{
			harryCtrlScript.triggerScript.deleteRailGun(); // End & Turn-Off the Rail-Gun if using it.
		}

		StartCoroutine("createHarryGhosts");
		StartCoroutine(turnOffHarryGhostsAfter());

		// Tutorial levels get no dash smoke.
		if(LevelManager.Instance.currentLevelMode != LevelManager.levelModes.tutorialLevel)
		{
			StartCoroutine(createDashEffects(true));
			StartCoroutine(spawnHarryDashSmokeAfter(new Vector3(transform.position.x + harryCtrlScript.currentMainAnimator.Sprite.scale.x * 1 * harryCtrlScript.dashEffectOffset.x, transform.position.y + harryCtrlScript.dashEffectOffset.y, transform.position.z - harryCtrlScript.dashEffectOffset.z)));
		}

		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryMoveScript.currentYSpeed = harryMoveScript.gravity;
		harryCtrlScript.playDash();
		harryCtrlScript.harryIsMoving = true;
		harryCtrlScript.harryIsAnimated = false;
	}

	/// <summary>
	/// Repeats until onDeactivate stops all coroutines. It spawns smoke after 0 s on the first pass
	/// and then every dashEffectRepeatEveryNth seconds.
	/// </summary>
	IEnumerator createDashEffects(bool isFirstTime)
	{
		if(isFirstTime == true)
		{
			yield return new WaitForSeconds(0);
			StartCoroutine(spawnHarryDashSmokeAfter(new Vector3(transform.position.x + harryCtrlScript.currentMainAnimator.Sprite.scale.x * 1 * harryCtrlScript.dashEffectOffset.x, transform.position.y + harryCtrlScript.dashEffectOffset.y, transform.position.z - harryCtrlScript.dashEffectOffset.z)));
		}
		else
		{
			yield return new WaitForSeconds(harryCtrlScript.dashEffectRepeatEveryNth);
			StartCoroutine(spawnHarryDashSmokeAfter(new Vector3(transform.position.x + harryCtrlScript.currentMainAnimator.Sprite.scale.x * 1 * harryCtrlScript.dashEffectOffset.x, transform.position.y + harryCtrlScript.dashEffectOffset.y, transform.position.z - harryCtrlScript.dashEffectOffset.z)));
		}

		StartCoroutine(createDashEffects(false));
	}

	/// <summary>
	/// Waits 0.05 s, then spawns smoke at the position captured when it was scheduled, flipped to
	/// match Harry's current facing.
	/// </summary>
	IEnumerator spawnHarryDashSmokeAfter(Vector3 spawnPos)
	{
		yield return new WaitForSeconds(0.05f);
		Transform dashSmoke = PathologicalGames.PoolManager.Pools["effects"].Spawn(harryCtrlScript.harryDashSmokeEffect, spawnPos, Quaternion.identity);

		if(harryCtrlScript.currentMainAnimator.Sprite.scale.x <= 0)
		{
			dashSmoke.localScale = new Vector3(-1,1,1);
		}
		else
		{
			dashSmoke.localScale = new Vector3(1,1,1);
		}
	}

	public override void onDeactivate()
	{
		harryCtrlScript.charControl.radius = this.origCollWidth;
		harryCtrlScript.dashBulletCollObj.SetActive(false);

		harryCtrlScript.harryIsMoving = false;
		// Ends the self-restarting ghost and smoke loops and any smoke still waiting to spawn.
		StopAllCoroutines();
	}
}
