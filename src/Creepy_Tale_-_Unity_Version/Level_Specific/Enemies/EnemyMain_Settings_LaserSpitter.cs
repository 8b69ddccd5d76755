/*
 * Drives a flying laser enemy's reactions. Each frame it keeps its flying sound on the enemy, and
 * when the level freeze starts it remembers which of three states it was in and switches to the
 * frozen state. Enemies still arriving from a portal freeze after a short random delay. Bullet
 * hits drain energy; at zero it releases splitInto blobs fanned across x, reports the kill and
 * despawns its looping sounds, and otherwise it flashes and plays hit feedback. bounceOffBullet
 * passes railgun shots on to bulletHit, and wall bounces turn it toward the more open side.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EnemyMain_Settings_LaserSpitter : EnemyMain_Settings_Base {

	
	public	Transform			deathPopTrans;
	public	Transform			forceSplitIntoCustomBlob;
	public	Transform			laserMask;
	public	Transform			laserMarkPrefab;
	public	Transform			laserMarkFirePrefab;
	public	Transform			laserColliderObj;
	
	
	public	AudioSource		laserChargeSFX;
	public	AudioSource		laserIdleSFX;
	public	AudioSource		laserReleaseSFX;
	public	AudioSource		laserFlyingIdleSFX;
	public	AudioSource		laserAttackScreamSFX;
	
	
	public	float			flyingHeight			=	750;
	public	float			heightRandomRange		=	100;
	
	public	float	attackHarryAfterMin	=	5.0f;
	public	float	attackHarryAfterMax	=	10.0f;
	
	public	float	attackHarryForMin	=	2.0f;
	public	float	attackHarryForMax	=	4.0f;
	
	
	public	int		splitInto			=	2;
	
	[HideInInspector]
	public	bool			isCharging;

	[HideInInspector]
	public	AudioSource		currentFlyingSFX;
	
	[HideInInspector]
	public	AudioSource		currentLaserIdleSFX;
	
	[HideInInspector]
	public	AudioSource		currentLaserChargeSFX;


	
	/// <summary>
	/// Set once per freeze so Update starts only one freeze, and cleared when the freeze ends so
	/// the next freeze can catch it again.
	/// </summary>
	[HideInInspector]
	public	bool			hadBeenFrozen;

	public	override void getSettingsManagerSettings(){
		currentEnergyLevel			=	energyLevel;
	}
	
	public	override	void	OnSpawned(){
		base.OnSpawned();
		hadBeenFrozen			=	false;
	}	
	
	private	void	Update(){
		//make the sound float
		if(currentFlyingSFX != null){
			currentFlyingSFX.transform.position	=	transform.position;
		}
		
		//	set to freeze if LevelManager.Instance.freezeIsOn
		if(LevelManager.Instance.freezeIsOn && !hadBeenFrozen && !isInsidePortal){
			// Enemies inside a portal are skipped and checked again each frame until they leave
			// it. Portal arrivals freeze after 0 to 0.45 seconds, and freezeAfter drops the freeze
			// if it ended in the meantime. hadBeenFrozen is set first so later frames start no
			// more coroutines.
			if(fsmManagerScript.currentState.GetType()	==	typeof(State_LaserSpitter_moveInFromPortal)){
				hadBeenFrozen	=	true;
				StartCoroutine(freezeAfter());
			
			} else {
				hadBeenFrozen	=	true;
				doFreeze();
			}
		}
		
		//	unfreeze
		if(!LevelManager.Instance.freezeIsOn && hadBeenFrozen){
			hadBeenFrozen	=	false;
		}
	}
	
	
	private	void	doFreeze(){
		// Stops path movement and stores in unFrozenState the state component to return to, then
		// switches to the frozen state. A state not among these three leaves unFrozenState as it
		// was.
		moveScript.splineMover.enabled	=	false;
		
		if(fsmManagerScript.currentState.GetType()	==	typeof(State_LaserSpitter_moveInFromPortal)){
			State_LaserSpitter_moveInFromPortal	temp	=	fsmManagerScript.gameObject.GetComponentInChildren<State_LaserSpitter_moveInFromPortal>();
			unFrozenState	=	temp;
		}
		
		if(fsmManagerScript.currentState.GetType()	==	typeof(State_LaserSpitter_FollowHarry)){
			moveScript.splineMover.enabled	=	false;
			// Only the follow state also pauses the running animation clip.
			moveScript.pauseAnimClip();
			State_LaserSpitter_FollowHarry	temp	=	fsmManagerScript.gameObject.GetComponentInChildren<State_LaserSpitter_FollowHarry>();
			unFrozenState	=	temp;
		}
		
		if(fsmManagerScript.currentState.GetType()	==	typeof(State_LaserSpitter_AttackHarry)){
			moveScript.splineMover.enabled	=	false;
			State_LaserSpitter_AttackHarry	temp	=	fsmManagerScript.gameObject.GetComponentInChildren<State_LaserSpitter_AttackHarry>();
			unFrozenState	=	temp;
		}
		
		print("unfrozenState is "+unFrozenState);
		
		fsmManagerScript.changeState<State_LaserSpitter_frozen>();
	}
	
	IEnumerator	freezeAfter(){
		yield return	new WaitForSeconds(Random.Range(0.0f, 0.45f));
		
		if(LevelManager.Instance.freezeIsOn){
			doFreeze();
		}
	}
	
	
	
	public	override void playAimAnim(){
		// Starts the aim loop only when neither aim clip is running, so repeated calls do not
		// restart it.
		if(!animator.IsPlaying("UpperBody_Shoot") && !animator.IsPlaying("UpperBody_Aim_Idle")){
			SpriteHelper.playClip(animator, "UpperBody_Aim_Idle");
		}
	}
	
	public	override void playIdleAnim(){
		SpriteHelper.playClip(animator, "Body_Idle");
	}
	
	public	override void	playHitAnim(){
		// Skips the hit clip while the laser clips play. This also keeps the AnimationCompleted
		// handler that the attack state sets during Attack_Anticipate from being replaced.
		if(!animator.IsPlaying("Attack_Anticipate") && !animator.IsPlaying("Attack_Idle")){
			SpriteHelper.playClip(animator, "Hit");
			// Returns to idle when the hit clip ends, then clears itself so it runs only once.
			animator.AnimationCompleted	=	delegate {
				playIdleAnim();
				animator.AnimationCompleted = null;
			};
		}
	}
	
	public	override void	playDeathAnim(){
		if(spawnScript != null){
			// Hides the laser spawner object before the enemy is removed.
			spawnScript.gameObject.SetActive(false);
		}
		
		//check if we died because of a freeze or not
		if(LevelManager.Instance.freezeIsOn){		//freeze hit
			PoolManager.Pools["effects"].Spawn(unFreezeHitTrans, animator.transform.position, new Quaternion(0.0f,0.0f,0.0f,0.0f));
			destroyEnemy();
			
		} else {								//normal behaviour
			PoolManager.Pools["effects"].Spawn(deathPopTrans, animator.transform.position, new Quaternion(0.0f,0.0f,0.0f,0.0f));
			destroyEnemy();
			
		}
	}
	
	
	public	override void	playShootAnim(){
		SpriteHelper.playClip(animator, "Attack_Anticipate");
		
		// isShooting stays true for 0.15 seconds after the anticipation clip starts.
		StartCoroutine(playShootAnimFor(0.15f));
	}
	
	private	IEnumerator	playShootAnimFor(float waitingTime){
		isShooting			=	true;
		yield return new WaitForSeconds(waitingTime);
		isShooting			=	false;
	}
	
	
	public	override void	lookAtMoveDir(){

		// Keeps the sprite's scale size and sets only the sign of x from the path direction. A
		// negative direction gives a negative x scale, and zero or positive gives a positive one.
		if(moveScript.splineMover.leftRightDirection < 0){
			animator.Sprite.scale 	=	new Vector3(-Mathf.Abs(animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);
		} else {
			animator.Sprite.scale 	=	new Vector3(Mathf.Abs(animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);
		}
	}
	
	public	override void	lookAtHarry(){
		// Unlike lookAtMoveDir, this sets the scale to exactly plus or minus 1.
		if(animator.transform.position.x < harryObj.transform.position.x){
			animator.Sprite.scale 	=	new Vector3(1, 1, 1);
		} else {
			animator.Sprite.scale 	=	new Vector3(-1, 1, 1);
		}
	}
	
	
	
	public	override void	bulletHit(Collider coll){
		updateEnergyLevel(coll);
		
		// Energy at zero or below counts as dead, so overkill damage also kills.
		if(currentEnergyLevel <= 0){
			spawnBlobs();
			
			//send statistics
			callEnemyDestruction(true, true, LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll));
			
			//despawn sounds
			if(currentFlyingSFX != null){
				// Stops the flying, laser idle and charge sounds still held in these handles.
				SoundManager.Instance.despawnSound(currentFlyingSFX, "soundsSFX");
			}
			if(currentLaserIdleSFX != null){
				SoundManager.Instance.despawnSound(currentLaserIdleSFX, "soundsSFX");
			}
			if(currentLaserChargeSFX != null){
				SoundManager.Instance.despawnSound(currentLaserChargeSFX, "soundsSFX");
			}
			
			if(!LevelManager.Instance.freezeIsOn && audioDie != null){
				SoundManager.Instance.playSoundSFX(audioDie, false, 0.5f, transform.position);
			}

			
		} else {
			StartCoroutine(flashEnemy(animator));
			playEffectsHit();
			playHitAnim();
			
			if(!LevelManager.Instance.freezeIsOn){
				if(audioHit != null){
					SoundManager.Instance.playSoundSFX(audioHit, false, 0.2f, transform.position);
				}
			} else {
				if(audioFreezeHit != null){
					SoundManager.Instance.playSoundSFX(audioFreezeHit, false, 0.2f, transform.position);
				}
			}
		}
	}
	
	
	private	void	spawnBlobs(){
		float	toBeAddedDirX	=	-1.0f;
		float	stepLength		=	0.0f;
		
		// Spreads the blobs' x directions evenly from -1 to +1. With splitInto 3 the step is 1,
		// giving -1, 0 and 1.
		stepLength	=	2.0f / (splitInto-1);
		
		int	tempCreationCounter	=	1;
		for (int splitCounter=0; splitCounter<splitInto; splitCounter++){
			Enemy_BouncingBlob_Base		tempBlob		=	PoolManager.Pools["enemies"].Spawn(forceSplitIntoCustomBlob, transform.position, Quaternion.identity).GetComponent<Enemy_BouncingBlob_Base>();
			
			//make it invincible for a bit if playing railGun
			if(SettingsManager.Instance.currentWeaponType	==	SettingsManager.weaponTypes.railGun){
				tempBlob.StartCoroutine(tempBlob.turnInvincibleFor());
			}
			
			
			tempBlob.hasBeenSplitted				=		true;
			
			tempBlob.initialize(new Vector3(1.0f, 1.0f, 1.0f), 1, false, 0, 1, null, 1.0f, 1.0f);
			
			
			tempBlob.hasBounced					=		true;
			tempBlob.currentYSpeed 				= 		tempBlob.ySpeed*1.0f;
			tempBlob.setMotionSpeedGraph(transform.position.y - 1200, tempBlob.splitGraph);
			
			// Both 1.2 factors apply, so each direction ends at 1.44 times its step value: -1.44,
			// 0 and 1.44 for three blobs.
			tempBlob.xDir						=		toBeAddedDirX*1.2f;
			
			tempBlob.xDir	*=	1.2f;
			
			toBeAddedDirX						+=		stepLength;
			
			
			tempBlob.setSpriteDir(false);
		}
	}
	
	public	override void	updateEnergyLevel(Collider coll){
		// The bullet component may sit on the hit collider or on its parent, and its damagePower
		// is subtracted from the current energy.
		BulletBehaviour	tempBullet	=	coll.GetComponent<BulletBehaviour>();
		if(tempBullet == null){
			tempBullet	=	coll.transform.parent.GetComponent<BulletBehaviour>();
		}
		
		
		currentEnergyLevel	-=	tempBullet.damagePower;
	}
	
	
	public	override void	bounceOffWall(Collider coll){
		checkIfSquashed();

		
		//raycast left
		float	distLeft			=	getCollDist(transform.position, Vector3.left, new string[2]{"wall", "platform"});
		float	distRight			=	getCollDist(transform.position, Vector3.right, new string[2]{"wall", "platform"});
		
		
		// Turns toward the side with the larger getCollDist result; equal results turn right (+1).
		if(distLeft > distRight){
			moveScript.splineMover.leftRightDirection	=	-1;
		} else {
			moveScript.splineMover.leftRightDirection	=	1;
		}
	}
	
	public	override void	bounceOffGround(Collider coll){
		checkIfSquashed();
		// Passes the enemy's own collider half height to moveToCollider as the offset from the hit
		// surface.
		moveToCollider(Vector3.down, collTagsForTop, colliderObj.GetComponent<Collider>().bounds.extents.y, coll);
	}
	
	public	override void	bounceOffRoof(Collider coll){
		checkIfSquashed();
		moveToCollider(Vector3.up, collTagsForTop, colliderObj.GetComponent<Collider>().bounds.extents.y, coll);
	}


	public	override void	bounceOffBullet(Collider coll){
		
		//check whether Harry has hit the enemy with a railgun. If she has, then the enemy takes the hit
		if(!isDead && !isInvincible && !isInsidePortal){
			// Only a live, vulnerable enemy outside a portal can be hurt this way, and only by a
			// railgun while railGunCanHit is set. Other bullets do not reach bulletHit here.
			HarryController	tempHarry	=	LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
			
			if(tempHarry.currentWeaponType == HarryController.weaponTypes.railGun && railGunCanHit){
				bulletHit(coll);
			}
		}
	}
	
}
