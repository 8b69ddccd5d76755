/*
 * Drives the first boss, a bouncing blob, by mapping its animation states to sprite clips and
 * choosing an attack on each ground bounce. On a ground hit that is not a platform, it either
 * fires the blob spawners at once, when spawnBlobsOnGround is set, or counts the bounce and
 * switches the state manager into the beam, bullet or blob attack state. It then snaps to the
 * ground, spawns a contact effect and shakes the camera. origClipTime is saved when attack and hit
 * clips start, so the bounce animation can resume where it left off. Death raises the static
 * bossKilled event.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Enemy_BouncingBlob_Boss_01 : Enemy_BouncingBlob_Base
{
	// MAIN SPECIFICS
	public FSM_StateManager fsmManager;	
	/// <summary>
	/// Spawned from the "effects" pool at the floor point under the boss on each ground bounce.
	/// </summary>
	public Transform groundContactPrefab;
	public tk2dSpriteAnimator vomitBeam;
	public tk2dSpriteAnimator vomitContact;
	public EnemyBulletSpawner[] allBossBulletSpawners = null;
	public EnemyBulletSpawner[] allBlobSpawners = null;

	// SFX
	public AudioSource[] bossFireSFX;
	public AudioSource[] bossFireBlobSFX;
	public AudioSource bossVomitSFX;
	public AudioSource bossVomitAnticipationSFX;
	public Transform vomitContactFirePrefab;
	
	// EDITOR
	public string BOSSSETTINGS = "XXXXXXXXXXXXXXXXXXXXXX";
	/// <summary>
	/// Bounds in seconds for the random wait in turnOnExhaustedAfter.
	/// </summary>
	public float getsExhaustedAfterMin = 10f;
	public float getsExhaustedAfterMax = 20f;
	public float releaseFromWallAfterMin = 3f;
	public float releaseFromWallAfterMax = 6f;
	public int attackAfterNBouncesMin = 5;
	public int attackAfterNBouncesMax = 10;
	public string BULLETSSETTINGS = "XXXXXXXXXXXXXXX";
	public float bossBulletAnticipateFor = 1f;
	public float bossBulletAttackLastsFor = 2f;
	public float bossBulletsSpawnRate = 0.02f;
	public int bossBulletsAmount = 200;
	public Vector3 bossBulletsSpawnerRotSpeed = new Vector3(200f, 0, 0);
	public float bossBulletsSpeed = 1200f;
	public string BLOBSETTINGS = "XXXXXXXXXXXXXXX";
	public int blobAttackAfterNBouncesMin = 5;
	public int blobAttackAfterNBouncesMax = 10;
	public float blobAnticipateFor = 0.5f;
	public float blobAttackLastsFor = 1f;
	public int blobsToSpawn = 1;
	public float blobsSpawnRate = 0.04f;
	public bool spawnBlobsOnGround = false;
	public string VOMITSETTINGS = "XXXXXXXXXXXXXXX";
	public float vomitAnticipateFor = 2f;
	public float vomitAttackLastsFor = 3f;

	// VARIOUS AIDS
	[HideInInspector]
	public bool
		isBouncing;
	[HideInInspector]
	public bool
		isExhausted;
	[HideInInspector]
	public int
		bounceCounter;
	[HideInInspector]
	public  int 
		bounceForBlobsCounter;
	[HideInInspector]
	public  int
		attackAfterNBounces;
	[HideInInspector]
	public  int
		blobAttackAfterNBounces;
	/// <summary>
	/// Position in the beam-then-bullets rotation used by callAttackState: 0 selects beaming and 1
	/// selects bullets.
	/// </summary>
	int
		currentAttackIndex;
	
	#region INIT
	/// <summary>
	/// Resets the rotation so every reuse of a pooled boss starts with the beam attack.
	/// </summary>
	public override void OnSpawned ()
	{
		base.OnSpawned ();
		currentAttackIndex = 0;
	}
	#endregion

	#region METHODS
	public void setAnimState(animStates inputAnimState)
	{
		switch(inputAnimState)
		{
		case animStates.isOnWall:
			SpriteHelper.playClip(animator,"OnWall");
			break;
		
		case animStates.isBouncing:
			// Resumes the Bounce clip at the time stored when the last attack or hit clip began.
			animator.PlayFrom("Bounce", origClipTime);
			SpriteHelper.playClip(animator,"Bounce");
			break;

		case animStates.isHit:
			// Hit flashes are skipped during the beam and spawning states, so a hit does not
			// interrupt their attack clips.
			if(fsmManager.currentState.GetType() != typeof(State_Boss01_isBeaming)
				&& fsmManager.currentState.GetType() != typeof(State_Boss01_isSpawningBlobs)
			   && fsmManager.currentState.GetType() != typeof(State_Boss01_isSpawningBullets))
			{
				// When Hit is already playing, it is only restarted, so origClipTime keeps the
				// saved bounce time instead of capturing a time from inside the Hit clip.
				if(animator.CurrentClip.name == "Hit")
				{
					animator.Stop();
					animator.PlayFrom(0f);
				}
				else
				{
					origClipTime = animator.ClipTimeSeconds;
					SpriteHelper.playClip(animator,"Hit");
					// When the clip completes, the handler resumes the bounce and then removes
					// itself, so it fires once.
					animator.AnimationCompleted = delegate {
						animator.Stop();
						animator.PlayFrom("Bounce", origClipTime);
						setAnimState(animStates.isBouncing);
						animator.AnimationCompleted = null;
					};
				}
			}
			break;

		case animStates.isAttacking1:
			origClipTime = animator.ClipTimeSeconds;
			SpriteHelper.playClip(animator, "Vomit");
			break;

		case animStates.isAttacking2:
			origClipTime = animator.ClipTimeSeconds;
			SpriteHelper.playClip(animator, "Fire_Projectiles");
			break;

		case animStates.isAttacking3:
			origClipTime = animator.ClipTimeSeconds;
			SpriteHelper.playClip(animator, "Fire_OrangeBlobs");
			break;

		case animStates.isAnticipating1:
			SpriteHelper.playClip(animator, "Vomit_Anticipation");
			break;

		case animStates.isAnticipating2:
			SpriteHelper.playClip(animator, "Fire_Projectile_Anticipation");
			break;

		case animStates.isAnticipating3:
			SpriteHelper.playClip(animator, "Fire_OrangeBlobs_Anticipation");
			break;
		}
	}

	/// <summary>
	/// Cases 0 and 1 alternate between beaming and bullets by moving currentAttackIndex 0→1→0. Any
	/// other value goes to blob spawning and leaves the index unchanged.
	/// </summary>
	void callAttackState(int inputAttackState)
	{
		switch(inputAttackState)
		{
		case 0:
			fsmManager.changeState<State_Boss01_isBeaming>();
			currentAttackIndex++;
			break;
		case 1:
			fsmManager.changeState<State_Boss01_isSpawningBullets>();
			currentAttackIndex = 0;
			break;
		default:
			fsmManager.changeState<State_Boss01_isSpawningBlobs>();
			break;
		}
	}

	public override void bounceOffGround(Collider coll)
	{
		base.bounceOffGround(coll);
		// Platform contacts skip the bounce logic and can only smash the platform, below.
		if(coll.tag != "platform") //don't bounce when colliding with a platform
		{			
			if(spawnBlobsOnGround)
			{
				SoundManager.Instance.playSoundSFX(bossFireBlobSFX[UnityEngine.Random.Range(0, bossFireBlobSFX.Length)], false, 0.1f, transform.position);
				origClipTime = 0f;
				setAnimState(animStates.isBouncing);
				// Each blob spawner is enabled and configured with the blob count and rate before
				// it is fired.
				foreach(EnemyBulletSpawner spawnScript in allBlobSpawners)
				{
					spawnScript.enabled=true;
					spawnScript.bulletsToSpawn = blobsToSpawn;
					spawnScript.spawnRate = blobsSpawnRate;
					spawnScript.initBulletShoot(false);
				}
			}
			else
			{
				bounceCounter++;
				bounceForBlobsCounter++;
				// Only the bounce that reaches attackAfterNBounces triggers the rotating attack
				// and resets the count. Every other counted bounce calls callAttackState(2), which
				// goes to blob spawning.
				if(bounceCounter == attackAfterNBounces)
				{
					callAttackState(currentAttackIndex);
					bounceCounter = 0;
				}
				else
				{
					callAttackState(2);
				}
			}

			// The ray starts 250 units above the animator so that it still finds the floor when
			// the boss has sunk into it.
			Vector3 contactGroundPos = RayHelper.getRayHitPos(new Vector3(animator.transform.position.x, animator.transform.position.y + 250f,animator.transform.position.z), Vector3.down, "floor");
		
			// snap to closest 
			moveToCollider(Vector3.down, collTagsForTop, colliderObj.GetComponent<Collider>().bounds.extents.y, coll);
			if(coll.tag != "platform")
				PoolManager.Pools["effects"].Spawn(groundContactPrefab, contactGroundPos, Quaternion.identity);
		
			CameraShake.Instance.startShake(new Vector3(20f, 20f, 0f), 0.15f);	
		}
		else
		{
			if(canSmashThroughPlatform)
			{
				FloatingPlatformBehaviour platformScript = coll.gameObject.GetComponent<FloatingPlatformBehaviour>();
				platformScript.destroyPlatform();
			}
		}
	}

	public override void bounceOffRoof(Collider coll)
	{
		base.bounceOffRoof(coll);
	}
	
	//coming from hook override
	public override void switchToBounceState()
	{
		setAnimState(animStates.isBouncing);
		fsmManager.changeState<State_Boss01_isBouncing>();
	}

	public override void playHitAnim()
	{
		setAnimState(animStates.isHit);
	}

	public static event Action bossKilled;

	/// <summary>
	/// Unsubscribes from the level timeout before raising bossKilled, so a time-up callback cannot
	/// destroy the boss a second time.
	/// </summary>
	public override void callDeathState()
	{
		UIManager.levelTimeIsUp -= callOutOfTimeDestruction; // killed once only
		if(bossKilled != null) bossKilled();
	}

	/// <summary>
	/// Must be started as a coroutine. It waits a random time between the two exhaustion bounds,
	/// then sets isExhausted.
	/// </summary>
	public IEnumerator turnOnExhaustedAfter()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(getsExhaustedAfterMin, getsExhaustedAfterMax));
		isExhausted = true;
	}
	#endregion

	/// <summary>
	/// Hides the base enum, so this class's setAnimState takes these values. isIdle and
	/// isAttacking4 have no case there and leave the clip unchanged.
	/// </summary>
	public new enum animStates
	{
		isBouncing = 1,
		isIdle = 2,
		isOnWall = 3,
		isAttacking1 = 4,
		isAttacking2 = 5,
		isAttacking3 = 6,
		isAttacking4 = 7,
		isHit = 8,
		isAnticipating1 = 9,
		isAnticipating2 = 10,
		isAnticipating3 = 11
	}
}
