/*
 * Bounce state that launches the blob upward on activation. Once curve progress passes 0.52, it
 * starts an attack: the attack animation plays and, 0.175 s later, every bullet spawner is
 * configured and fired, at most once per bounce. Each physics step checks for a freeze, moves the
 * blob, restarts an ease-out curve 1200 below when the curve completes, records velocity and moves
 * the idle sound. A freeze saves speed, curve and progress, stops coroutines and hands off to the
 * frozen state; activation after a freeze keeps the current motion values.
 */
using System.Collections;
using UnityEngine;

public class State_Blob_isBouncing_upDown_shoot : FSM_GameState
{
	
	[HideInInspector]
	public FSM_StateManager fsmManager;
	
	[HideInInspector]
	public Enemy_BouncingBlob_Base baseScript;
	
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
	
	float origStartTime;
	
	public virtual void Awake()
	{
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
		baseScript = this.transform.parent.parent.GetComponent<Enemy_BouncingBlob_Base>();
	}
	
	//called by unity
	public virtual void FixedUpdate ()
	{	
		posBefore = this.transform.position;

		setToFreeze();
		
		// hasShotBullets is set at once, so only one attack coroutine starts per bounce even
		// though this check runs every step.
		if( baseScript.currentLerpValueY >= 0.52f && baseScript.spawnBulletsAtApex && !hasShotBullets)
		{
			StartCoroutine(startAttack());
			hasShotBullets = true;
		}
			
		if( baseScript.currentLerpValueY >= 1f)
		{	
			baseScript.setMotionSpeedGraph( baseScript.transform.position.y - 1200f, baseScript.easeOutGraphY );
			baseScript.moveAlongX();
			baseScript.calcGravity();
			baseScript.moveAlongY();
		}
		else
		{
			baseScript.moveAlongX();
			baseScript.calcGravity();
			baseScript.moveAlongY();
		}
		
		posAfter = this.transform.position;
		baseScript.currentVelocity = posAfter - posBefore;

		if(baseScript.currentBounceIdleSound != null)
			baseScript.currentBounceIdleSound.transform.position = this.transform.position;
	}
	
	IEnumerator startAttack()
	{
		baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isAttacking);

		baseScript.animator.AnimationEventTriggered = callIdleAnim;
		// WaitForSeconds uses scaled time, so the spawners fire after the attack animation has had
		// 0.175 game seconds to play.
		yield return new WaitForSeconds(0.175f); 
	
		foreach(EnemyBulletSpawner spawnScript in baseScript.allBulletSpawners)
		{
	        spawnScript.gameObject.SetActive(true);
			spawnScript.spawnRate = baseScript.bulletsSpawnRate;
			spawnScript.bulletsToSpawn = baseScript.bulletsAmount;
			spawnScript.bulletsSpeed = baseScript.bulletsSpeed;
			spawnScript.bulletsDamage = baseScript.bulletsDamagePower;	
			spawnScript.initBulletShoot(false);
		}
	}
	
	public virtual void setToFreeze()
	{
		if(LevelManager.Instance.freezeIsOn)
		{
			baseScript.hadBeenFrozen = true;
			frozenAtCurrentYSpeed = baseScript.currentYSpeed;
			frozenWithGraph = baseScript.currentYGraph;
			frozenAtLerpValue = baseScript.currentLerpValueY;
			// Cancels a pending startAttack. hasShotBullets stays true and a resumed activation
			// does not reset it, so a shot cut off here is not retried in this bounce.
			StopAllCoroutines();
			
			baseScript.unFrozenState = this;
			fsmManager.changeState<State_Blob_isFrozen>();
		}
	}
	
	public override void onActivate()
	{
		if(!baseScript.hadBeenFrozen)
		{	
			hasShotBullets = false;

			// A bounce off a platform uses half the speed and a third of the height (yHeight 600
			// gives 200), except for objects whose name contains "diagonalChilds".
			if(baseScript.isBouncingOffPlatform && !baseScript.gameObject.name.Contains("diagonalChilds"))
			{
				baseScript.currentYSpeed = baseScript.ySpeed / 2f;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y + baseScript.yHeight / 3f, baseScript.easeInGraphY );
			}
			else
			{
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y + baseScript.yHeight, baseScript.easeInGraphY );
			}
		}
		else
		{
			// The frozen path leaves speed, curve and progress as they were; hadBeenFrozen is not
			// cleared here.
			print("hadbeenFrozen");
		}
		baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isBouncingOnFloorCeiling);	
		baseScript.animator.PlayFromFrame(0);
		
		baseScript.animator.AnimationEventTriggered = callIdleAnim;
		
		// Cleared so the next activation does a full bounce unless a platform sets it again.
		baseScript.isBouncingOffPlatform = false;
	}
	//called at point where blob sits on ground
	public void callIdleAnim(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{	
		SpriteHelper.playClip(baseScript.animator, "BouncingBlob_Stage4_Idle");
	}
	
	public override void onDeactivate()
	{
		
	}
}
