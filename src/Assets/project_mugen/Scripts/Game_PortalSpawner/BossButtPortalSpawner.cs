/*
 * Runs a portal that either spawns enemies or, when enemyToSpawnString is "Asspee", streams
 * bullets from an attached spawner. openDoor enables the trigger collider and starts an
 * anticipation clip; once the clip finishes, the portal marks itself open and starts spawning or
 * shooting. Update then watches for the end condition and calls callCloseDoor once, guarded by
 * closingDoorIsActivated. fadeOutLight disables the spawner, plays the matching end clip followed
 * by idle, and clears that guard for the next opening.
 */
using UnityEngine;
using System.Collections;

public class BossButtPortalSpawner : PortalSpawner {
	public Animation anim;
	public tk2dSpriteAnimator extraSpawnEffectAnim;
	public EnemyBulletSpawner bulletScript;
	public float peeingTime = 2f, bulletsSpawnRate = .2f, bulletSpeed = 500f;
	
	// Use this for initialization
	public override void Awake () {
		base.Awake();
		
		anim.Play("assSpawnAnim_IDLE");
	}
	
	// Update is called once per frame
	public override void Update () {
		//shut off the portal when no more enemies are left after waiting a bit
		if(portalIsOpen && enemyToSpawnString == "Asspee"){
			// Closes as soon as the pee idle clip stops playing, so that clip's length or wrap
			// mode sets how long the stream lasts.
			if(!anim.IsPlaying("assSpawnAnim_PEE_IDLE") && !closingDoorIsActivated){
				callCloseDoor();
			}
		}else if(portalIsOpen && enemyToSpawnString != "Asspee"){
			if(!portalHasEnemyInside() && !closingDoorIsActivated){
				callCloseDoor();
			}
		}
	}

	public override void openDoor(){
		//turn on the collider
		openPortalTrigger.GetComponent<Collider>().enabled = true;
		
		StartCoroutine(startAnticipateAnim());
	}

	IEnumerator startBulletsAfter(){
		yield return new WaitForSeconds(0.05f);
		bulletScript.spawnRate = bulletsSpawnRate;
		// Allows up to 100 bullets; the stream ends sooner if fadeOutLight disables the spawner
		// object first, because its Update then no longer runs.
		bulletScript.bulletsToSpawn = 100;
		bulletScript.bulletsSpeed = bulletSpeed;
		bulletScript.gameObject.SetActive(true);
		bulletScript.initBulletShoot();
	}
	
	IEnumerator startAnticipateAnim(){
		if(enemyToSpawnString == "Asspee"){
			//show an anticipate anim
			anim.Play("assSpawnAnim_ANTICIPATE_PEE");
			while(anim.IsPlaying("assSpawnAnim_ANTICIPATE_PEE")){
				// Checks once per frame until the anticipation clip ends.
				yield return new WaitForEndOfFrame();
			}
			anim.Play("assSpawnAnim_PEE_IDLE");
			StartCoroutine(startBulletsAfter());
			
			// Set only after the clip ends, so Update cannot close the portal during the
			// anticipation.
			portalIsOpen = true;
		}else{
			//show an anticipate anim
			anim.Play("assSpawnAnim_ANTICIPATE");
			while(anim.IsPlaying("assSpawnAnim_ANTICIPATE")){
				yield return new WaitForEndOfFrame();
			}
			
			//start the extra spawn effect
			extraSpawnEffectAnim.gameObject.SetActive(true);
			extraSpawnEffectAnim.Play();
			extraSpawnEffectAnim.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
				extraSpawnEffectAnim.gameObject.SetActive(false);
				extraSpawnEffectAnim.AnimationCompleted = null;
			};
			spawnEnemies();
			portalIsOpen = true;
			
			anim.Play("assSpawnAnim_SPAWN_IDLE");
		}
	}

	//turn off the portal
	public override void fadeOutLight(){
		portalIsOpen = false;
		bulletScript.gameObject.SetActive(false);
		
		if(enemyToSpawnString == "Asspee"){
			print ("now playeing pee end at time " + Time.time);
			anim.Play("assSpawnAnim_PEE_END");
		}else{
			anim.Play("assSpawnAnim_SPAWN_END");
		}
		// Queued so that idle starts only after the end clip finishes.
		anim.PlayQueued("assSpawnAnim_IDLE");
		closingDoorIsActivated = false;
	}
	
	public override GameObject spawnAcidSpitter(string enemyToSpawn, Vector3 spawnPos){
		Transform currentPrefab = PathologicalGames.PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
		//normal enemy spit
		EnemyMain_Move_AcidSpitter spitterScript = ((Transform) PathologicalGames.PoolManager.Pools["enemies"].Spawn(currentPrefab, spawnPos, Quaternion.identity)).GetComponent<EnemyMain_Move_AcidSpitter>();
		// Flips the sign on each call, so consecutive spitters receive alternating direction
		// values.
		enemySpawnDir *= -1;
		spitterScript.initialize(transform.up, null, true, enemySpawnDir);
		return spitterScript.gameObject;
	}
}
