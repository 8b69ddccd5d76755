/*
 * Drives a bouncing boss enemy. While isBouncing is set, FixedUpdate moves it sideways at a speed
 * raised by angryModeMultiplier and vertically under a gravity that grows by a factor every
 * physics step, and LateUpdate stores the displacement since that step in currentVelocity. The
 * collision overrides run the fight: each ground bounce restarts the arc, counts toward the next
 * attack and switches the FSM into a beam, bullet or blob attack state, and wall hits turn it
 * around or, once exhausted and high up, park it on the wall. Bullet hits lower currentEnergyLevel
 * and raise the anger level, and at zero or below the boss spawns coins and effects and is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Enemy_Boss_01 : EnemyMain_Settings_Base {

	public string BOSSSETTINGS;
 	public FSM_StateManager fsmManager;
	public GameObject mainOffsetMover;
	public Transform deathPopPrefab;
	public Transform meatChunksPrefab;
	public tk2dSpriteAnimator vomitBeam;
	public tk2dSpriteAnimator vomitContact;
	public Transform vomitContactFirePrefab;
	public BossBulletSpawner[] allBulletSpawners;
	public BossBulletSpawner[] allBlobSpawners;
	public AudioSource elevatorStartSFX;
	public AudioSource elevatorLoopSFX;
	public AudioSource bossHitSFX;
	public AudioSource bossVomitSFX;
	public AudioSource bossVomitAnticipationSFX;
	public AudioSource bossFireSFX;
	public AudioSource bossBounceSFX;
	public AudioSource bossDieSFX;
	public Vector3 shakePower;
	public float shakeTime = 0.5f;
  	public float xSpeed = 200f;
  	public float gravity = -1200f;
  	/// <summary>
  	/// Multiplied into currentGravity every physics step while bouncing, plus 0.005 per anger
  	/// level, so each fall speeds up over the arc; the defaults at anger 1 give a factor of 1.025
  	/// per step.
  	/// </summary>
  	public float gravityMultiplier = 1.02f;
  	/// <summary>
  	/// Bounds in seconds for the random wait in turnOnExhaustedAfter before isExhausted is set.
  	/// </summary>
  	public float getsExhaustedAfterMin = 10f,
        		 getsExhaustedAfterMax = 20f;
  	public float releaseFromWallAfterMin = 3f,
        		 releaseFromWallAfterMax = 6f;
  	/// <summary>
  	/// Gates the movement in FixedUpdate and the hit clip in playHitAnim.
  	/// </summary>
  	[HideInInspector] public bool isBouncing = false;
  	/// <summary>
  	/// While true, a wall hit above y 300 in the bouncing state sends the FSM to the on-wall state.
  	/// </summary>
  	[HideInInspector] public bool isExhausted = false;
  	[HideInInspector] public float currentYSpeed;
  	[HideInInspector] public float currentGravity;
  	/// <summary>
  	/// Counts ground bounces since the last attack and is compared for exact equality with
  	/// attackAfterNBounces, so it starts at 1 and a target of zero or below is never reached.
  	/// </summary>
  	[HideInInspector] public int bounceCounter;
  	/// <summary>
  	/// Separate count toward the blob attack; when it hits its target both counters reset, so the
  	/// blob attack wins on that bounce.
  	/// </summary>
  	[HideInInspector] public int bounceForBlobsCounter = 0;
  	public int attackAfterNBouncesMin = 5,
				 attackAfterNBouncesMax = 10;
  	[HideInInspector] public int attackAfterNBounces;

	public string BULLETSSETTINGS = "XXXXXXXXXXXXXXX";
	public float bulletAnticipateFor = 1f,
				bulletAttackLastsFor = 2f;
	public Vector3 bulletsSpawnerRotSpeed = new Vector3(200f, 0f, 0f);

	public string BLOBSETTINGS = "XXXXXXXXXXXXXXX";
	public int blobAttackAfterNBouncesMin = 5,
				blobAttackAfterNBouncesMax = 10;
	public float blobAnticipateFor = 0.5f,
				 blobAttackLastsFor = 1f;
	public int blobsToSpawn = 1;
    public float blobsSpawnRate = 0.04f;

	public string VOMITSETTINGS = "XXXXXXXXXXXXXXX";
	public float vomitAnticipateFor = 2f,
				 vomitAttackLastsFor = 3f;

	public string ANGRYSETTINGS = "XXXXXXXXXXXXXXX";
	/// <summary>
	/// Checked in order in bounceOffBullet, each lower threshold overriding the one before. Energy
	/// 120 is below 300 and 200 but not 50, so the multiplier ends at 3; energy of exactly 300
	/// matches neither of the first two tests and keeps the previous multiplier.
	/// </summary>
	public int madIfBelow = 300,
			   angryIfBelow = 200,
			   crazyIfBelow = 50;
	[HideInInspector] public int blobAttackAfterNBounces;
	[HideInInspector] public Vector3 currentVelocity;
	/// <summary>
	/// +1 moves right and -1 left; the sign also picks the sprite flip in setSpriteDir.
	/// </summary>
	[HideInInspector] public float xDir = 1f;
	/// <summary>
	/// Alternates 0 and 1 in callAttackState to rotate between the beam and the bullet attack.
	/// </summary>
	private int currentAttackIndex = 0;
	/// <summary>
	/// Zero after initialize and set to xSpeed on each ground bounce, so until the first bounce the
	/// boss drifts at only angryModeMultiplier * 50 units per second.
	/// </summary>
	private float currentXSpeed;
	/// <summary>
	/// Sampled in FixedUpdate and LateUpdate; their difference is a displacement, not a per-second
	/// rate.
	/// </summary>
	private Vector3 oldPos,
					newPos;
	/// <summary>
	/// Anger level from 1 to 4. Each level adds 50 units per second to sideways speed and 0.005 to
	/// the gravity growth factor.
	/// </summary>
	[HideInInspector] public int angryModeMultiplier = 1;

	/// <summary>
	/// isIdle and isAttacking4 have no case in setAnimState, so passing them plays no clip.
	/// </summary>
	public enum animStates { 	isBouncing = 1,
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
							} ;

	public delegate void BossEvent();			
	public static event BossEvent bossKilled;

	/// <summary>
	/// Sets the facing and zeroes the base sideways speed, so the boss only drifts until its first
	/// ground bounce.
	/// </summary>
	public void initialize(float inputXDir) {
		xDir = inputXDir;
		currentXSpeed = 0f;
		setSpriteDir();
	}

	/// <summary>
	/// Order matters: X moves first, then gravity updates the vertical speed, and Y moves with the
	/// updated speed.
	/// </summary>
	void FixedUpdate() {
		oldPos = transform.position;

		if(isBouncing) {
			moveAlongX();
			calcGravity();
			moveAlongY();
		}
	}

	/// <summary>
	/// Runs after the physics steps of the frame, so currentVelocity covers the movement from the
	/// last step.
	/// </summary>
	void LateUpdate() {
		newPos = transform.position;
		currentVelocity = newPos - oldPos;
	}

	/// <summary>
	/// Maps each state to a tk2d clip name.
	/// </summary>
	public void setAnimState(animStates inputAnimState) {
		switch(inputAnimState) {
			case (animStates.isOnWall) :
				SpriteHelper.playClip(animator, "OnWall");
				break;
			case (animStates.isBouncing) :
				SpriteHelper.playClip(animator, "Bounce");
				break;
			case (animStates.isHit) :
        		SpriteHelper.playClip(animator, "Hit");
				break;
			case (animStates.isAttacking1) :
        		SpriteHelper.playClip(animator, "Vomit");
				break;
			case (animStates.isAttacking2) :
				SpriteHelper.playClip(animator, "Fire_Projectiles");
				break;
			case (animStates.isAttacking3) :
				SpriteHelper.playClip(animator, "Fire_OrangeBlobs");
				break;
			case (animStates.isAnticipating1) :
				SpriteHelper.playClip(animator, "Vomit_Anticipation");
				break;
			case (animStates.isAnticipating2) :
				SpriteHelper.playClip(animator, "Fire_Projectile_Anticipation");
				break;
			case (animStates.isAnticipating3) :
				SpriteHelper.playClip(animator, "Fire_OrangeBlobs_Anticipation");
				break;
		}
	}

	/// <summary>
	/// A negative X scale mirrors the sprite, and the offset mover shifts 25 units to keep the art
	/// aligned; an xDir of exactly 0 changes neither.
	/// </summary>
	public void setSpriteDir() {
		if(xDir < 0) {
			animator.Sprite.scale = new Vector3(-1, 1, 1);
			mainOffsetMover.transform.localPosition = new Vector3(25f, 0, 0);
		}
		if(xDir > 0) {
			animator.Sprite.scale = new Vector3(1, 1, 1);
			mainOffsetMover.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	void moveAlongX() {
        // Speed is currentXSpeed plus 50 per anger level. With xSpeed 200 at anger 3 that is 350
        // units per second, or 7 units per step with a 0.02 s fixed step.
        transform.position = new Vector3(transform.position.x + xDir * (currentXSpeed + angryModeMultiplier * 50) * Time.fixedDeltaTime,
        								transform.position.y,
        							    transform.position.z);
	}

	void moveAlongY() {
        transform.position = new Vector3(transform.position.x,
        								transform.position.y + currentYSpeed * Time.fixedDeltaTime,
        								transform.position.z);
	}

    void calcGravity() {
        // Gravity compounds. From -1200 with a factor of 1.025, it reaches about -1536 after 10
        // steps, and that value is added to the vertical speed scaled by the step time.
        currentGravity *= gravityMultiplier + angryModeMultiplier * 0.005f;
        currentYSpeed += currentGravity * Time.fixedDeltaTime;
    }

    /// <summary>
    /// Float Random.Range includes both ends of the range.
    /// </summary>
    public IEnumerator turnOnExhaustedAfter() {
        yield return new WaitForSeconds(Random.Range(getsExhaustedAfterMin, getsExhaustedAfterMax));
    	isExhausted = true;
    }

    public override void bounceOffBullet(Collider coll) {
    	BulletBehaviour bultScript = coll.GetComponent<BulletBehaviour>();
    	// Falls back to the parent's BulletBehaviour when the hit collider has none.
    	if(bultScript == null) {bultScript = coll.transform.parent.GetComponent<BulletBehaviour>();};
        currentEnergyLevel -= bultScript.damagePower;
        if(currentEnergyLevel > madIfBelow) {
        	angryModeMultiplier = 1;
        }
        if(currentEnergyLevel < madIfBelow) {
        	angryModeMultiplier = 2;
        }
        if(currentEnergyLevel < angryIfBelow) {
        	angryModeMultiplier = 3;
        }
        if(currentEnergyLevel < crazyIfBelow) {
        	angryModeMultiplier = 4;
        }
        // At zero or below the boss dies instead of flashing, and the coins spawn first while the
        // animator position is still valid.
        if(currentEnergyLevel <= 0) {
            spawnCoins();
            callBossDestruction();
        } else {
			SoundManager.Instance.playSoundSFX(bossHitSFX, false, 0, Vector3.zero);
	        StartCoroutine(flashEnemy(animator));
	        playHitAnim();
        }
    }

    void spawnCoins() {
        // Spawns two coins. For i = 0 the offset range is (0, 0), so the first coin lands on the
        // animator; for i = 1 the integer Random.Range gives offsets from -3 to 2 on X and Y.
        for(int i = 0; i <= 1; i++) {
            Transform coinToSpawn = PoolManager.Pools["powerups"].prefabs["pickup_coin"];
            Vector3 posToSpawnAt = new Vector3(animator.transform.position.x + Random.Range(-3 * i, 3 * i), 
            								 animator.transform.position.y + Random.Range(-3 * i, 3 * i),
            								 animator.transform.position.z + 10f);
            PowerupBubbleBehaviour curPowerup = PoolManager.Pools["powerups"].Spawn(coinToSpawn, posToSpawnAt, new Quaternion(0f, 0f, 0f, 0f)).GetComponent<PowerupBubbleBehaviour>();
            // This local shadows the field xDir and only sets the coin's random launch velocity.
            float xDir = Random.Range(-10f, 10f);
            float ySpeed = Random.Range(0.5f, 2f);
            curPowerup.initialize(PowerupBubbleBehaviour.powerupType.coin, new Vector3(xDir, ySpeed, 0f));
        }
    }

	void callBossDestruction() {
		// The collider is disabled first, so no more hits register before Destroy takes effect at
		// the end of the frame.
		colliderObj.GetComponent<Collider>().enabled = false;

		SoundManager.Instance.playSoundSFX(bossDieSFX, false, 0, Vector3.zero);
        PoolManager.Pools["effects"].Spawn(meatChunksPrefab, animator.transform.position, Quaternion.identity);
        PoolManager.Pools["effects"].Spawn(deathPopPrefab, animator.transform.position, Quaternion.identity);

        Destroy(gameObject);
 	}

 	void playHitAnim() {
 		// The hit clip is skipped during the three attack states so that their AnimationCompleted
 		// handlers are not replaced. After the hit clip, the one-shot handler restores Bounce and
 		// clears itself.
 		if(isBouncing && fsmManager.currentState.GetType() != typeof(State_Boss01_isBeaming)
 			&& fsmManager.currentState.GetType() != typeof(State_Boss01_isSpawningBullets)
 			&& fsmManager.currentState.GetType() != typeof(State_Boss01_isSpawningBlobs)) {
			setAnimState(animStates.isHit);
			animator.AnimationCompleted = (sprite, clip) => {
				setAnimState(animStates.isBouncing);
				animator.AnimationCompleted = null;
			};
		}
 	}

    /// <summary>
    /// Tints the sprite grey for 0.1 s and then sets it to the black color value. inputAnimator
    /// defaults to null, so callers pass one.
    /// </summary>
    public virtual IEnumerator flashEnemy(tk2dSpriteAnimator inputAnimator = null) {
        inputAnimator.Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        yield return new WaitForSeconds(0.1f);
        inputAnimator.Sprite.color = new Color(0f, 0f, 0f, 1f);
    }

 	/// <summary>
 	/// With -1, alternates beam and bullets by currentAttackIndex, so successive calls give beam,
 	/// bullets, beam. Any other value starts the blob attack.
 	/// </summary>
 	void callAttackState(int inputIndex = -1) {
 		if(inputIndex == -1) {
	 		switch(currentAttackIndex) {
	 			case (0) :
	 				fsmManager.changeState<State_Boss01_isBeaming>();
	 				break;
	 			case (1) :
	 				fsmManager.changeState<State_Boss01_isSpawningBullets>();
	 				break;
	 		}
	 		if(currentAttackIndex == 1) {
	 			currentAttackIndex = 0;
	 		} else {
	 			currentAttackIndex += 1;
	 		}
	 	} else {
	 		fsmManager.changeState<State_Boss01_isSpawningBlobs>();
	 	}
	}

	public override void bounceOffGround(Collider coll) {
		bounceCounter += 1;
		bounceForBlobsCounter += 1;
		// The blob counter is checked first; when both targets fall on the same bounce, only the
		// blob attack starts and both counters reset.
		if(bounceForBlobsCounter == blobAttackAfterNBounces) {
			callAttackState(1);
			bounceForBlobsCounter = 0;
			bounceCounter = 0;
		} else {
			if(bounceCounter == attackAfterNBounces) {
				callAttackState();
				bounceCounter = 0;
			}
		}
		// Each bounce restarts the arc with full sideways speed and the ySpeed launch speed, and
		// resets gravity from its compounded value.
		currentXSpeed = xSpeed;
        currentYSpeed = ySpeed;
        currentGravity = gravity;

        // set the isBouncing state
        if(fsmManager.currentState.GetType() == typeof(State_Boss01_isBouncing)) {
	        	// The clip restarts from frame 0 only in the plain bouncing state, so attack clips
	        	// keep playing.
	        	animator.Stop();
	        	setAnimState(animStates.isBouncing);
	        	animator.PlayFromFrame(0);
	    }
		SoundManager.Instance.playSoundSFX(bossBounceSFX, false, 0, Vector3.zero);

        // show the ground contact effect
        Vector3 posRay = RayHelper.getRayHitPos(new Vector3(animator.transform.position.x, animator.transform.position.y + 250f, animator.transform.position.z), Vector3.down, "floor");
        // Casts down from 250 units above the animator to the floor and snaps the boss 100 units
        // above the hit point, so every bounce starts at the same height.
        transform.position = new Vector3(posRay.x, posRay.y + 100f, posRay.z);

        Transform groundContactToSpawn = PoolManager.Pools["effects"].prefabs["boss_01_groundContact"];
        PoolManager.Pools["effects"].Spawn(groundContactToSpawn, posRay, Quaternion.identity);
	}

	public override void bounceOffWall(Collider coll) {
		// Ignored in the init and on-wall states. Otherwise the boss always turns away from the
		// wall: if it is right of the wall collider, xDir becomes +1, and equal X changes nothing.
		// Only when exhausted, above y 300 and in the bouncing state does it also move to the
		// on-wall state.
		if(fsmManager.currentState.GetType() != typeof(State_Boss01_init) && fsmManager.currentState.GetType() != typeof(State_Boss01_isOnWall)) {
	        // check if Exhausted
	        if(isExhausted) {
	        	if(transform.position.y > 300f && fsmManager.currentState.GetType() == typeof(State_Boss01_isBouncing)) {
					fsmManager.changeState<State_Boss01_isOnWall>();
		        	if(transform.position.x > coll.transform.position.x) { xDir =  1f; setSpriteDir(); }
		        	if(transform.position.x < coll.transform.position.x) { xDir = -1f; setSpriteDir(); }
	        	} else {
		        	if(transform.position.x > coll.transform.position.x) { xDir =  1f; setSpriteDir(); }
		        	if(transform.position.x < coll.transform.position.x) { xDir = -1f; setSpriteDir(); }
				}
			} else {
				if(transform.position.x > coll.transform.position.x) { xDir =  1f; setSpriteDir(); }
		        if(transform.position.x < coll.transform.position.x) { xDir = -1f; setSpriteDir(); }
			}
			
		}
	}
}
