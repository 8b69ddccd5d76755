/*
 * Bouncing state for blob enemies, run by an FSM_StateManager placed under the enemy. Each fixed
 * step it checks for a freeze, moves the enemy along x and y with gravity, and records the frame's
 * displacement as currentVelocity. When the y motion curve completes at the apex, it switches to a
 * falling curve and, for blobs set to shoot at the apex outside stage 1, starts a delayed bullet
 * burst. onActivate picks the jump's speed and height from whether the blob bounced off a platform
 * or was just unfrozen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class State_Blob_isBouncing : FSM_GameState 
{
	[HideInInspector]
	public  FSM_StateManager fsmManager;
	[HideInInspector]
	public  Enemy_BouncingBlob_Base baseScript;
	[HideInInspector]
	public Vector3 posBefore;
	[HideInInspector]
	public Vector3 posAfter;
	[HideInInspector]
	public bool hasShotBullets;
	[HideInInspector]
	public float frozenAtCurrentYSpeed;
	[HideInInspector]
	public AnimationCurve frozenWithGraph;
	[HideInInspector]
	public float frozenAtLerpValue;
	
	#region INIT
	public virtual void Awake()
	{
		// The state object must be a child of the state manager, which must itself be a child of
		// the enemy.
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		baseScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Base>();
	}
	#endregion
	
	#region UPDATE
	public virtual void FixedUpdate()
	{
		posBefore = transform.position;
		setToFreeze();
		// A lerp value of 1 means the rise is finished. A new curve aimed 1200 units below starts
		// the fall.
		if(baseScript.currentLerpValueY >= 1f)
		{
			baseScript.setMotionSpeedGraph(baseScript.transform.position.y - 1200f, baseScript.easeOutGraphY);
			baseScript.moveAlongX();
			baseScript.calcGravity();
			baseScript.moveAlongY();
			if(baseScript.spawnBulletsAtApex && baseScript.currentStage != 1)
			{
				baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isAttacking);
				StartCoroutine(waitBeforeAttack());
				hasShotBullets = true;
			}
		}
		else
		{
			baseScript.moveAlongX();
			baseScript.calcGravity();
			baseScript.moveAlongY();
		}
		posAfter = transform.position;
		baseScript.currentVelocity = posAfter - posBefore;
		if(baseScript.currentBounceIdleSound != null)
		{
			baseScript.currentBounceIdleSound.transform.position = transform.position;
		}
	}

	/// <summary>
	/// After 0.15 s it copies the blob's bullet settings into each spawner and fires them, then
	/// returns to the bounce clip 0.2 s later.
	/// </summary>
	IEnumerator waitBeforeAttack()
	{
		yield return new WaitForSeconds(0.15f);
		if(baseScript.audioAttack != null) SoundManager.Instance.playSoundSFX(baseScript.audioAttack);
		foreach(EnemyBulletSpawner spawnScript in baseScript.allBulletSpawners)
		{
			spawnScript.gameObject.SetActive(true);
			spawnScript.spawnRate = baseScript.bulletsSpawnRate;
			spawnScript.bulletsToSpawn = baseScript.bulletsAmount;
			spawnScript.bulletsSpeed = baseScript.bulletsSpeed;
			spawnScript.bulletsDamage = baseScript.bulletsDamagePower;
			spawnScript.initBulletShoot(false);
		}
		yield return new WaitForSeconds(0.2f);
		baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isBouncingOnFloorCeiling);		
	}

	/// <summary>
	/// Stores speed, curve, lerp value and this state as unFrozenState, so the frozen state can
	/// restore them and return here.
	/// </summary>
	public virtual void setToFreeze()
	{
		if(LevelManager.Instance.freezeIsOn)
		{
			baseScript.hadBeenFrozen = true;
			frozenAtCurrentYSpeed = baseScript.currentYSpeed;
			frozenWithGraph = baseScript.currentYGraph;
			frozenAtLerpValue = baseScript.currentLerpValueY;
			baseScript.unFrozenState = this;
			fsmManager.changeState<State_Blob_isFrozen>();
		}
	}
	#endregion
	
	#region EVENTS
	public override void onActivate()
	{
		//reset bullet spawning
		hasShotBullets = false;
		
		if(!baseScript.hadBeenFrozen)
		{
			// With yHeight 600, a platform bounce rises at half speed toward y + 200, while a
			// normal bounce rises at full speed toward y + 600.
			if(baseScript.isBouncingOffPlatform && !baseScript.gameObject.name.Contains("diagonalChilds"))
			{
				baseScript.currentYSpeed = baseScript.ySpeed/2f;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y + baseScript.yHeight/3f, baseScript.easeInGraphY);
			}
			else
			{
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y + baseScript.yHeight, baseScript.easeInGraphY);
			}
		}
		else
		{
			// After a freeze, only non-fast "diagonalChilds" blobs get the full jump. Others rise
			// at half speed to a quarter height, for example y + 150 when yHeight is 600.
			if(baseScript.gameObject.name.Contains("diagonalChilds") && !baseScript.gameObject.name.Contains("_fast"))
			{
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y + baseScript.yHeight, baseScript.easeInGraphY);
			}
			else
			{
				baseScript.currentYSpeed = baseScript.ySpeed/2f;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y + baseScript.yHeight/4f, baseScript.easeInGraphY);
			}
		}

		baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isBouncingOnFloorCeiling);
		baseScript.animator.PlayFromFrame(0);
		// Cleared so the shortened platform jump applies only to the bounce that set it.
		baseScript.isBouncingOffPlatform = false;
	}

	public override void onDeactivate()
	{
	}
	#endregion
}
