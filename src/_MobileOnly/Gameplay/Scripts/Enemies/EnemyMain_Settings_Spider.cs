/*
 * Runs a spider enemy: it spawns it out of a portal after a delay, reels its tongue rope in every
 * frame, maps animation states to sprite clips, and handles hits, death and despawning. initialize
 * hides the sprite and collider at the portal, and startInitAfter then waits waitingTime times
 * counter before it enables the animator and state machine. Update shortens the rope until it is
 * 50 or less and then switches to the eating state. bulletHit and Update share canRetractTongue,
 * so a hit that does not kill pauses reeling for stopRetractionOnHitFor seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyMain_Settings_Spider : EnemyMain_Settings_Base {
	//this is the main script for a specific enemy - the settings part !!!
	//this is the "infoHolder" script
		
	//references
	public tk2dSpriteAnimator slimeChomp;
	public Transform slimeHit;
	public Transform tongueTransPrefab;
	public AudioSource audioFootsteps;
	public AudioSource audioPullupTongue;
	public AudioSource audioEatScientist;
	public AudioSource audioSquashed;

	public enum animStates{
		isWalking,
		isIdle,
		isSpawning,
		isHit,
		isOpenMouth,
		isOpenMouthHit,
		isEatingScientist,
		isChomping,
		isWalkChomping,
		isDying,
		isSquashed,
		isLooking,
	}
	[HideInInspector]public animStates currentAnimState;
	[HideInInspector]public EnemyMain_Move_Spider spiderMoveScript;
	public bool tongueIsOut;
	[HideInInspector]public RopeCreator ropeScript;
	[HideInInspector]public Scientist_Base caughtScientist;
	[HideInInspector]public EnemyMain_Tongue_Spider tongueScript;
	/// <summary>
	/// Passed to contractRope on every frame that the tongue is out, the rope is longer than 50 and
	/// reeling isn't paused.
	/// </summary>
	public float tongueRetractionSpeed = 2000.0f;
	public float stopRetractionOnHitFor = 1.0f;
	[HideInInspector]public AudioSource currentPullUpSound;
	public float droppingSpeed = 20.0f;
	public float droppingSpeedMult = 1.02f;
	
	//private
	float spiderStartOffset;
	Transform portalTrans;
	Transform leftSpawnPos;
	Transform rightSpawnPos;
	/// <summary>
	/// Set false by stopRetractingTongueFor. While it is false the rope stops shortening, but the
	/// switch to eating can still fire once the rope reaches 50 or less.
	/// </summary>
	private bool canRetractTongue = true;

	
	//---------- INITIALIZATION ---------------
	
	public override void Awake ()
	{
		base.Awake ();
		spiderMoveScript = GetComponent<EnemyMain_Move_Spider>();
	}
		
	public override void OnSpawned ()
	{
		base.OnSpawned();
		SpriteHelper.playClip(animator,"Spawn");
		animator.Play();
	}
	
	/// <summary>
	/// inputPortalTrans is read at once, so it must not be null despite its default. Example:
	/// waitingTime 0.5 and counter 3 give a 1.5 second delay.
	/// </summary>
	public void initialize(PortalSpawner portalScript,Transform inputPortalTrans=null,Transform inputLeftSpawnPos=null, Transform inputRightSpawnPos=null, float waitingTime = 0, int counter = 1)
	{
		colliderObj.GetComponent<Collider>().enabled=false;
		animator.gameObject.SetActive(false);
		colliderObj.transform.position = inputPortalTrans.position;
		portalTrans = inputPortalTrans;
		leftSpawnPos = inputLeftSpawnPos;
		rightSpawnPos = inputRightSpawnPos;
		StartCoroutine (startInitAfter(waitingTime*(float)counter));
	}
	
	IEnumerator startInitAfter(float waitingTime){
		// Runs before the wait, using the portal and spawn positions that initialize has just
		// stored.
		spiderMoveScript.calcSpawnOffset (portalTrans,leftSpawnPos,rightSpawnPos);
		yield return new WaitForSeconds(waitingTime);
		animator.gameObject.SetActive(true);
		fsmManagerScript.gameObject.SetActive(true);
		// Needs an object tagged splineCurveSpider in the scene.
		spiderMoveScript.mainCurve=GameObject.FindGameObjectWithTag("splineCurveSpider").GetComponent<SplineExtension>();
	}
	//
	
	//---------- UPDATE ---------------
	
	public override void Update ()
	{			
		base.Update ();
		// While freeze is on, the rope neither shortens nor triggers eating.
		if (tongueIsOut && ropeScript!=null && !LevelManager.Instance.freezeIsOn) {
			float ropeLength = ropeScript.getRopeLength();
			// A rope of 120 keeps shortening. Once it is 50 or less, tongueIsOut is cleared, so
			// the change to the eating state fires only once.
			if(ropeLength>50){
				if(canRetractTongue){
					ropeScript.contractRope(tongueRetractionSpeed);
				}
			}else{
				
				tongueIsOut = false;
				fsmManagerScript.changeState<State_Spider_isEatingScientist>();
			}
		}
	}
	//
	
	//---------- ANIMATION ---------------
	public void setAnimState(animStates newAnimState){
		
		switch (newAnimState) {
		case animStates.isSpawning:
			SpriteHelper.playClip(animator,"Spawn");
			break;
		case animStates.isWalking:
			SpriteHelper.playClip(animator,"WalK");
			// Assigned rather than added, so this replaces any earlier event handler and plays a
			// footstep on each event of the walk clip.
			animator.AnimationEventTriggered = callFootstepSound;
			break;
		case animStates.isIdle:
			SpriteHelper.playClip(animator,"Idle");
			break;
		case animStates.isDying:
			SpriteHelper.playClip(animator,"Dead");
			break;
		case animStates.isSquashed:
			SpriteHelper.playClip(animator,"Explode");
			// The handler clears itself so that later clips on this animator don't despawn the
			// enemy again.
			animator.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) 
			{
				destroyEnemy();
				animator.AnimationCompleted = null;
			};
			break;
		case animStates.isLooking:
			SpriteHelper.playClip(animator,"Look");
			break;
		case animStates.isChomping:
			SpriteHelper.playClip(animator,"Chomp");
			break;
		case animStates.isWalkChomping:
			SpriteHelper.playClip(animator,"OpenMouth_Walk");
			animator.AnimationEventTriggered = callFootstepSound;
			break;
		case animStates.isEatingScientist:
			SpriteHelper.playClip(animator,"EatScientist");
			break;	
		case animStates.isHit:
			// The hit clip is skipped while a scientist is held or eaten, so a hit doesn't cut
			// eating short. After the hit clip ends, the spider goes back to walking.
			if(caughtScientist==null && !animator.IsPlaying("EatScientist")){
				SpriteHelper.playClip(animator,"Hit");
				animator.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) 
				{ 
					setAnimState(EnemyMain_Settings_Spider.animStates.isWalking);
					animator.AnimationCompleted = null;
				};
			}
			break;	
		}	
	}
	
	private void callFootstepSound(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip, int frameNo){
		SoundManager.Instance.playSoundSFX(audioFootsteps,false,0.0f,transform.position);
	}

	

	//---------- Spider ---------------
	public void deleteTongue(){
		
		// Releases the held scientist by unparenting it and clearing its target flag.
		if (caughtScientist != null) {
			caughtScientist.transform.parent = null;
            if(caughtScientist.targetScript != null){
				caughtScientist.targetScript.targetFoundByScientist = false;
            	caughtScientist.transform.parent = null;
            }
			caughtScientist = null;
		}
		if (tongueScript != null) {
			tongueScript.turnOnDeathPops();
			if(tongueScript.tongueStart.gameObject!=null){
				Destroy(tongueScript.tongueStart.gameObject);
			}
			if(tongueScript.gameObject != null){
				Destroy(tongueScript.gameObject);
			}
			// Unity's Destroy takes effect at the end of the frame, so tongueScript can still be
			// called here.
			tongueScript.deleteRope();
			tongueScript = null;
		}
	}

		//---------------------------------------
	
	//---------- COLLISION CHECKING ---------------
	public override void bulletHit(Collider coll){
    	updateEnergyLevel (coll);
		// Energy is updated before this check. Once isDead is set, later hits trigger nothing
		// more.
		if (!isDead) {
			if (currentEnergyLevel <= 0.0f) {
				SoundManager.Instance.playSoundSFX(audioDie,false,0.0f,transform.position);
				isDead = true;
				fsmManagerScript.changeState<State_Spider_isDropping>();
				updateScore(LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll));
				spawnPowerups ();

				// Meat chunks spawn only when freeze is off. With freeze on, unfreeze effects
				// spawn instead.
				if (!LevelManager.Instance.freezeIsOn) {
					spawnMeatChunks();

				}

				if (LevelManager.Instance.freezeIsOn) {
					PathologicalGames.PoolManager.Pools ["effects"].Spawn (unFreezeHitTrans, animator.transform.position, Quaternion.identity);
					PathologicalGames.PoolManager.Pools ["effects"].Spawn (unFreezeChunkTrans, animator.transform.position, Quaternion.identity);
				}

			} else {
				SoundManager.Instance.playSoundSFX(audioHit,false,0.0f,transform.position);
				StartCoroutine(stopRetractingTongueFor());
				StartCoroutine(flashEnemy (animator));
				playHitAnim();
				playEffectsHit ();
			}
		}

	}

	/// <summary>
	/// Each hit starts its own coroutine, and the first one to finish turns reeling back on. Hits
	/// at 0 s and 0.5 s with a 1 s pause resume reeling at 1.0 s, not 1.5 s.
	/// </summary>
	IEnumerator stopRetractingTongueFor(){
		canRetractTongue = false;
		yield return new WaitForSeconds (stopRetractionOnHitFor);
		canRetractTongue = true;
	}

	public override void playHitAnim(){
		setAnimState(animStates.isHit);
	}
	
	public override void playEffectsHit(){
		base.playEffectsHit ();
		// The slime is placed 50 units below the sprite and 5 units lower on z.
		PathologicalGames.PoolManager.Pools["effects"].Spawn(slimeHit,new Vector3(animator.transform.position.x,animator.transform.position.y-50,animator.transform.position.z-5),Quaternion.identity);
	}
	//
	
	//---------- DESTROY ---------------
	
	public override void destroyEnemy(){
		// Despawns only while the enemy is active, so a repeated call doesn't despawn it twice.
		if (transform.gameObject.activeSelf) {
			PathologicalGames.PoolManager.Pools ["enemies"].Despawn (transform);


		}

	}
	//
	public override void callOutOfTimeDestruction(){
		// Timeout death follows the same path as a lethal hit, but with no death sound and no
		// score.
		isDead = true;
		fsmManagerScript.changeState<State_Spider_isDropping>();
		spawnPowerups ();
		if (!LevelManager.Instance.freezeIsOn) {
			spawnMeatChunks();

		}
		
		if (LevelManager.Instance.freezeIsOn) {
			PathologicalGames.PoolManager.Pools ["effects"].Spawn (unFreezeHitTrans, animator.transform.position, Quaternion.identity);
			PathologicalGames.PoolManager.Pools ["effects"].Spawn (unFreezeChunkTrans, animator.transform.position, Quaternion.identity);
		}
			
	}
	
	//
}
