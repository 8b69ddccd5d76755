/*
 * Runs the laser attack. Activation keeps the enemy moving along its path the way it faces and
 * plays a charge sound and the anticipation clip; when that clip ends, it turns on and aims the
 * laser spawner and starts the release and looping laser sounds. A ray from the spawner finds the
 * first floor, platform, wall or bubble: Update moves the laser mask there and leaves marks, and
 * FixedUpdate stretches the laser collider to reach it. After a random delay it switches to
 * following, and deactivation shuts the spawner and its sound.
 */
using UnityEngine;
using System.Collections;

public class State_LaserSpitter_AttackHarry : FSM_GameState {
	
	private	EnemyMain_Settings_LaserSpitter		enemyScript;
	private	FSM_StateManager						fsmManager;
	
	private	EnemyMain_Move_GenHover				genHoverScript;
	
	private	float	laserContactRate	=	0.08f;

	/// <summary>
	/// Set to the current time when the beam starts, and pushed forward each time marks are
	/// spawned.
	/// </summary>
	private	float	laserAttackStartTime	=	0.0f;
	
	private	AudioSource		currentIdleSFX;
	
	private	string[]	objsToCheck	=	new string[4]{"floor", "platform", "wall", "protectiveBubble"};
	
	private	bool			hadBeenFrozen;


	private	void	Awake(){
		enemyScript		=	transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_LaserSpitter>();
		fsmManager		=	transform.parent.GetComponent<FSM_StateManager>();
	}

	private	void	FixedUpdate(){

		RaycastHit	hitUp		=	RayHelper.getClosestRayHit(new Vector3(enemyScript.spawnScript.transform.position.x, enemyScript.spawnScript.transform.position.y, enemyScript.spawnScript.transform.position.z), enemyScript.spawnScript.transform.forward, objsToCheck);

		float	dist	=	(enemyScript.laserColliderObj.position - hitUp.point).magnitude;
		// Scale grows linearly with the hit distance: 975 units gives a y scale of 1, and 1950
		// gives 2.
		float scaleFactor = dist / 975.0f;
		enemyScript.laserColliderObj.transform.localScale	=	new Vector3(1.0f, scaleFactor, 1.0f);
	}
	
	private	void	Update(){
		enemyScript.lookAtMoveDir();

		updateLaserMask();
		
		//fly SFX follow
		if(currentIdleSFX != null){
			currentIdleSFX.transform.position	=	enemyScript.transform.position;
		}
	}
	
	
	private	void	updateLaserMask(){

		RaycastHit	hitUp		=	RayHelper.getClosestRayHit(new Vector3(enemyScript.spawnScript.transform.position.x, enemyScript.spawnScript.transform.position.y, enemyScript.spawnScript.transform.position.z), enemyScript.spawnScript.transform.forward, objsToCheck);
		enemyScript.laserMask.position		=	new Vector3(hitUp.point.x, hitUp.point.y, enemyScript.laserMask.position.z);


		//spawn mark fire prefab each (laserContactRate) seconds
		if(Time.time > laserAttackStartTime+laserContactRate && enemyScript.spawnScript.gameObject.activeSelf){
			// Marks appear only once the spawner is active. Burn marks skip platforms and bubbles,
			// while fire marks spawn on any surface hit.
			if(hitUp.collider.tag != "platform" && hitUp.collider.tag != "protectiveBubble"){
				PathologicalGames.PoolManager.Pools["effects"].Spawn(enemyScript.laserMarkPrefab, new Vector3(hitUp.point.x, hitUp.point.y, enemyScript.laserMask.position.z-20), Quaternion.identity);
			}
			
			PathologicalGames.PoolManager.Pools["effects"].Spawn(enemyScript.laserMarkFirePrefab, new Vector3(hitUp.point.x, hitUp.point.y, enemyScript.laserMask.position.z-20), Quaternion.identity);
			// The next time is set one interval past now, so the test passes again after twice
			// laserContactRate. At time 1.00 with rate 0.08, the next marks come after 1.16.
			laserAttackStartTime	=	Time.time + laserContactRate;
		}
	}
	
	
	
	public	override void	onActivate(){
		hadBeenFrozen	=	false;
		
		// Copies the facing sign from the sprite's x scale, so the enemy keeps moving the way it
		// looks.
		enemyScript.moveScript.splineMover.leftRightDirection	=	enemyScript.animator.Sprite.scale.x;
		enemyScript.moveScript.splineMover.enabled	=	true;
		enemyScript.lookAtMoveDir();
		
		enemyScript.currentLaserChargeSFX	=	SoundManager.Instance.playSoundSFX(enemyScript.laserChargeSFX, false, 0.0f, enemyScript.transform.position);
		
		SpriteHelper.playClip(enemyScript.animator, "Attack_Anticipate");

		// The beam starts only when the anticipation clip completes, so laserAttackStartTime and
		// the first marks line up with it, and the charge sound is replaced by the looping idle
		// sound.
		enemyScript.animator.AnimationCompleted	=	delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b) {
			laserAttackStartTime	=	Time.time;
			enemyScript.spawnScript.gameObject.SetActive(true);
			enemyScript.spawnScript.enabled	=	true;
			
			enemyScript.spawnScript.updateAimDirection();
			
			updateLaserMask();
			
			SoundManager.Instance.playSoundSFX(enemyScript.laserAttackScreamSFX, false, 0.0f, enemyScript.transform.position);
			SoundManager.Instance.playSoundSFX(enemyScript.laserReleaseSFX, false, 0.0f, enemyScript.transform.position);
			
			enemyScript.currentLaserIdleSFX		=	SoundManager.Instance.playSoundSFX(enemyScript.laserIdleSFX, true, 0.0f, enemyScript.transform.position);
			
			if(enemyScript.currentLaserChargeSFX != null){
				SoundManager.Instance.despawnSound(enemyScript.currentLaserChargeSFX, "soundsSFX");
			}
			
			SpriteHelper.playClip(enemyScript.animator, "Attack_Idle");
			
		};
		
		StartCoroutine(callFollowHarryAfter());
	}
	
	private	IEnumerator	callFollowHarryAfter(){
		// If the freeze is on when the time is up, the switch waits frame by frame until the
		// freeze ends.
		yield return new WaitForSeconds(Random.Range(enemyScript.attackHarryForMin, enemyScript.attackHarryForMax));
		
		//if freeze is activated, don't follow Harry
		while(LevelManager.Instance.freezeIsOn){
			yield return new WaitForEndOfFrame();
		}
		
		enemyScript.fsmManagerScript.changeState<State_LaserSpitter_FollowHarry>();
	}
	
	public	override void	onDeactivate(){
		enemyScript.spawnScript.gameObject.SetActive(false);
		enemyScript.isShooting									=	false;
		enemyScript.isCharging									=	false;
		enemyScript.spawnScript.canShootBullets					=	false;
		// Resets the spawner's firing fields so the next attack starts with no bullets counted.
		enemyScript.spawnScript.bulletStartTime					=	-10.0f;
		enemyScript.spawnScript.bulletCounter					=	0;
		enemyScript.spawnScript.enabled							=	false;
		
		
		if(enemyScript.currentLaserIdleSFX != null){
			SoundManager.Instance.despawnSound(enemyScript.currentLaserIdleSFX, "soundsSFX");
		}

	}
}
