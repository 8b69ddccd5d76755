/*
 * Flying-blob bounce built on State_Blob_isBouncing. Each physics step checks for a freeze, moves
 * in X, applies gravity and moves in Y, restarts an ease-out curve 1200 below once the curve
 * completes, and keeps the bounce idle sound on the blob. onActivate launches the blob upward with
 * dust and camera shake and chains animation callbacks: fly-up ends, then the attack plays
 * (shooting at the apex unless stage 1), then fly-down. A freeze saves curve progress and speed,
 * and a resumed activation restores them and skips the launch.
 */
using UnityEngine;
using PathologicalGames;

public class State_Blob_isBouncing_FlyAttack : State_Blob_isBouncing
{

	public AudioSource wingFlapSFX;

	private float frozenLerpValue;
	
	private float frozenYSpeed;

	private AnimationCurve frozenCurve;

	//called by unity
	public override void FixedUpdate ()
	{	
		posBefore = this.transform.position;
		setToFreeze();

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
	
	public override void setToFreeze()
	{
		if(LevelManager.Instance.freezeIsOn)
		{
			baseScript.hadBeenFrozen = true;
			// Unlike the base state, this also saves currentLerpValueY so the bounce can resume
			// mid-curve.
			frozenLerpValue = baseScript.currentLerpValueY;
			frozenYSpeed = baseScript.currentYSpeed;
			frozenCurve = baseScript.currentYGraph;
						
			baseScript.unFrozenState = this;
			fsmManager.changeState<State_Blob_isFrozen>();
		}
	}
	
	void doAttack()
	{
		// Each spawner is enabled and given the blob's rate, count, speed and damage before
		// initBulletShoot starts it.
		foreach(EnemyBulletSpawner spawner in baseScript.allBulletSpawners)
		{
	        spawner.gameObject.SetActive(true);
			spawner.spawnRate = baseScript.bulletsSpawnRate;
			spawner.bulletsToSpawn = baseScript.bulletsAmount;
			spawner.bulletsSpeed = baseScript.bulletsSpeed;
			spawner.bulletsDamage = baseScript.bulletsDamagePower;	
			spawner.initBulletShoot(false);
		}
	}
	
	public override void onActivate()
	{
		if(baseScript.hadBeenFrozen)
		{
			baseScript.hadBeenFrozen = false;
			// After a freeze, only speed and curve progress are restored and the method returns,
			// so no dust, shake, new curve or callbacks are set up again.
			baseScript.currentYSpeed = frozenYSpeed;
			baseScript.currentLerpValueY = frozenLerpValue;
			return;
		}	
		
		Transform jumpSmokeTrans = PoolManager.Pools["effects"].prefabs["Enemy_BouncingBlob_shotBlobsOnApex_landDust02"];
		PoolManager.Pools["effects"].Spawn( jumpSmokeTrans, new Vector3(baseScript.transform.position.x, baseScript.getTopFloorPos(), baseScript.transform.position.z), Quaternion.identity);
		
		CameraShake.Instance.startShake(new Vector3(30f, 30f, 0f), 0.3f);
		
		hasShotBullets = false;
		baseScript.currentYSpeed = baseScript.ySpeed;
		// The launch target is the current height plus yHeight.
		baseScript.setMotionSpeedGraph( baseScript.transform.position.y + baseScript.yHeight, baseScript.easeInGraphY);
		
		baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isFlyingUp);
		baseScript.animator.PlayFromFrame(0);
		baseScript.animator.AnimationEventTriggered = callWingFlapSound;
		// Each completion handler replaces itself: fly-up done sets the attack anim, attack done
		// sets fly-down, and then the handler is cleared.
		baseScript.animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) 
		{
			baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isAttacking);
			
		    // Stage 1 blobs never shoot here.
		    if(baseScript.spawnBulletsAtApex && baseScript.currentStage != 1)
		   	{
		   		doAttack();
		   		hasShotBullets = true;
		   	}
		   
			baseScript.animator.AnimationCompleted = delegate
			{
			    baseScript.setAnimState(Enemy_BouncingBlob_Base.animStates.isFlyingDown);
				baseScript.animator.AnimationCompleted = null;
			};
		};
	}
	
	/// <summary>
	/// Matches the tk2d animation-event signature, so the flap sound plays on every event frame of
	/// the current clip.
	/// </summary>
	void callWingFlapSound(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		SoundManager.Instance.playSoundSFX(wingFlapSFX, false, 0f, Vector3.zero);
	}
	
	public override void onDeactivate()
	{
		base.onDeactivate();
	}

}
