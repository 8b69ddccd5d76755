/*
 * Moves a pooled pickup (air bubble, weapon power-up or coin) each physics step, lands it on
 * floors, and removes it with a type-specific clip. After the pool's OnSpawned reset, initialize
 * sets the type and launch direction. FixedUpdate then moves the pickup by direction times speed,
 * while gravity grows every step. Trigger contacts decide the rest: walls flip horizontal speed,
 * floors bounce coins once or land other pickups, and player contact pops non-coins. When the
 * level-beaten event fires, coins slide toward the player instead of falling. destroyBubble plays
 * a pop clip and, when it ends, despawns or destroys the object.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;


public class PowerupBubbleBehaviour : MonoBehaviour 
{
	public enum powerupType
	{
		airBubble = 0,
		weaponEnhance = 1,
		weaponSpeed = 2,
		coin = 3,
		timeCoin = 4
	}
	public AudioSource audioCoinDespawn;

	public powerupType currentPowerupType;

	/// <summary>
	/// Set on landing. While true, moveBlob leaves the position alone, but applyGravity keeps
	/// changing currentYSpeed.
	/// </summary>
	bool hasHitGround = false;
	tk2dSpriteAnimator animator;
	/// <summary>
	/// currentYSpeed, currentXSpeed and currentGravity are running values per instance. The public
	/// xSpeed, ySpeed and gravity are the starting values restored on spawn.
	/// </summary>
	float currentYSpeed;
	float currentXSpeed;
	float currentGravity;
	Vector3 direction;

	public float gravity = 2;
	public float gravityMultiplier = 1.04f;
	public float xSpeed = 50;
	public float ySpeed = 50;
	public float despawnAfter  = 5;
	int bounceCounter;

	// coin collection
	float currentLerpValue;
	/// <summary>
	/// Once set, FixedUpdate switches coins from falling to a straight slide from sourcePos to
	/// targetPos.
	/// </summary>
	bool coinCollectStarted;
	Vector3 sourcePos;
	Vector3 targetPos;

	/// <summary>
	/// Set when the player is touched before landing; like hasHitGround, it stops moveBlob.
	/// </summary>
	bool touchedPlayerHead ;



	void Awake()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
		currentYSpeed = ySpeed;
		touchedPlayerHead = false;
	}

	void OnEnable()
	{
		State_GUI_showingCheering.levelBeaten += startCoinCollect;
	}

	void OnDisable()
	{
		State_GUI_showingCheering.levelBeaten -= startCoinCollect;
	}


	/// <summary>
	/// PoolManager sends this when the object is taken from a pool. It clears the motion state left
	/// from the previous use.
	/// </summary>
	void OnSpawned()
	{
		currentXSpeed = xSpeed;
		currentYSpeed = ySpeed;
		hasHitGround = false;
		currentGravity = gravity;
		GetComponent<Collider>().enabled = true;
		bounceCounter = 0;
		touchedPlayerHead = false;
		
	}

	/// <summary>
	/// Every subscribed pickup records its positions, but FixedUpdate only slides coins. The player
	/// position is captured once here, so the coin does not follow a moving player afterwards.
	/// </summary>
	void startCoinCollect()
	{
		coinCollectStarted = true;
		sourcePos = transform.position;
		targetPos = LevelManager.Instance.harryCtrlScript.transform.position;
	}

	/// <summary>
	/// Unlike OnSpawned, this does not reset currentGravity or hasHitGround, so those values come
	/// from OnSpawned.
	/// </summary>
	public void initialize(powerupType inputPowerupType, Vector3 inputDirection)
	{
		direction = inputDirection;
		currentPowerupType = inputPowerupType;
		bounceCounter = 0;
		currentXSpeed = xSpeed;
		currentYSpeed = ySpeed;;
		GetComponent<Collider>().enabled = true;

		playSpawn();
	}



	//![DevHack] - this function drives the movement of the bubbles
	void FixedUpdate()
	{
		if(coinCollectStarted && (currentPowerupType == powerupType.coin || currentPowerupType == powerupType.timeCoin))
		{
			// The rate is 5 per second of physics time, so the slide takes 0.2 s. Mathf.Lerp
			// clamps beyond 1, so afterwards the coin stays on targetPos.
			currentLerpValue += 5 * Time.fixedDeltaTime;
			transform.position = new Vector3(Mathf.Lerp(sourcePos.x, targetPos.x, currentLerpValue),Mathf.Lerp(sourcePos.y, targetPos.y, currentLerpValue), transform.position.z);
		}
		else
		{
			moveBlob();
			applyGravity();
		}		
	}

	void applyGravity()
	{
		// Gravity compounds. With gravity 2 and multiplier 1.04, the first step subtracts 2.08,
		// the next about 2.16, and so on, so the fall keeps speeding up.
		currentGravity *= gravityMultiplier;
		currentYSpeed -= currentGravity;
	}

	void moveBlob()
	{
		if(!touchedPlayerHead && !hasHitGround)
		{
			// Once currentYSpeed goes negative the object falls. The fall speed is scaled by
			// direction.y, so 0.5 gives half speed.
			transform.position = new Vector3(transform.position.x + direction.x * currentXSpeed * Time.fixedDeltaTime, transform.position.y + direction.y * currentYSpeed * Time.fixedDeltaTime, transform.position.z);
		}
	}


	void playSpawn()
	{
		switch(currentPowerupType)
		{
		case powerupType.airBubble :
			SpriteHelper.playClip(animator,"Spawn_Health");
			break;
		case powerupType.weaponEnhance :
			SpriteHelper.playClip(animator,"Spawn_Fire");
			break;
		case powerupType.weaponSpeed :
			SpriteHelper.playClip(animator,"Spawn_Speed");
			break;
		case powerupType.coin :
			SpriteHelper.playClip(animator,"Coin_Idle");
			break;
		case powerupType.timeCoin :
			SpriteHelper.playClip(animator,"Coin_Time_Idle");
			break;
		}	
	}

	/// <summary>
	/// Coins have no case here, so landing leaves their current clip playing.
	/// </summary>
	void playLand()
	{
		switch(currentPowerupType)
		{
		case powerupType.airBubble :
			SpriteHelper.playClip(animator,"Land_Health");
			break;
		case powerupType.weaponEnhance :
			SpriteHelper.playClip(animator,"Land_Fire");
			break;
		case powerupType.weaponSpeed :
			SpriteHelper.playClip(animator,"Land_Speed");
			break;
		}	
	}


	void playIdle()
	{
		switch(currentPowerupType)
		{
		case powerupType.airBubble :
			SpriteHelper.playClip(animator,"Idle_Health");
			break;
		case powerupType.weaponEnhance :
			SpriteHelper.playClip(animator,"Idle_Fire");
			break;
		case powerupType.weaponSpeed :
			SpriteHelper.playClip(animator,"Idle_Speed");
			break;
		case powerupType.coin :
			SpriteHelper.playClip(animator,"Coin_Idle");
			break;
		case powerupType.timeCoin :
			SpriteHelper.playClip(animator,"Coin_Time_Idle");
			break;
		}
	}

	void playPopOnGround()
	{
		switch(currentPowerupType)
		{
		case powerupType.airBubble :
			SpriteHelper.playClip(animator,"PopGround_Health");
			break;
		case powerupType.weaponEnhance :
			SpriteHelper.playClip(animator,"PopGround_Fire");
			break;
		case powerupType.weaponSpeed :
			SpriteHelper.playClip(animator,"PopGround_Speed");
			break;
		case powerupType.coin:
			SpriteHelper.playClip(animator,"Coin_Despawn");
			break;
		case powerupType.timeCoin :
			SpriteHelper.playClip(animator,"Coin_Time_Despawn");
			break;
		}
	}

	void playPopInAir()
	{
		switch(currentPowerupType)
		{
		case powerupType.airBubble :
			SpriteHelper.playClip(animator,"PopAir_Health");
			break;
		case powerupType.weaponEnhance :
			SpriteHelper.playClip(animator,"PopAir_Fire");
			break;
		case powerupType.weaponSpeed :
			SpriteHelper.playClip(animator,"PopAir_Speed");
			break;
		case powerupType.coin:
			SpriteHelper.playClip(animator,"Coin_Despawn");
			break;
		case powerupType.timeCoin:
			SpriteHelper.playClip(animator,"Coin_Time_Despawn");
			break;
		}
	}


	void OnTriggerEnter(Collider coll)
	{

		// Negating currentXSpeed mirrors the horizontal motion in moveBlob.
		if (coll.tag == "wall")
		{
			currentXSpeed *= -1;
		}

		if(coll.gameObject.tag == "floor")
		{
			hasHitGround = true;
			// Snaps the pickup onto the floor's top and parents it to the floor, so it moves with
			// the floor's transform.
			transform.position = new Vector3(transform.position.x, coll.bounds.max.y, transform.position.z);
			transform.parent = coll.gameObject.transform;

			// only coins have bouncyness
			if(currentPowerupType == powerupType.coin || currentPowerupType == powerupType.timeCoin)
			{
				bounceCounter = bounceCounter + 1;
				// The first floor hit relaunches the coin with currentYSpeed 300 and triple
				// gravity. The second hit stops motion and starts the despawn timer.
				if(bounceCounter == 2)
				{
					hasHitGround = true;
					StartCoroutine(waitBeforeDestroy());
				}
				else
				{
					hasHitGround = false;
					currentGravity = gravity * 3;
					currentYSpeed = 300;
				}
			}
			else
			{
				hasHitGround = true;
				playLand();

				// This replaces any handler already on the animator. It clears itself, so it runs
				// only when the land clip ends.
				animator.AnimationCompleted = delegate(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
				{
					playIdle();
					animator.Sprite.color = new Color( 1 , 1, 1);
					StartCoroutine(waitBeforeDestroy());
					animator.AnimationCompleted = null;
				};
			}

			
		}

		if(coll.gameObject.tag == "Player" &&  ! hasHitGround)
		{
			touchedPlayerHead = true;
		}

		// only for non coins - (pickup only from Top or btm and touch when floor)
		if(currentPowerupType != powerupType.coin && currentPowerupType != powerupType.timeCoin)
		{
			// A non-coin pops on the ground when the player touches it after landing, and pops in
			// the air when touched before landing. Coins are never collected in this method.
			if(coll.gameObject.tag == "Player" &&  hasHitGround)
			{
				destroyBubble(true);
			}

			if(coll.gameObject.tag == "Player" &&  ! hasHitGround)
			{
				touchedPlayerHead = true;
				hasHitGround = true;
				destroyBubble(false);
			}
		}
	}



	// called when breath collide or if anim has played to completion
	public void destroyBubble(bool isOnGround, bool isPickedUpTime  = false)
	{
		// Disabling the collider first stops further triggers from reaching this method during the
		// pop clip.
		GetComponent<Collider>().enabled = false;

		if(isPickedUpTime)
		{			
			SpriteHelper.playClip(animator,"Coin_Time_PickUp");
		}
		else
		{
			if(isOnGround)
			{
				playPopOnGround();
			}
			if(! isOnGround)
			{
				playPopInAir();
			}
		}

		// Overwrites any AnimationCompleted handler, including the landing one, so the end of the
		// pop clip is what removes the object.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
		{
			// Objects the "powerups" pool tracks go back to it; any other object is destroyed.
			if(PoolManager.Pools["powerups"].IsSpawned(transform) )
			{
				PoolManager.Pools["powerups"].Despawn(transform);
			}
			else
			{
				Destroy(gameObject);
			}
		};
	}

	IEnumerator waitBeforeDestroy()
	{
		// This wait uses scaled time, unlike the spawner's real-time wait, so it stalls while
		// Time.timeScale is zero.
		yield return new WaitForSeconds(despawnAfter);

		if(currentPowerupType == powerupType.coin || currentPowerupType == powerupType.timeCoin)
		{
			// play audio
			SoundManager.Instance.playSoundSFX(audioCoinDespawn);
		}
		destroyBubble(true);
	}






}
