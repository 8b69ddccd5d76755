/*
 * Drives a pooled, four-stage bouncing blob enemy: how it moves, which way it faces, what its hits
 * do and how it splits into smaller blobs. initialize fills in the live fields, and
 * setStageSettings copies the StageN inspector values for currentStage into them. Horizontal
 * motion adds xDir*xSpeed each fixed step. Vertical motion plays an AnimationCurve between a
 * source and a target Y, and setMotionSpeedGraph restarts it. The ground, wall, roof and bullet
 * callbacks choose xDir, curves and FSM states. When energy reaches zero, callEnemyDestruction
 * spawns children one stage smaller from the pools and initializes each of them.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Enemy_BouncingBlob_Base : EnemyMain_Settings_Base {
	
	/// <summary>
	/// In bounceOffGround, normal takes xDir from the sprite's facing, upDown sets xDir to 0,
	/// leftRight reverses only when both sides are clear, and random picks ±1 after the first
	/// bounce.
	/// </summary>
	public enum bounceModes {
		normal,
		upDown,
		leftRight,
		random
	}
	
	/// <summary>
	/// setAnimState reacts to isBouncingOnWall but plays nothing for it.
	/// </summary>
	public enum animStates {
		isBouncingOnWall=1,
		isBouncingOnFloorCeiling,
		isIdle,
		isHit,
		isAttacking,
		isFlyingUp,
		isFlyingDown,
		isAnticipating
	}
	//------------------------
	//SETTINGS----------------
	public string ___SETTINGS___="XXXXXXXXXXXXXXX";
	/// <summary>
	/// Number of children spawnBlobs creates, and callEnemyDestruction splits only while it is
	/// above 0. With 1, the spacing 2f/(splitInto-1) is an infinite float, but the loop ends after
	/// that one child, which gets xDir -1 times splitSideMultiplier twice.
	/// </summary>
	public int splitInto=2;
	/// <summary>
	/// When above 0, every split child gets this stage instead of currentStage-1.
	/// </summary>
	public int forceSplitTo=-1;
	public bool bulletCanLiftEnemy=true;
	public bool bulletCanPushEnemyToSide=true;
	/// <summary>
	/// spawnBlobs applies this twice to each child's xDir, so a value of 2 scales the spread by 4.
	/// </summary>
	public float splitSideMultiplier=1;
	/// <summary>
	/// At 0 or below, children spread out by xDir alone. Above 0, each child aims at a point above
	/// the roof, with the points spaced this far apart.
	/// </summary>
	public float splitDistance;
	public Enemy_BouncingBlob_Base.bounceModes currentBounceMode;
	//components
	public Transform thisPrefabTrans;
	public Transform deathPopTrans;
	public Transform groundContactTrans;

	public EnemyBulletSpawner[] allBulletSpawners;
	public Transform forceSplitIntoCustomBlob;

	/// <summary>
	/// Stage given to the blob that spawnBlobAfter creates on a non-lethal hit.
	/// </summary>
	public int spawnBlobsAtHitStageSize=1;
	public int spawnBlobsAtStage=-1; //if -1 than !spawnBlobsAtHit is same as spawnBlobsAtHit. otherwise a blob is only spawned at the specified stage
	/// <summary>
	/// The child's xDir magnitude is drawn from [min, max]. It is multiplied by
	/// spawnBlobsSplitForwardMult when the chosen side matches the parent's sprite scale.x.
	/// </summary>
	public float spawnBlobsSplitRangeMin=0.5f;
	public float spawnBlobsSplitRangeMax=1;
	public float spawnBlobsSplitForwardMult=2f;

	//tweakingsettings
	public float spawnBlobEffectYOffset=110;
	/// <summary>
	/// Both offsets are added to the top of the collider bounds: this one places the spawned blob,
	/// and spawnBlobEffectYOffset places the effect.
	/// </summary>
	public float spawnBlobYOffset=110;

	public Color colorTint;

	//------------------------
	//STAGES------------------
	public string ___STAGES___="XXXXXXXXXXXXXXX";
	//stage-settings
	public float collRadiusStage4=100;
	/// <summary>
	/// Each StageN value below is read only by setStageSettings, and only when currentStage equals
	/// N.
	/// </summary>
	public float collRadiusStage3=80;
	public float collRadiusStage2=52;
	public float collRadiusStage1=33;
	//settings for instantiating next wave
	public bool canCallNextWaveStage4=false;
	public bool canCallNextWaveStage3=false;
	public bool canCallNextWaveStage2=false;
	public bool canCallNextWaveStage1=true;
	public int numberOfCoinsStage4=4;
	public int numberOfCoinsStage3=3;
	public int numberOfCoinsStage2=2;
	public int numberOfCoinsStage1=1;
	//stage-life
	public float energyStage4=5;
	public float energyStage3=5;
	public float energyStage2=3;
	public float energyStage1=1;
	//stage-damage
	public float damagePowerStage4=1;
	public float damagePowerStage3=1;
	public float damagePowerStage2=1;
	public float damagePowerStage1=1;
	public int scorePointsStage4=5;
	public int scorePointsStage3=5;
	public int scorePointsStage2=5;
	public int scorePointsStage1=5;
	//stage-spawning-from-heights-and-movement
	//settings for spawning from split;
	public float spawnMultXStage4=2.2f;
	public float spawnMultXStage3=3;
	public float spawnMultXStage2=3;
	public float spawnMultXStage1=3;
	public float spawnMultYStage4=1.2f;
	public float spawnMultYStage3=1;
	public float spawnMultYStage2=1;
	public float spawnMultYStage1=1;
	//stage-settings
	public float xSpeedStage4=500;
	public float xSpeedStage3=450;
	public float xSpeedStage2=4000;
	public float xSpeedStage1=350;

	public float ySpeedStage4=0.6f;
	public float ySpeedStage3=0.6f;
	public float ySpeedStage2=0.6f;
	public float ySpeedStage1=0.6f;

	/// <summary>
	/// Becomes yHeight, the reference distance that setMotionSpeedGraph divides by to scale
	/// vertical speed.
	/// </summary>
	public float yHeightStage4=1600;
	public float yHeightStage3=1400;
	public float yHeightStage2=1200;
	public float yHeightStage1=1100;

	/// <summary>
	/// Split children start at ySpeed*splitSpeedMult before the curve rescales it. liftUpEnemy uses
	/// bulletHitSpeedMult the same way.
	/// </summary>
	public float splitSpeedMult=0.7f;
	public float bulletHitSpeedMult=0.7f;

	//------------------------
	//ANIM-SETTINGS-----------
	public Transform bounceEffect;
	public bool spawnBulletsAtApex=false;
	public bool spawnBlobsAtSplit=false;
	public bool spawnBlobsAtHit=false;
	public Transform spawnBlobsAtHitPrefab;
	public Transform spawnBlobsEffect;
	/// <summary>
	/// When true, a floor bounce plays "Assbomb" and switchToBounceState picks the fly-attack
	/// state.
	/// </summary>
	public bool spawnBulletsIsAnimTriggered=false;
	
	public AnimationCurve easeInGraphY;
	public AnimationCurve easeOutGraphY;
	public AnimationCurve bulletHitGraph;
	/// <summary>
	/// setStageSettings copies the curve for the current stage into splitGraph. Split children then
	/// run it.
	/// </summary>
	public AnimationCurve splitGraphStage4;
	public AnimationCurve splitGraphStage3;
	public AnimationCurve splitGraphStage2;
	public AnimationCurve splitGraphStage1;
	public AnimationCurve roofHitGraph;
	//------------------------
	//MOVEMENT----------------
	public string ___MOVE___="XXXXXXXXXXXXXXX";
	/// <summary>
	/// When set, a platform hit destroys the platform. On the ground this returns before any bounce
	/// state or sound.
	/// </summary>
	public bool canSmashThroughPlatform=false;
	/// <summary>
	/// A ground contact destroys the blob instead of bouncing it. Objects whose name contains
	/// "chest" need a collider tagged "floor".
	/// </summary>
	public bool destroyOnGround;
	public float gravity=-1200;
	public float gravityMultiplier=1.01f;
	//settings for push and side-kick after hit
	public float bulletHitSidePush=7;
	public float bulletHitLiftUp=175;
	/// <summary>
	/// Each ground bounce draws yHeight from yHeightOrig plus up to yHeightOrig*mult. With 1100 and
	/// 0.5 that is 1100 to 1650, and 0 keeps it fixed.
	/// </summary>
	public float randomBounceHeightMult=0;
	//SOUND
	public AudioSource bounceIdleSound;
	/// <summary>
	/// Holds the looped handle started in initialize. callEnemyDestruction returns it to the sound
	/// pool and clears it.
	/// </summary>
	[HideInInspector]
	public AudioSource currentBounceIdleSound;
	//HIDDEN

	[HideInInspector]
	public int currentStage=1; //default is 1 - goes upto 4

	//settings for spawnings
	[HideInInspector]
	public int spawnBlobAtHitSpawnDir=-1;
	//settings for spawning from split;
	[HideInInspector]
	public float spawnMultX=1;
	/// <summary>
	/// spawnMultX and spawnMultY come from initialize and are multiplied into moveInXMultiplier and
	/// moveInYMultiplier; stage 4 with 1 gives 2.2 and 1.2.
	/// </summary>
	[HideInInspector]
	public float spawnMultY=1;
	//taken by the spawnstate to set the graph
	[HideInInspector]
	public AnimationCurve splitGraph;

	/// <summary>
	/// moveAlongY evaluates this at currentLerpValueY to blend between the source and target Y
	/// below.
	/// </summary>
	[HideInInspector]
	public AnimationCurve currentYGraph;

	[HideInInspector]
	public Vector3 currentYSourcePos;
	[HideInInspector]
	public Vector3 currentYTargetPos;

	/// <summary>
	/// Curve progress. setMotionSpeedGraph and OnSpawned reset it to 0, and moveAlongY advances it
	/// by currentYSpeed per fixed step.
	/// </summary>
	[HideInInspector]
	public float currentLerpValueY;

	[HideInInspector]
	public float xSpeed;
	[HideInInspector]
	public float currentYSpeed;

	[HideInInspector]
	public float currentGravity;

	/// <summary>
	/// When above 0, each non-lethal hit spawns this many coins.
	/// </summary>
	public int spawnCoinsPerHit=0;
	/// <summary>
	/// In normal mode, a lift-up flips xDir with 50% chance when this is set.
	/// </summary>
	public bool changeRandomDirectionOnHit=false;

	/// <summary>
	/// Only the x component is read, as the starting xDir.
	/// </summary>
	[HideInInspector]
	public Vector3 moveDirection;
	/// <summary>
	/// The sign sets the sprite's facing and the magnitude scales xSpeed. Ground bounces in normal
	/// mode reset it to ±1.
	/// </summary>
	[HideInInspector]
	public float xDir;

	[HideInInspector]
	public float yHeight;
	[HideInInspector]
	public float yHeightOrig;

	/// <summary>
	/// While false, leftRight and random modes use initialXDir on the next ground bounce.
	/// Destroying a stage-1 blob sets it false again.
	/// </summary>
	[HideInInspector]
	public bool hasBounced=false;

	/// <summary>
	/// Comes from initialize's spawnDir and sets only the first facing. A value of 0 leaves the
	/// sprite's scale as it was.
	/// </summary>
	private float initialXDir;

	[HideInInspector]
	public float moveInXMultiplier;
	[HideInInspector]
	public float moveInYMultiplier;

	/// <summary>
	/// Fetched once in Awake. setStageSettings resizes its radius for each stage.
	/// </summary>
	[HideInInspector]
	public SphereCollider sphereCollider;

	[HideInInspector]
	public float currentLiftUpMultiplier=1;
	/// <summary>
	/// liftUpEnemy and bounceOffWall read only the sign of y.
	/// </summary>
	[HideInInspector]
	public Vector3 currentVelocity;

	/// <summary>
	/// Set on every child before initialize. Only a portal spawn resets it.
	/// </summary>
	[HideInInspector]
	public bool hasBeenSplitted=false;
	[HideInInspector]
	public bool hadBeenFrozen=false;

	[HideInInspector]
	public bool isLifting=false;

	[HideInInspector]
	public Transform portalTrans;

	/// <summary>
	/// spawnBlobs sets these three when splitDistance is above 0. bounceOffRoof clears the flag.
	/// </summary>
	[HideInInspector]
	public bool isAimingForRoofPos=false;
	[HideInInspector]
	public Vector3 aimRoofPos;
	[HideInInspector]
	public Vector3 aimSourcePos;

	[HideInInspector]
	public bool isBouncingOffPlatform=false;

	/// <summary>
	/// Iterated by shotBlobs.
	/// </summary>
	[HideInInspector]
	public EnemyBulletSpawner[] blobSpawnerScripts;
	/// <summary>
	/// Playback time of the bounce clip, saved before hit or attack clips so it can resume.
	/// switchToBounceState zeroes it.
	/// </summary>
	[HideInInspector]
	public float origClipTime=0;

	public override void Awake () {
		base.Awake();
		// colliderObj comes from the base class, so base.Awake runs first.
		sphereCollider=colliderObj.GetComponent<SphereCollider>();
	}

	/// <summary>
	/// Resets a pooled instance. The FSM and all bullet spawners stay off until initialize turns
	/// the FSM on again.
	/// </summary>
	public override void OnSpawned(){
		freezeAnimator.gameObject.SetActive(false);
		animator.gameObject.SetActive(true);
		isDead=false;
		hadBeenFrozen=false;

		fsmManagerScript.gameObject.SetActive(false);

		foreach(EnemyBulletSpawner spawner in allBulletSpawners){
			spawner.gameObject.SetActive(false);
		}

		currentLerpValueY=0;
	}
	
	/// <summary>
	/// Order matters here. initialXDir must be set before setSpriteDir(true), and spawnMultX and
	/// spawnMultY before setStageSettings multiplies them. The FSM is enabled last, so states start
	/// with every value already set.
	/// </summary>
	public virtual void initialize(Vector3 inputInititalMoveDirection,int inputStageSize,bool spawnedFromPortal=true,int counter=0,int spawnDir=1,Transform inputPortal=null,float inputSpawnMultX=1,float inputSpawnMultY=1) {
		portalTrans=inputPortal;
		currentStage=inputStageSize;
		moveDirection=inputInititalMoveDirection;
		xDir=moveDirection.x;
		initialXDir=spawnDir;

		isInsidePortal=spawnedFromPortal;

		spawnMultX=inputSpawnMultX;
		spawnMultY=inputSpawnMultY;

		setSpriteDir(true);
		setStageSettings();
		animator.Sprite.color=colorTint;
		colliderObj.SetActive (true);
		// Split children (false) keep the hasBeenSplitted that their spawner has already set.
		if (spawnedFromPortal==true) {
			hadBeenFrozen=false;
			hasBeenSplitted=false;
		}else{
			isInsidePortal=false;
		}
	
		fsmManagerScript.gameObject.SetActive(true);

		if(bounceIdleSound!=null){
			currentBounceIdleSound=SoundManager.Instance.playSoundSFX(bounceIdleSound,true,0.0f,transform.position);
		}
	}
	
	public virtual void setStageSettings(){

		// Stages outside 1 to 4 match no case, so every stat below keeps its previous value.
		switch (currentStage) {
		case 4:
			sphereCollider.radius=collRadiusStage4;
			damagePower=damagePowerStage4;
			energyLevel=energyStage4;
			scorePoints=scorePointsStage4;
			xSpeed=xSpeedStage4;
			ySpeed=ySpeedStage4;
			yHeight=yHeightStage4;
			moveInXMultiplier=spawnMultXStage4*spawnMultX;
			moveInYMultiplier=spawnMultYStage4*spawnMultY;
			SpriteHelper.playClip(freezeAnimator,"Idle4_Frozen");
			splitGraph=splitGraphStage4;
			numberOfCoins=numberOfCoinsStage4;
			canCallNextWave=canCallNextWaveStage4;
			break;
		case 3:
			sphereCollider.radius=collRadiusStage3;
			damagePower=damagePowerStage3;
			energyLevel=energyStage3;
			scorePoints=scorePointsStage3;
			xSpeed=xSpeedStage3;
			ySpeed=ySpeedStage3;
			yHeight=yHeightStage3;
			moveInXMultiplier=spawnMultXStage3*spawnMultX;
			moveInYMultiplier=spawnMultYStage3*spawnMultY;
			SpriteHelper.playClip(freezeAnimator,"Idle3_Frozen");
			splitGraph=splitGraphStage3;
			numberOfCoins=numberOfCoinsStage3;
			canCallNextWave=canCallNextWaveStage3;
			break;
		case 2:
			sphereCollider.radius=collRadiusStage2;
			damagePower=damagePowerStage2;
			energyLevel=energyStage2;
			scorePoints=scorePointsStage2;
			xSpeed=xSpeedStage2;
			ySpeed=ySpeedStage2;
			yHeight=yHeightStage2;
			moveInXMultiplier=spawnMultXStage2*spawnMultX;
			moveInYMultiplier=spawnMultYStage2*spawnMultY;
			SpriteHelper.playClip(freezeAnimator,"Idle2_Frozen");
			splitGraph=splitGraphStage2;
			numberOfCoins=numberOfCoinsStage2;
			canCallNextWave=canCallNextWaveStage2;
			break;
		case 1:
			sphereCollider.radius=collRadiusStage1;
			damagePower=damagePowerStage1;
			energyLevel=energyStage1;
			scorePoints=scorePointsStage1;
			xSpeed=xSpeedStage1;
			ySpeed=ySpeedStage1;
			yHeight=yHeightStage1;
			moveInXMultiplier=spawnMultXStage1*spawnMultX;
			moveInYMultiplier=spawnMultYStage1*spawnMultY;
			SpriteHelper.playClip(freezeAnimator,"Idle1_Frozen");
			splitGraph=splitGraphStage1;
			numberOfCoins=numberOfCoinsStage1;
			canCallNextWave=canCallNextWaveStage1;
			break;
		}

		// yHeightOrig stores the stage base for the random bounce height, and energy refills to
		// the stage maximum.
		yHeightOrig=yHeight;
		currentEnergyLevel=energyLevel;
	}

	public virtual void setAnimState(Enemy_BouncingBlob_Base.animStates inputAnimState){
		switch (inputAnimState) {
		case Enemy_BouncingBlob_Base.animStates.isIdle:
			SpriteHelper.playClip(animator,"Acid_Idle");
			break;
		case Enemy_BouncingBlob_Base.animStates.isHit:
			// Attack, Assbomb, FlyingUp and death all take priority over the hit flash.
			if(animator.IsPlaying("Attack")==false && animator.IsPlaying("Assbomb")==false && animator.IsPlaying("FlyingUp")==false && isDead==false){
				// A hit already playing restarts from 0 without calling getOrigClip, so the saved
				// bounce time is kept.
				if(animator.CurrentClip.name=="BouncingBlob_Stage"+currentStage.ToString()+"_Hit"){
					animator.Stop();
					animator.PlayFrom(0f);
				}else{
					getOrigClip();
					SpriteHelper.playClip(animator,"BouncingBlob_Stage"+currentStage.ToString()+"_Hit");
					// One-shot handler: it resumes the bounce clip at origClipTime, then removes
					// itself.
					animator.AnimationCompleted=(A_1,A_2) => {
						setOrigClip();
						animator.AnimationCompleted=null;
					};
				}
			}
			break;
		case Enemy_BouncingBlob_Base.animStates.isBouncingOnFloorCeiling:
			if(spawnBulletsIsAnimTriggered==true){
				SpriteHelper.playClip(animator,"Assbomb");
			}else{
				// Resumes at the saved time. After switchToBounceState that time is 0.
				animator.PlayFrom("BouncingBlob_Stage"+currentStage.ToString()+"_Bounce", origClipTime);
			}
			break;
		case Enemy_BouncingBlob_Base.animStates.isBouncingOnWall:
			break;
		case Enemy_BouncingBlob_Base.animStates.isAttacking:
			getOrigClip();
			SpriteHelper.playClip(animator,"Attack");
			break;
		case Enemy_BouncingBlob_Base.animStates.isFlyingUp:
			SpriteHelper.playClip(animator,"FlyingUp");
			break;
		case Enemy_BouncingBlob_Base.animStates.isFlyingDown:
			SpriteHelper.playClip(animator,"Assbomb");
			break;
		case Enemy_BouncingBlob_Base.animStates.isAnticipating:
			SpriteHelper.playClip(animator,"Attack_Anticipate");
			break;
		}
	}

	/// <summary>
	/// Skips saving while a hit clip plays, so a hit clip's time never replaces the bounce time.
	/// </summary>
	private void getOrigClip(){
		if(animator.IsPlaying("Acid_Hit")==false && animator.CurrentClip.name.Contains("Hit")==false){
			origClipTime=animator.ClipTimeSeconds;
		}
	}

	
	private void setOrigClip(){
		animator.PlayFrom("BouncingBlob_Stage"+currentStage.ToString()+"_Bounce", origClipTime);
	}

	/// <summary>
	/// Only arms a handler. The idle clip plays once the current clip completes.
	/// </summary>
	public virtual void resetAnimToIdle(){
		animator.AnimationCompleted=(A_1,A_2) => {
			setAnimState(Enemy_BouncingBlob_Base.animStates.isIdle);
			animator.AnimationCompleted=null;
		};
	}

	/// <summary>
	/// Only the sign is used, and 0 leaves the scale unchanged.
	/// </summary>
	public void setSpriteDir(bool isInitialDir=false){
		if(isInitialDir==true){
			if(initialXDir<0)
				animator.Sprite.scale=new Vector3(-1f,1.0f,1.0f);
			if(initialXDir>0)
				animator.Sprite.scale=new Vector3(1.0f,1.0f,1.0f);
		}else{
			if(xDir<0)
				animator.Sprite.scale=new Vector3(-1f,1.0f,1.0f);
			if(xDir>0)
				animator.Sprite.scale=new Vector3(1.0f,1.0f,1.0f);
		}
	}

	/// <summary>
	/// Destroys the blob without spawning score or powerups.
	/// </summary>
	private void callDestroyOnGround(){
		if(audioDie!=null){
			SoundManager.Instance.playSoundSFX(audioDie,false,0.0f,transform.position);
		}
		if(groundContactTrans!=null){
			Transform trans=PoolManager.Pools["effects"].Spawn(groundContactTrans,animator.transform.position,Quaternion.identity);
			float scaleValue=Random.Range(0.8f,1.2f);
			trans.localScale=new Vector3(scaleValue,scaleValue,scaleValue);
		}
		callEnemyDestruction(false,false,null);
	}
	
	public override void bounceOffGround(Collider coll){
		if(isInsidePortal==false && isDead==false){

			hadBeenFrozen=false;
			if(destroyOnGround==true){
				if(gameObject.name.Contains("chest")){
					if(coll.tag=="floor"){
						callDestroyOnGround();
					}
				}else{
					callDestroyOnGround();
				}
			}else{
				
				// Random.Range with floats includes both ends.
				yHeight=yHeightOrig+Random.Range(0,yHeightOrig*randomBounceHeightMult);

				checkIfSquashed();
				if(currentBounceMode==Enemy_BouncingBlob_Base.bounceModes.upDown)
					xDir=0;
				
				if(currentBounceMode==Enemy_BouncingBlob_Base.bounceModes.normal){
					if(canSmashThroughPlatform==true && coll.tag=="platform"){
						FloatingPlatformBehaviour plaformScript=coll.gameObject.GetComponent<FloatingPlatformBehaviour>();
						plaformScript.destroyPlatform();
					}else{
						// A scale.x of exactly 0 passes both tests and ends with xDir 1.
						if(animator.Sprite.scale.x<=0)
							xDir=-1;
						if(animator.Sprite.scale.x>=0)
							xDir=1;
					}
				}
				if(currentBounceMode==Enemy_BouncingBlob_Base.bounceModes.leftRight){
					if(hasBounced==false){
						xDir=initialXDir;
					}else{
						// The blob reverses only when both sides are more than 200 units from a
						// wall or platform. Otherwise it keeps its direction.
						float leftDist=getCollDist(transform.position,Vector3.left,new string[] { "wall","platform" } );
						float rightDist=getCollDist(transform.position,Vector3.right,new string[] { "wall","platform" } );
						if(leftDist>200 && rightDist>200){
							if(xDir<0){
								xDir=1;
							}else{
								xDir=-1;
							}
						}
					}
				}
				if(currentBounceMode==Enemy_BouncingBlob_Base.bounceModes.random){
					if(hasBounced==false){
						xDir=initialXDir;
					}else{
						if(Random.value>0.5f){
							xDir=1;
						}else{
							xDir=-1;
						}
					}
				}

				// Smashing a platform leaves hasBounced, the facing and the state untouched.
				if(canSmashThroughPlatform==true && coll.tag=="platform"){
					return;
				}else{
					setSpriteDir();
					hasBounced=true;
					isLifting=false;

					if(audioBounce!=null){
						SoundManager.Instance.playSoundSFX(audioBounce,false,0.0f,transform.position);
					}
					if(coll.tag=="platform" || coll.tag=="protectiveBubble"){
						isBouncingOffPlatform=true;
					}else{
						isBouncingOffPlatform=false;
					}

					switchToBounceState();

					if(bounceEffect!=null){
						string[] collTags = new string[] { "platform", "floor"  };
						Vector3 spawnPosStart=new Vector3(transform.position.x,this.transform.position.y,transform.position.z);
						// Places the effect at the nearest platform or floor hit below the blob.
						Vector3 yFoundPos=RayHelper.getClosestRayHit(spawnPosStart,Vector3.down,collTags).point;
						
						PoolManager.Pools["effects"].Spawn(bounceEffect,yFoundPos,Quaternion.identity);
					}
				}
			}
		}
	}

	/// <summary>
	/// The variant whose name contains "Enemy_BouncingBlob_upDown_shootBlobs" gets its own bounce
	/// state. All others use the generic one unless the bounce is anim-triggered.
	/// </summary>
	public virtual void switchToBounceState(){
		if(spawnBulletsIsAnimTriggered){
			origClipTime=0;
			fsmManagerScript.changeState<State_Blob_isBouncing_FlyAttack>();
		}else{
			origClipTime=0;
			if(gameObject.name.Contains("Enemy_BouncingBlob_upDown_shootBlobs")==true){
				fsmManagerScript.changeState<State_Blob_isBouncing_upDown_shoot>();
			}else{
				fsmManagerScript.changeState<State_Blob_isBouncing>();
			}
		}
	}

	private bool foundFloatingPlatform(Collider coll){
		FloatingPlatformBehaviour plaformScript=coll.gameObject.GetComponent<FloatingPlatformBehaviour>();
		if(plaformScript==null){
			return false;
		}else{
			return true;
		}
	}

	/// <summary>
	/// Ignored while inside a portal or in the dead state.
	/// </summary>
	public override void bounceOffWall(Collider coll){
		if(isInsidePortal==false && fsmManagerScript.currentState.GetType()!= typeof(State_Blob_isDead)){
			if(coll.tag=="platform" && canSmashThroughPlatform==true && foundFloatingPlatform(coll)==true){
				FloatingPlatformBehaviour plaformScript=coll.gameObject.GetComponent<FloatingPlatformBehaviour>();
				plaformScript.destroyPlatform();
			}else{
				// A diagonalChilds blob still in its init state after a split resolves here:
				// rising switches it to bouncing, falling is handled as a roof hit.
				if(gameObject.name.Contains("diagonalChilds")==true && hasBeenSplitted==true && fsmManagerScript.currentState.GetType()==typeof(State_Blob_init)){
					//prevent glitch with initspawndir but no sidelook!
					if(currentVelocity.y>=0){
						fsmManagerScript.changeState<State_Blob_isBouncing>();
					}else{
						bounceOffRoof(coll);
					}
				}

				checkIfSquashed();

				float leftDist=getCollDist(transform.position,Vector3.left,new string[] { "wall","platform","protectiveBubble" } );
				float rightDist=getCollDist(transform.position,Vector3.right,new string[] { "wall","platform","protectiveBubble" } );
				// With extents.x 52 the threshold is 26+150=176. If either side is closer than
				// that, the blob heads toward the farther side.
				if(leftDist<colliderObj.GetComponent<Collider>().bounds.extents.x/2+150 || rightDist<colliderObj.GetComponent<Collider>().bounds.extents.x/2+150){
					if(leftDist>rightDist){
						xDir=-1;
					}else{
						xDir=1;
					}
				}
				setSpriteDir();
				setAnimState(animStates.isBouncingOnWall);
			}
		}
	}
	
	/// <summary>
	/// A bullet collider does damage only when its player's weapon is railGun and railGunCanHit is
	/// true. A protectiveBubble always hits.
	/// </summary>
	public override void bounceOffBullet(Collider coll){

		if(isDead==false && isInvincible==false && isInsidePortal==false && fsmManagerScript.currentState.GetType()!= typeof(State_Blob_isDead)){
			if(coll.gameObject.tag!="protectiveBubble"){
				HarryController activeHarry=LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll);
				if(activeHarry.currentWeaponType==HarryController.weaponTypes.railGun && railGunCanHit==true){
					bulletHit(coll);
				}
			}else{
				bulletHit(coll);
			}

			// In normal mode a bullet resets xDir to ±1 from the facing, after any side push from
			// liftUpEnemy.
			if(currentBounceMode==Enemy_BouncingBlob_Base.bounceModes.normal && bulletCanPushEnemyToSide==true){
				//change
				if(animator.Sprite.scale.x<=0)
					xDir=-1;
				if(animator.Sprite.scale.x>=0)
					xDir=1;
			}
		}
	}
	
	public override void bounceOffRoof(Collider coll){
		if(isInsidePortal==false && fsmManagerScript.currentState.GetType()!= typeof(State_Blob_isDead)){
			if(coll.tag=="platform" && canSmashThroughPlatform==true && foundFloatingPlatform(coll)==true){
				FloatingPlatformBehaviour plaformScript=coll.gameObject.GetComponent<FloatingPlatformBehaviour>();
				plaformScript.destroyPlatform();
			}else{

				// Jumps the clip to frame 11, then sends the blob 1800 below along roofHitGraph.
				animator.PlayFromFrame(11);
				isAimingForRoofPos=false;
				isLifting=false;
				// Only this exact object name falls back with 3.5 times the vertical speed.
				if(gameObject.name=="Enemy_BouncingBlob_shootBlobsOnApex"){
					currentYSpeed=3.5f*ySpeed;
					setMotionSpeedGraph(transform.position.y-1800,roofHitGraph);
				}else{
					currentYSpeed=ySpeed;
					setMotionSpeedGraph(transform.position.y-1800,roofHitGraph);
				}
				if(currentBounceMode!=Enemy_BouncingBlob_Base.bounceModes.upDown && gameObject.name.Contains("diagonalChilds")==true){
					//change
					if(animator.Sprite.scale.x<=0)
						xDir=-1;
					if(animator.Sprite.scale.x>=0)
						xDir=1;
				}
				moveToCollider(Vector3.up,collTagsForTop,colliderObj.GetComponent<Collider>().bounds.extents.y,coll);
			}
		}
	}

	/// <summary>
	/// Called with forceLiftup false, the blob lifts only while falling. The default of true lifts
	/// it regardless.
	/// </summary>
	public virtual void liftUpEnemy(float multiplier=1,bool forceLiftup=true){
		if(isInsidePortal==false && bulletCanLiftEnemy==true){
			if(currentBounceMode==Enemy_BouncingBlob_Base.bounceModes.normal){
				if(Mathf.Abs(xDir)<0.3f){
					xDir*=bulletHitSidePush;
				}
				if(changeRandomDirectionOnHit==true && Random.value>0.5f){
					xDir*=-1;
				}
			}
			
			if(currentVelocity.y<0 || forceLiftup==true){
				isLifting=true;
				currentYSpeed=bulletHitSpeedMult*ySpeed;
				// Target is 1200 below, and setMotionSpeedGraph then rescales the speed set just
				// above.
				setMotionSpeedGraph(transform.position.y-1200,bulletHitGraph);
			}
		}
	}
	
	/// <summary>
	/// Only a hit that drains the energy destroys the blob. Any other hit lifts, flashes, animates
	/// and plays sound.
	/// </summary>
	public override void bulletHit(Collider coll){
		if(isInvincible==false && isDead==false && isInsidePortal==false){
			updateEnergyLevel(coll);
			if(currentEnergyLevel<=0){
				callEnemyDestruction(true,true,LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll));

				if(LevelManager.Instance.freezeIsOn==false){
					if(audioDie!=null){
						SoundManager.Instance.playSoundSFX(audioDie,false,0.5f,transform.position);
					}
					if(gameObject.name.Contains("Boss_01_BouncingBlob") || gameObject.name.Contains("Enemy_BouncingBlob_shootRadialOnApex_elite_Bomb")){ // scripted boss
						Transform temp=PoolManager.Pools["effects"].Spawn(deathPopTrans,animator.transform.position,Quaternion.identity);
					}
				}
			}else{

				if (spawnCoinsPerHit >0) {
					spawnCoin(spawnCoinsPerHit);
				}
				
				if(LevelManager.Instance.freezeIsOn==false && spawnBlobsAtHit==true){
					// spawnBlobsAtStage of 0 or below allows a spawn at any stage.
					if(currentStage==spawnBlobsAtStage || spawnBlobsAtStage<=0){
						StartCoroutine(spawnBlobAfter());
					}
				}
				// forceLiftup false, so only a falling blob is pushed up.
				liftUpEnemy(1,false);
				StartCoroutine(this.flashEnemy(animator));
				playEffectsHit();
				playHitAnim();
				if(LevelManager.Instance.freezeIsOn==false){
					if(audioHit!=null){
						SoundManager.Instance.playSoundSFX(audioHit,false,0.5f,transform.position);
					}
				}else{
					if(audioFreezeHit!=null){
						SoundManager.Instance.playSoundSFX(audioFreezeHit,false,0.5f,transform.position);
					}
				}
			}
		}
	}

	/// <summary>
	/// The effect appears first. The blob follows 0.075 s later at the top of this collider, 10
	/// nearer on z.
	/// </summary>
	private IEnumerator spawnBlobAfter(){
		Vector3 spawnPos=new Vector3(transform.position.x,colliderObj.GetComponent<Collider>().bounds.max.y,transform.position.z-10);
		if(spawnBlobsEffect!=null){
			PoolManager.Pools["effects"].Spawn(spawnBlobsEffect,new Vector3(spawnPos.x,spawnPos.y+spawnBlobEffectYOffset,spawnPos.z),Quaternion.identity);
		}
		yield return new WaitForSeconds(0.075f);
		Enemy_BouncingBlob_Base tempBlob=PoolManager.Pools["enemies"].Spawn(spawnBlobsAtHitPrefab,new Vector3(spawnPos.x,spawnPos.y+spawnBlobYOffset,spawnPos.z),Quaternion.identity).GetComponent<Enemy_BouncingBlob_Base>();

		if(SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun){
			tempBlob.StartCoroutine(tempBlob.turnInvincibleFor());
		}

		tempBlob.hasBeenSplitted=true;
		// Passing false as spawnedFromPortal keeps the hasBeenSplitted set above.
		tempBlob.initialize(new Vector3(1,1,1),spawnBlobsAtHitStageSize,false);
		tempBlob.hasBounced=true;
		tempBlob.setAnimState(animStates.isBouncingOnFloorCeiling);
		tempBlob.animator.PlayFromFrame(0);
		
		// The speed is set before setMotionSpeedGraph because that method scales the current
		// value.
		tempBlob.currentYSpeed=tempBlob.ySpeed*splitSpeedMult;
		tempBlob.setMotionSpeedGraph(transform.position.y-1200,tempBlob.splitGraph);

		
		// Sides alternate from hit to hit. The first spawn goes left and toggles the field to 1,
		// the next goes right. A parent facing left (scale.x -1) gives the first child xDir from
		// -1 to -0.5, times the forward multiplier.
		if(spawnBlobAtHitSpawnDir==-1){
			if(animator.Sprite.scale.x==spawnBlobAtHitSpawnDir){
				tempBlob.xDir=Random.Range(-spawnBlobsSplitRangeMax,-spawnBlobsSplitRangeMin)*spawnBlobsSplitForwardMult;
			}else{
				tempBlob.xDir=Random.Range(-spawnBlobsSplitRangeMax,-spawnBlobsSplitRangeMin);
			}
			spawnBlobAtHitSpawnDir=1;
		}else{
			if(animator.Sprite.scale.x==spawnBlobAtHitSpawnDir){
				tempBlob.xDir=Random.Range(spawnBlobsSplitRangeMin,spawnBlobsSplitRangeMax)*spawnBlobsSplitForwardMult;
			}else{
				tempBlob.xDir=Random.Range(spawnBlobsSplitRangeMin,spawnBlobsSplitRangeMax);
			}
			spawnBlobAtHitSpawnDir=-1;
		}
		
		tempBlob.setSpriteDir();
	}

	public override void playHitAnim(){
		setAnimState(Enemy_BouncingBlob_Base.animStates.isHit);
	}
	
	public override void callEnemyDestruction(bool canSpawnScore, bool canSpawnPowerups, HarryController inputHarryCtrlScript){
		if(currentBounceIdleSound!=null){
			SoundManager.Instance.despawnSound(currentBounceIdleSound,"soundsSFX");
			currentBounceIdleSound=null;
		}
		// Releases the looped sound, then splits a stage above 1 into stage-1 children, e.g. stage
		// 3 into two stage-2 blobs. No split happens while the smoke or cheering GUI state is
		// shown.
		if(currentStage > 1 && splitInto>0){

			if(GameManager.Instance.currentGameMode == GameManager.gameMode.arcade && UIManager.Instance.fsmManager.currentState.GetType() != typeof(State_GUI_showingSmoke)){
				splitBlob(currentStage-1);
			}
			if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless && UIManager.Instance.fsmManager.currentState.GetType() != typeof(State_GUI_endless_showingCheering)){
				splitBlob(currentStage-1);
			}
		}else{
			hasBounced=false;
		}
		
		base.callEnemyDestruction(canSpawnScore,canSpawnPowerups,inputHarryCtrlScript);
	}
	
	public override void callDeathState(){
	}
	
	/// <summary>
	/// Tints grey for 0.2 s, then restores colorTint.
	/// </summary>
	public override IEnumerator flashEnemy(tk2dSpriteAnimator inputAnimator=null){
		inputAnimator.Sprite.color=new Color(0.35f,0.35f,0.35f,1);
		yield return new WaitForSeconds(0.2f);
		inputAnimator.Sprite.color=colorTint;
	}
	
	public override void playDeathAnim(){

		if(gameObject.name.Contains("chest") && LevelManager.Instance.freezeIsOn==false){
			Transform temp=PoolManager.Pools["effects"].Spawn(deathPopTrans,animator.transform.position,Quaternion.identity);
		}

		playDeathSound();
		if(LevelManager.Instance.freezeIsOn==false && destroyOnGround==false){
			Transform tempObj=PoolManager.Pools["effects"].Spawn(deathPopTrans,animator.transform.position,Quaternion.identity);
			// Stage 1 gets a pop scaled 0.3, stage 4 one at full size.
			switch (currentStage) {
			case 1:
				tempObj.localScale=new Vector3(0.3f,0.3f,0.3f);
				break;
			case 2:
				tempObj.localScale=new Vector3(0.5f,0.5f,0.5f);
				break;
			case 3:
				tempObj.localScale=new Vector3(0.75f,0.75f,0.75f);
				break;
			case 4:
				tempObj.localScale=new Vector3(1.0f,1.0f,1.0f);
				break;
			}
		}
		destroyEnemy();
	}

	public virtual void splitBlob(int stageLevel){
		if(spawnBlobsAtSplit){
			shotBlobs(stageLevel);
		}else{
			spawnBlobs(stageLevel);
		}
	}

	/// <summary>
	/// Only the spawner named "blobSpawnCtrl_split" is configured and fired. The rest are only
	/// activated.
	/// </summary>
	private void shotBlobs(int stageLevel){
		foreach (EnemyBulletSpawner spawner in blobSpawnerScripts) {
			spawner.gameObject.SetActive(true);
			if(spawner.gameObject.name=="blobSpawnCtrl_split"){
				spawner.spawnRate=0;
				spawner.bulletsToSpawn=1;
				spawner.bulletsSpeed=200;
				spawner.bulletsDamage=1;
				spawner.initBulletShoot(true);
			}
		}
	}

	private void spawnBlobs(int stageLevel){
		float initialXspawnOffset=-1;
		float xspawnOffset=0;
		// Spreads xDir evenly from -1 to 1. With splitInto 3 the step is 1 and the children get
		// -1, 0, 1. With 2 they get -1 and 1.
		xspawnOffset=2f/(splitInto-1);
		for (int i = 0; i < splitInto; i++) {
			Enemy_BouncingBlob_Base tempBlob=null;
			
			if(forceSplitIntoCustomBlob==null){
				tempBlob=PoolManager.Pools["enemies"].Spawn(thisPrefabTrans,this.transform.position,Quaternion.identity).GetComponent<Enemy_BouncingBlob_Base>();
			}else{
				tempBlob=PoolManager.Pools["enemies"].Spawn(forceSplitIntoCustomBlob,this.transform.position,Quaternion.identity).GetComponent<Enemy_BouncingBlob_Base>();
			}

			if(SettingsManager.Instance.currentWeaponType == SettingsManager.weaponTypes.railGun){
				tempBlob.StartCoroutine(tempBlob.turnInvincibleFor());
			}

			tempBlob.hasBeenSplitted=true;
			if(forceSplitTo<=0){
				tempBlob.initialize(new Vector3(1,1,1),stageLevel,false);
			}else{
				tempBlob.initialize(new Vector3(1,1,1),forceSplitTo,false);
			}
			tempBlob.hasBounced=true;

			tempBlob.currentYSpeed=tempBlob.ySpeed*splitSpeedMult;
			// Children fall toward 1800 below along the stage's split curve.
			tempBlob.setMotionSpeedGraph(transform.position.y-1800,tempBlob.splitGraph);

			if(splitDistance<=0){
				tempBlob.xDir=initialXspawnOffset*splitSideMultiplier;
				tempBlob.xDir*=splitSideMultiplier;
				initialXspawnOffset=initialXspawnOffset+xspawnOffset;
			}else{

				string[] collTags = new string[] { "roof"  };
				Vector3 spawnPosStart=new Vector3(transform.position.x,this.transform.position.y,transform.position.z);
				Vector3 yFoundPos=RayHelper.getClosestRayHit(spawnPosStart,Vector3.up,collTags).point;

				// The targets start splitDistance*splitInto/2 left of the roof hit and are 500
				// above it. With 2 children and 300 spacing the offsets are -300 and 0.
				Vector3 roofTargetPos=new Vector3(yFoundPos.x-splitDistance*(splitInto/2f)+splitDistance*i,yFoundPos.y+500,yFoundPos.z);
				Vector3 moveDirection=(roofTargetPos-transform.position).normalized;
				tempBlob.xDir=moveDirection.x;
				tempBlob.isAimingForRoofPos=true;
				tempBlob.aimRoofPos=roofTargetPos;
				tempBlob.aimSourcePos=transform.position;
			}
			// Clears completion handlers that the pooled instance may still hold, so the restarted
			// bounce clip isn't redirected.
			tempBlob.animator.AnimationCompleted=null;
			tempBlob.animator.Stop();
			tempBlob.setAnimState(animStates.isBouncingOnFloorCeiling);
			tempBlob.animator.PlayFrom(0f);
			tempBlob.setSpriteDir();
		}
	}

	/// <summary>
	/// Blocks bounceOffBullet's railGun path on a new blob for 0.3 s.
	/// </summary>
	public IEnumerator turnInvincibleFor(){
		railGunCanHit=false;
		yield return new WaitForSeconds(0.3f);
		railGunCanHit=true;
	}

	/// <summary>
	/// The range is fixed world coordinates: x between -830 and 2000, y between -30 and 900, ends
	/// excluded.
	/// </summary>
	public bool isInsideStage(){
		bool isInsideScreen=false;
		if(transform.position.x>-830 && transform.position.x<2000 && transform.position.y<900 && transform.position.y>-30){
			isInsideScreen=true;
		}
		return isInsideScreen;
	}
	
	/// <summary>
	/// Steps by fixedDeltaTime, so it expects one call per physics step. With xDir 1, xSpeed 350
	/// and a step of 0.02 the blob moves 7 units.
	/// </summary>
	public void moveAlongX(){
		transform.position=new Vector3(transform.position.x+xDir*xSpeed*Time.fixedDeltaTime,this.transform.position.y,transform.position.z);
	}
	
	/// <summary>
	/// The curve's value blends source Y to target Y: 0 gives the source, 1 the target.
	/// </summary>
	public void moveAlongY(){
		float xNew2=transform.position.y;
		currentLerpValueY+=Time.fixedDeltaTime*currentYSpeed;
		xNew2=currentYSourcePos.y+(currentYTargetPos.y-currentYSourcePos.y)*currentYGraph.Evaluate(currentLerpValueY);

		transform.position=new Vector3(transform.position.x, xNew2, transform.position.z) ;	
	}

	public void calcGravity(){
	}

	/// <summary>
	/// Restarts the vertical curve from the current position toward inputHeight. The caller's
	/// currentYSpeed is scaled by yHeight over the distance to the target. With 0.6, yHeight 1100
	/// and a 1200 fall, the speed becomes 0.55, and progress reaches 1 after about 1.8 s. The
	/// callers shown always pass a target 1200 or 1800 below, so the distance is never zero.
	/// </summary>
	public void setMotionSpeedGraph(float inputHeight,AnimationCurve inputGraph){

		currentYSourcePos=transform.position;
		currentYTargetPos=new Vector3(transform.position.x,inputHeight,transform.position.z);

		currentYSpeed=currentYSpeed*(yHeight/Mathf.Abs(currentYSourcePos.y-currentYTargetPos.y));

		currentLerpValueY=0;

		currentYGraph = inputGraph;

	}

}
