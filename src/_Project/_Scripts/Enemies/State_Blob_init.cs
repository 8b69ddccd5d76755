using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// First movement state after a spawn, a split or a portal exit, or after coming back from a
/// freeze.
/// </summary>
public class State_Blob_init : FSM_GameState 
{
	[HideInInspector]
	public  Enemy_BouncingBlob_Base baseScript;
	[HideInInspector]
	public  FSM_StateManager fsmManager;
	float currentLerpValue;
	bool isSpawnedFromFloorPortal;
	float multiSplitSpeed = 700f; // speed for lerp on splitted object

	[HideInInspector]
	public float frozenAtCurrentYSpeed;
	[HideInInspector]
	public float frozenAtCurrentGravity;
	[HideInInspector]
	public AnimationCurve frozenWithGraph;
	Vector3 frozenAtPos;
	[HideInInspector]
	public Vector3 posBefore;
	[HideInInspector]
	public Vector3 posAfter;

	[HideInInspector]
	public bool isActivated;
	[HideInInspector]
	public bool hasAppliedGravity;

	#region INIT
	public virtual void Awake()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		baseScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Base>();
	}
	#endregion

	#region UPDATE
	public virtual void FixedUpdate()
	{
		posBefore = transform.position;
		setToFreeze();
		if(baseScript.isAimingForRoofPos && isActivated && baseScript.hasBeenSplitted)
		{
			// Moves at multiSplitSpeed units per second over the source-to-roof distance. Over 700
			// units at 700 per second, t grows by fixedDeltaTime each step and arrives in 1 s.
			// Mathf.Lerp clamps t, so the blob stops at the roof.
			currentLerpValue += (1f/((baseScript.aimRoofPos-baseScript.aimSourcePos).magnitude))*multiSplitSpeed*Time.fixedDeltaTime;
			float newPosX = Mathf.Lerp(baseScript.aimSourcePos.x, baseScript.aimRoofPos.x, currentLerpValue);
			float newPosY = Mathf.Lerp(baseScript.aimSourcePos.y, baseScript.aimRoofPos.y, currentLerpValue);
			baseScript.transform.position = new Vector3(newPosX, newPosY, baseScript.transform.position.z);
		}
		else if(isActivated)
		{
			// A sideways exit gets its falling curve once per activation, guarded by
			// hasAppliedGravity.
			if(!baseScript.isInsidePortal && baseScript.moveDirection.y < 0.01f && Mathf.Abs(baseScript.moveDirection.x) > 0.9f && !hasAppliedGravity) //right or left --> calculate between -1 and 1, that's why it's 0.9f, maybe can be .8f;
			{
				hasAppliedGravity = true;
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y - 1800f, baseScript.easeOutGraphY);
			}

			// After the apex of a floor-portal jump, the curve is set again each step and the blob
			// moves twice per step.
			if(baseScript.currentLerpValueY >= 1f && isSpawnedFromFloorPortal)
			{
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y - 1800f, baseScript.easeOutGraphY);
				baseScript.moveAlongX();
				baseScript.calcGravity();
				baseScript.moveAlongY();
			}
			baseScript.moveAlongX();
			baseScript.calcGravity();
			baseScript.moveAlongY();
		}
		posAfter = transform.position;
		baseScript.currentVelocity = posAfter - posBefore;
	}

	public virtual void setToFreeze()
	{
		// Freezing is skipped inside a portal and starts only once while hadBeenFrozen stays set.
		if(!baseScript.isInsidePortal)
		{
			if(LevelManager.Instance.freezeIsOn && !baseScript.hadBeenFrozen)
			{
				baseScript.hadBeenFrozen = true;
				StartCoroutine(freezeAfter());
			}
		}
	}

	IEnumerator freezeAfter()
	{
		// A random 0–0.35 s delay staggers the freezes. The flag is checked again, so a freeze
		// that ended during the wait is ignored, though hadBeenFrozen stays true.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.35f));
		if(LevelManager.Instance.freezeIsOn)
		{
			frozenAtPos = baseScript.transform.position;
			frozenAtCurrentYSpeed = baseScript.currentYSpeed;
			frozenAtCurrentGravity = baseScript.currentGravity;
			frozenWithGraph = baseScript.currentYGraph;
			baseScript.unFrozenState = this;
			fsmManager.changeState<State_Blob_isFrozen>();
		}
	}
	#endregion

	#region EVENTS
	public override void onActivate()
	{
		currentLerpValue = 0f;
		hasAppliedGravity = false;
		// The three direction tests can overlap. With y below 0.01 and x below -0.81, both the
		// free-fall and the horizontal branch match, and the horizontal one, run last, sets the
		// final speed and curve.
		if(baseScript.isInsidePortal)
		{
			//if small split then free fall --> 0.8f because we have also a little currentYSpeed of 1 --> --> needed freebies have to match! in normal class as well!
			if(baseScript.moveDirection.y < 0.8f && baseScript.moveDirection.x < 0.01f) //free fall --> if spawned from top portal (gravity 0) --> can't use exactly 0f: --> normal will be at -0.5 and 0.5 due to preMoved variable, splitted need to be at -1 and 1 exactly... this is why 0.8f is used
			{
				isSpawnedFromFloorPortal = false;
				baseScript.currentYSpeed = baseScript.ySpeed * baseScript.moveInYMultiplier;
				// The fall target lies 1800 units plus the portal distance below the portal.
				// Portal y 500 and blob y 420 give 80, so the target is -1380.
				float pDist = Mathf.Abs(baseScript.portalTrans.position.y - baseScript.transform.position.y);
				baseScript.setMotionSpeedGraph(baseScript.portalTrans.position.y - (1800f+pDist), baseScript.roofHitGraph);
			}

			if(baseScript.moveDirection.y > 0.9f && baseScript.moveDirection.x < 0.01f) //super high jump --> if spawned from bottom portal
			{
				isSpawnedFromFloorPortal = true;
				if(baseScript.gameObject.name.Contains("Enemy_BouncingBlob_shootRadialOnApex"))
				{
					//special case -> 'cause its really hard to get high from inside a floor portal due to fast TPing
					baseScript.currentYSpeed = baseScript.ySpeed * baseScript.moveInYMultiplier;
				}
				else
				{
					//levels are not in sinc here since they need to aim possibly precisely
					baseScript.currentYSpeed = baseScript.ySpeed * 1.2f;
				}

				// Aims yHeight above the top floor plus half the collider's height.
				baseScript.setMotionSpeedGraph(baseScript.getTopFloorPos() + baseScript.colliderObj.GetComponent<Collider>().bounds.size.y/2f + baseScript.yHeight, baseScript.easeInGraphY);
			}

			if(baseScript.moveDirection.y < 0.01f && Mathf.Abs(baseScript.moveDirection.x) > 0.81f) //horizontal
			{
				//condition exactly NOT >= 1f because the jump gets canceled after -1800f, but jump needs to go reach full height --> will keep going up if no killgraph is applied from a virtual (this object but invisible) position
				isSpawnedFromFloorPortal = false;
				baseScript.currentYSpeed = 0f;
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y - 1800f, baseScript.easeOutGraphY);
			}

			baseScript.xDir = baseScript.moveDirection.x * baseScript.moveInXMultiplier;
		}
		else if(baseScript.hadBeenFrozen)
		{
			//special case -- because its too hard to hit them again in mid-air due to the classic high jump -- why not do a little refresh when its in mid air --> jump directly up again from frozen pos
			if(baseScript.gameObject.name.Contains("Enemy_BouncingBlob_shootBlobsOnApex"))
			{
				baseScript.currentYSpeed = frozenAtCurrentYSpeed*3f;
				baseScript.setMotionSpeedGraph(frozenAtPos.y - 1800f, frozenWithGraph);
				baseScript.xDir = baseScript.moveDirection.x * baseScript.moveInXMultiplier;
			}
		}
		else
		{
			// The sign of the speed only picks the curve; the speed itself is then made positive.
			// ySpeed 1000 with y -0.5 gives -500, so roofHitGraph at speed 500.
			baseScript.currentYSpeed = baseScript.ySpeed * baseScript.moveDirection.y * baseScript.moveInYMultiplier;
			if(baseScript.currentYSpeed < 0f)
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y - 1800f, baseScript.roofHitGraph);
			else
				baseScript.setMotionSpeedGraph(baseScript.transform.position.y - 1800f, baseScript.splitGraph);

			baseScript.currentYSpeed = Mathf.Abs(baseScript.currentYSpeed);

			baseScript.xDir = baseScript.moveDirection.x * baseScript.moveInXMultiplier;
		}
		baseScript.origClipTime = 0f;
		baseScript.animator.UpdateAnimation(0);
		baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isBouncingOnFloorCeiling);
		baseScript.animator.UpdateAnimation(0);
		baseScript.animator.Stop();
		baseScript.animator.PlayFromFrame(0);
		isActivated = true;
	}

	public override void onDeactivate()
	{
		// Stops a pending freezeAfter, so leaving this state during the delay can't switch to
		// frozen afterwards.
		StopAllCoroutines();
	}
	#endregion
}
