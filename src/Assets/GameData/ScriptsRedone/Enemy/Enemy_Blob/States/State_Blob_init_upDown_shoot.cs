/*
 * Moves a bouncing blob each physics step. First it checks for a global freeze, which records the
 * motion values and hands off to the frozen state. Then a split blob that is aiming for the roof
 * is lerped straight from aimSourcePos to aimRoofPos; any other activated blob runs the base
 * script's X move, gravity and Y move. onActivate picks the starting vertical speed and motion
 * curve for a blob in a portal, a blob that was frozen, or the normal case. It then sets
 * isActivated and switches off every bullet spawner below the blob.
 */
using UnityEngine;

public class State_Blob_init_upDown_shoot : FSM_GameState
{
	[HideInInspector]
	public Enemy_BouncingBlob_Base baseScript;
	
	[HideInInspector]
	public FSM_StateManager fsmManager;
	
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
	public bool isActivated; //for blobs that are instantiated from other blobs	
	[HideInInspector]
	public bool hasAppliedGravity;
	
	float currentLerpValue;
	/// <summary>
	/// Travel speed along the aim path. The lerp step divides it by the path length, so the speed
	/// stays the same whatever the distance.
	/// </summary>
	float multiSplitSpeed = 700f; //aiming multiplayer used when a blob has been splitted into multiple smaller blobs
	
	public virtual void Awake()
	{
		// The state object sits under the FSM manager, and the blob's base script is one level
		// higher.
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
		baseScript = this.transform.parent.parent.GetComponent<Enemy_BouncingBlob_Base>();
	}
	
	//called by unity
	public virtual void FixedUpdate ()
	{	
		posBefore = this.transform.position;
		
		setToFreeze();
 
		if(baseScript.isAimingForRoofPos && isActivated && baseScript.hasBeenSplitted)
		{
			// Example: path length 1400, fixedDeltaTime 0.02, step = 1/1400 * 700 * 0.02 = 0.01,
			// so the blob reaches the roof after 100 steps, about 2 s. Lerp clamps t at 1, so past
			// that point the blob stays at aimRoofPos. If source and roof coincide, the step is
			// infinite and the clamp lands straight on the roof.
			currentLerpValue += (1f/( (baseScript.aimRoofPos - baseScript.aimSourcePos).magnitude ) * multiSplitSpeed * Time.fixedDeltaTime);
			float newPosX = Mathf.Lerp(baseScript.aimSourcePos.x, baseScript.aimRoofPos.x, currentLerpValue);
			float newPosY = Mathf.Lerp(baseScript.aimSourcePos.y, baseScript.aimRoofPos.y, currentLerpValue);
			baseScript.transform.position = new Vector3( newPosX, newPosY, baseScript.transform.position.z );	
		}
		else
		if(isActivated)
		{
			// Runs once a blob outside a portal moves mostly sideways (|x| > 0.9, y < 0.01). It
			// resets the Y speed and sets an ease-out curve aimed 1400 below. hasAppliedGravity
			// limits it to a single application.
			if(!baseScript.isInsidePortal &&  baseScript.moveDirection.y < 0.01f && Mathf.Abs(baseScript.moveDirection.x) > 0.9f && !hasAppliedGravity )
			{
				hasAppliedGravity = true;
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph( baseScript.transform.position.y - 1400f, baseScript.easeOutGraphY );
			}
	
			if( baseScript.currentLerpValueY >= 1f)
			{	
				baseScript.currentYSpeed = baseScript.ySpeed;
				baseScript.setMotionSpeedGraph( baseScript.transform.position.y - 1400f, baseScript.easeOutGraphY );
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
		}
		
		posAfter = this.transform.position;
		// Displacement over this one step, not a per-second velocity.
		baseScript.currentVelocity = posAfter - posBefore;	
	}
	
	public virtual void setToFreeze()
	{
	
		// Stores this state as unFrozenState so the frozen state can return here. hadBeenFrozen
		// makes onActivate restore the saved speed and curve.
		if(LevelManager.Instance.freezeIsOn)
		{
		
			baseScript.hadBeenFrozen = true;
			frozenAtCurrentYSpeed = baseScript.currentYSpeed;
			frozenAtCurrentGravity = baseScript.currentGravity;
			frozenWithGraph = baseScript.currentYGraph;	
			frozenAtPos = baseScript.transform.position;
						
			baseScript.unFrozenState = this;
			fsmManager.changeState<State_Blob_isFrozen>();
		}
	}
	
	public override void onActivate()
	{		
		// Restarts the aim lerp so a split blob starts again from aimSourcePos.
		currentLerpValue = 0f;
		if(baseScript.isInsidePortal) //inside portal prepare the portal ROOF HIT graph
		{
			// The three portal checks are not exclusive. For moveDirection (-1, 0), both this one
			// and the sideways one below match, and the later zero speed and ease-out curve are
			// what remain.
			if(baseScript.moveDirection.y < 0.8f &&  baseScript.moveDirection.x < 0.01f )
			{
				baseScript.currentYSpeed = baseScript.ySpeed * baseScript.moveInYMultiplier;
				float portalHeight = Mathf.Abs( (baseScript.portalTrans.position.y  - baseScript.transform.position.y)) ;
				// The target lies 1800 below the portal plus the blob's distance from the portal.
				baseScript.setMotionSpeedGraph( baseScript.portalTrans.position.y - (1800f + portalHeight), baseScript.roofHitGraph );
			}
			
			if(baseScript.moveDirection.y > 0.9f &&  baseScript.moveDirection.x < 0.01f )
			{
				baseScript.currentYSpeed = baseScript.ySpeed * 1.2f;
				// The target is the top floor plus half the collider height plus yHeight.
				baseScript.setMotionSpeedGraph( baseScript.getTopFloorPos()  + baseScript.colliderObj.GetComponent<Collider>().bounds.size.y/2 + baseScript.yHeight, baseScript.easeInGraphY);
			}
			
			if( baseScript.moveDirection.y < 0.01f &&  Mathf.Abs(baseScript.moveDirection.x) > 0.81f )
			{
				baseScript.currentYSpeed = 0.0f;
				baseScript.setMotionSpeedGraph( baseScript.transform.position.y - 1800f, baseScript.easeOutGraphY );	
			}
			
			baseScript.xDir = baseScript.moveDirection.x * baseScript.moveInXMultiplier;
		}
		else
		if(baseScript.hadBeenFrozen)
		{
			baseScript.currentYSpeed = frozenAtCurrentYSpeed;
			// Resumes with the speed and curve saved at freeze time, aiming 1800 below the frozen
			// position. hadBeenFrozen is not cleared here.
			baseScript.setMotionSpeedGraph( frozenAtPos.y - 1800f, frozenWithGraph);
			baseScript.xDir = baseScript.moveDirection.x * baseScript.moveInXMultiplier;
		}
		else
		{
			// The sign of the Y direction picks the curve, and then only the magnitude is kept.
			// Example: ySpeed 10, direction y -0.5, multiplier 2 gives -10, so roofHitGraph is
			// used and the speed becomes 10.
			baseScript.currentYSpeed = baseScript.ySpeed * baseScript.moveDirection.y * baseScript.moveInYMultiplier;
			
			if(baseScript.currentYSpeed < 0f)
			{
				baseScript.setMotionSpeedGraph( baseScript.transform.position.y - 1800f, baseScript.roofHitGraph );
			}	
			else
			{
				baseScript.setMotionSpeedGraph( baseScript.transform.position.y - 1800f, baseScript.splitGraph);
			}
				
			baseScript.currentYSpeed = Mathf.Abs( baseScript.currentYSpeed );
			
			baseScript.xDir = baseScript.moveDirection.x * baseScript.moveInXMultiplier;
		}
		SpriteHelper.playClip(baseScript.animator, "BouncingBlob_Stage4_Idle");
		isActivated = true;
	
	
		// Passing true includes inactive children, so every spawner is found and switched off and
		// this state never shoots.
		baseScript.blobSpawnerScripts = baseScript.gameObject.GetComponentsInChildren<EnemyBulletSpawner>(true);
		for(int i = 0; i < baseScript.blobSpawnerScripts.Length; i++)
		{
			baseScript.blobSpawnerScripts[i].gameObject.SetActive(false);
		}
	}

	public override void onDeactivate()
	{
		
	}
}
