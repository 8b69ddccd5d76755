/*
 * Fires a timed burst of enemy projectiles from this object's position and facing. A caller sets
 * spawnRate, bulletsToSpawn and speed or damage, then calls initBulletShoot. Each Update then
 * places and rotates the emitter for the owner's facing, fires at most one shot through
 * shootBullets and can point the emitter at the player. createBullet picks the pooled prefab and
 * its setup call from the prefab's GameObject name. When the count is reached, the spawner stops
 * and clears the owner's isShooting flag.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyBulletSpawner : MonoBehaviour {
	/// <summary>
	/// aimAtHarry turns the emitter toward the player every frame; aimUpwards keeps the player's
	/// clamped x but aims 200 units above the emitter instead.
	/// </summary>
	public bool aimAtHarry = false, aimUpwards = false;
	/// <summary>
	/// aimRange limits how far left or right of the owner the aim point can move; spawnMultiplier
	/// scales the direction vector handed to some blob types.
	/// </summary>
	public float aimRange = 200f, shootRange = 500f, spawnRate = 0f, spawnMultiplier = 5f;
	public bool rotateSpawnEffectToThis = false;
	public Vector3 spawnEffectRot = Vector3.zero, spawnEffectOffset = Vector3.zero;
	[HideInInspector]
	public bool isAiming = false;
	/// <summary>
	/// canFlipDirection swaps between the positive and negative position/orientation pairs below by
	/// the sign of the owner's sprite x scale; with canFlipOrientation false, only the position is
	/// swapped.
	/// </summary>
	public bool canFlipDirection = false, canFlipOrientation = true;
	/// <summary>
	/// Applied as degrees per second each frame, with the sign following the owner's sprite facing.
	/// </summary>
	public Vector3 rotationSpeed = Vector3.zero;
	public Vector3 positionPositive = Vector3.zero, positionNegative = Vector3.zero, orientationPositive = Vector3.zero, orientationNegative = Vector3.zero;
	Quaternion origRot;
	
	public Transform attackEffect, bulletPrefabTrans;
	public EnemyMain_Settings_Base enemyBaseScript;
	public Vector3 attackEffectRotation = Vector3.zero;
	[HideInInspector]
	public bool canShootBullets = false;
	/// <summary>
	/// bulletCounter counts the shots in the current burst and ends the burst when it reaches
	/// bulletsToSpawn.
	/// </summary>
	[HideInInspector]
	public int bulletsToSpawn = 0, bulletCounter = 0;
	[HideInInspector]
	public float bulletsDamage = 0f, bulletsSpeed = 0f, bulletsGravity = 0f;
    public int bulletPrefabStageSize = 2;
	/// <summary>
	/// Time gate for shots: the huge initial value keeps shootBullets from firing until
	/// initBulletShoot sets it to -10, which lets the first shot pass on the first check.
	/// </summary>
	[HideInInspector]
	public float bulletStartTime = 10000000000000f;
	
	void OnEnable(){

	}
	
	void OnDisable(){

	}
	
	void OnSpawned(){

	}
	
	public virtual void Awake(){

	}

	/// <summary>
	/// Order each frame: place the emitter for facing, spin it, try a shot, then aim. A LookAt made
	/// here therefore steers the next frame's shot, not this one.
	/// </summary>
	public virtual void Update(){
		updateAimDirection();
		
		if(enemyBaseScript != null){
			// Multiplying by the sprite's x scale mirrors the spin when the owner faces the other
			// way.
			transform.Rotate(rotationSpeed * enemyBaseScript.animator.Sprite.scale.x * Time.deltaTime);
		}
			
		//shoot the bullets
		shootBullets();
		
		//auto aiming
		if(aimAtHarry && enemyBaseScript != null){
			// Example: owner animator at x 1000, aimRange 200 and the player at x 1500 clamp to
			// 1200, so the aim point never moves more than aimRange sideways.
			float aimPosX = Mathf.Clamp(LevelManager.Instance.harryCtrlScript.transform.position.x, enemyBaseScript.animator.transform.position.x - aimRange, enemyBaseScript.animator.transform.position.x + aimRange);
			if(aimUpwards){
				transform.LookAt(new Vector3(aimPosX, transform.position.y + 200f, transform.position.z));
			}else{
				// Aims 75 units above the player position held by SettingsManager, while the x
				// value comes from LevelManager's player controller.
				transform.LookAt(new Vector3(aimPosX, SettingsManager.Instance.harryTrans.position.y + 75f, transform.position.z));
			}
			
			isAiming = true;
		}else{
			isAiming = false;
		}
	}

	/// <summary>
	/// Arms a new burst by resetting the counter and the time gate. A normal call only updates the
	/// placement and leaves the first shot to the next Update; isSingleShot fires one shot at once
	/// and skips the placement update.
	/// </summary>
	public void initBulletShoot(bool isSingleShot = false){
		if(!isSingleShot){
			updateAimDirection();
			canShootBullets = true;
			bulletStartTime = -10f;
			bulletCounter = 0;
		}else{
			canShootBullets = true;
			bulletStartTime = -10f;
			bulletCounter = 0;
			shootBullets();
		}
	}
	
	public void updateAimDirection(){
		// Does nothing without an owner script. A positive x scale counts as facing positive; zero
		// or negative counts as facing negative.
		if(canFlipDirection && enemyBaseScript != null){
			if(enemyBaseScript.animator.Sprite.scale.x > 0){
				transform.localPosition = positionPositive;
				if(canFlipOrientation){
					transform.rotation = Quaternion.Euler(orientationPositive);
				}
			}else{
				transform.localPosition = positionNegative;
				if(canFlipOrientation){
					transform.rotation = Quaternion.Euler(orientationNegative);
				}
			}
		}
	}
	
	/// <summary>
	/// Fires one shot when the spawner is armed, under its count and past the time gate; once the
	/// count is reached it disarms and clears the owner's isShooting.
	/// </summary>
	public virtual void shootBullets(){
		//shoot the bullets
		if(canShootBullets){
			if(bulletCounter < bulletsToSpawn){
				// Example: spawnRate 0.2 and a shot at t 1.0 set the gate to 1.2, so the next shot
				// needs Time.time above 1.4. Shots are therefore spaced a little over twice
				// spawnRate apart, and at most one fires per call.
				if(Time.time > bulletStartTime + spawnRate){
					//create an attack effect if wished
					if(attackEffect != null){
						// Each axis of the offset is scaled by the matching component of
						// transform.up on its own; for example, up (0,1,0) with offset (0,50,0)
						// spawns the effect 50 units above the emitter.
						Transform attackEffectTrans = (Transform)PoolManager.Pools["effects"].Spawn(attackEffect, new Vector3(transform.position.x + transform.up.x * spawnEffectOffset.x, transform.position.y + transform.up.y * spawnEffectOffset.y, transform.position.z + transform.up.z * spawnEffectOffset.z), Quaternion.Euler(attackEffectRotation));
						
						//check for flipping
						if(enemyBaseScript != null){
							if(enemyBaseScript.animator.Sprite.scale.x > 0){
								attackEffectTrans.localScale = Vector3.one;
							}else{
								// Mirrors the effect horizontally when the owner's sprite faces
								// negative.
								attackEffectTrans.localScale = new Vector3(-1, 1, 1);
							}
						}
						
						if(rotateSpawnEffectToThis){
							// Replaces the attackEffectRotation given at spawn.
							attackEffectTrans.rotation = Quaternion.Euler(spawnEffectRot);
						}
					}
										
					//create the bullet
					createBullet();
					
					bulletStartTime = Time.time + spawnRate;
					bulletCounter ++;
				}
			}else{
				canShootBullets = false;
				if(enemyBaseScript != null){
					enemyBaseScript.isShooting = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns one projectile from a pool by matching bulletPrefabTrans's GameObject name against
	/// the branches below; a name that matches none of them spawns nothing. Each branch passes
	/// transform.forward, sometimes scaled, as the direction.
	/// </summary>
	public void createBullet(){
		GameObject bulletObj = null;
		if(bulletPrefabTrans.gameObject.name == "Enemy_AcidSpitter"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			EnemyMain_Move_AcidSpitter spitterScript = newBullet.GetComponent<EnemyMain_Move_AcidSpitter>();
			spitterScript.initialize(transform.forward, null, false, 1);
			bulletObj = spitterScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Enemy_Worm_Projectile"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			EnemyBullet_SimpleProjectile projScript = newBullet.GetComponent<EnemyBullet_SimpleProjectile>();
			projScript.Initialize(transform.forward, bulletsDamage, bulletsSpeed);
			bulletObj = projScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Boss_01_Projectile"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			EnemyBullet_SimpleProjectile projScript = newBullet.GetComponent<EnemyBullet_SimpleProjectile>();
			projScript.Initialize(transform.forward, bulletsDamage, bulletsSpeed);
			bulletObj = projScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Boss_01_BouncingBlob"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			// tempFlipped is 1 when forward points right and -1 otherwise, including when
			// forward's x is zero.
			int tempFlipped = -1;
			if(transform.forward.x > 0){
				tempFlipped = 1;
			}else if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			blobScript.initialize(transform.forward, bulletPrefabStageSize, false, 0, tempFlipped, null, 1f, 1f);
			bulletObj = blobScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Boss_01_BouncingBlob_elite"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			int tempFlipped = -1;
			if(transform.forward.x > 0){
				tempFlipped = 1;
			}else if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			blobScript.initialize(transform.forward, bulletPrefabStageSize, false, 0, tempFlipped, null, 1f, 1f);
			bulletObj = blobScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "punishment_bombs"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			int tempFlipped = -1;
			if(transform.forward.x > 0){
				tempFlipped = 1;
			}else if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			// Example: spawnMultiplier 5 and forward (0.6, 0.8, 0) give (3, 4, 0). This branch
			// also passes the emitter's transform to the blob.
			blobScript.initialize(transform.forward * spawnMultiplier, bulletPrefabStageSize, false, 0, tempFlipped, transform, 1f, 1f);
			bulletObj = blobScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Enemy_BouncingBlob_leftRight_Fire"){	//fire blob heading left and right
			//freeze? then spawn the fire balls alittle bit spaced, so they can be jumped easier
			Vector3 tempSpawnPos = transform.position;
			if(LevelManager.Instance.freezeIsOn){
				// Example: the third bullet (counter 2) with forward (1,0,0) spawns 160 units
				// further along forward than the first one.
				tempSpawnPos = new Vector3(tempSpawnPos.x + bulletCounter * 80f * transform.forward.x, tempSpawnPos.y + bulletCounter * 80f * transform.forward.y, tempSpawnPos.z + bulletCounter * 80f * transform.forward.z);
			}
			
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, tempSpawnPos, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			int tempFlipped = -1;
			
			if(transform.forward.x > 0){
				tempFlipped = 1;
			}else if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			// The last two arguments carry the normalized forward x and y, where the other blob
			// branches pass a fixed 1 and 1.
			blobScript.initialize(transform.forward, bulletPrefabStageSize, false, 0, tempFlipped, null, transform.forward.normalized.x, transform.forward.normalized.y);
			bulletObj = blobScript.gameObject;
		}
		// Uses Contains rather than equality, so any prefab whose name includes this text takes
		// this branch; the same holds for LaserBullet below.
		if(bulletPrefabTrans.gameObject.name.Contains("Bullet_Acid")){
			Vector3 tempSpawnPos = transform.position;

			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, tempSpawnPos, Quaternion.identity);
			EnemyBullet_Settings_AcidBullet acidBuller = newBullet.GetComponent<EnemyBullet_Settings_AcidBullet>();
			
			acidBuller.Initialize(transform.forward, bulletsDamage, bulletsSpeed, bulletsGravity);
			bulletObj = acidBuller.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name.Contains("LaserBullet")){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			EnemyBullet_Settings_LaserBullet laserBullet = newBullet.GetComponent<EnemyBullet_Settings_LaserBullet>();
			
			laserBullet.Initialize(transform.forward, bulletsDamage, bulletsSpeed);
			bulletObj = laserBullet.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "EnemyBullet_BouncingBlob"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			// Set up through EnemyBullet_Settings_LaserBullet, so this prefab must carry that
			// component.
			EnemyBullet_Settings_LaserBullet laserBullet = newBullet.GetComponent<EnemyBullet_Settings_LaserBullet>();
			
			laserBullet.Initialize(transform.forward, bulletsDamage, bulletsSpeed);
			bulletObj = laserBullet.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "EnemyBullet_BouncingBlob_shootRadialOnApex_elite_Acid"){
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			EnemyBullet_Settings_LaserBullet laserBullet = newBullet.GetComponent<EnemyBullet_Settings_LaserBullet>();
			
			laserBullet.Initialize(transform.forward, bulletsDamage, bulletsSpeed);
			bulletObj = laserBullet.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Enemy_BouncingBlob_multiSplit_diagonalChilds"){	//diagonal multispliter
			// In this and the later blob branches, a forward with zero x counts as 1, unlike in
			// the earlier blob branches.
			int tempFlipped = 1;
			
			if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			
			// Looks up the prefab by name in the pool's own prefab table before spawning it.
			Transform currentPrefab = PoolManager.Pools["enemies"].prefabs[bulletPrefabTrans.name];
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(currentPrefab, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			
			blobScript.initialize(transform.forward, bulletPrefabStageSize, false, 0, tempFlipped, null, 1f, 1f);
			bulletObj = blobScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Enemy_BouncingBlob_multiSplit_diagonalChilds_slow"){	//diagonal multispliter
			//play sound
			if(enemyBaseScript.audioAttack != null){
				SoundManager.Instance.playSoundSFX(enemyBaseScript.audioAttack, false, 0.2f, new Vector3(0f, 0f, 0f));
			}
			
			int tempFlipped = (int)enemyBaseScript.animator.Sprite.scale.x;
			if(transform.forward.x < 0){
				tempFlipped = -1;
			}else{
				tempFlipped = 1;
			}
			
			Transform currentPrefab = PoolManager.Pools["enemies"].prefabs[bulletPrefabTrans.name];
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(currentPrefab, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			
			blobScript.initialize(transform.forward, bulletPrefabStageSize, false, 0, tempFlipped, null, 1f, 1f);
			bulletObj = blobScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "EnemyBullet_Bomb"){	//bomb
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(bulletPrefabTrans, transform.position, Quaternion.identity);
			EnemyBullet_Settings_Bomb bulletScript = newBullet.GetComponent<EnemyBullet_Settings_Bomb>();
			
			// The bomb takes the stage size first and a fixed 0 as its third argument.
			bulletScript.Initialize(bulletPrefabStageSize, transform.forward, 0f);
			bulletObj = bulletScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Enemy_BouncingBlob"){
			int tempFlipped = 1;
			
			if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			
			Transform currentPrefab = PoolManager.Pools["enemies"].prefabs[bulletPrefabTrans.name];
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(currentPrefab, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			
			blobScript.initialize(transform.forward * spawnMultiplier, bulletPrefabStageSize, false, 0, tempFlipped, null, 1f, 1f);
			bulletObj = blobScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Enemy_BouncingBlob_multiSplit"){
			int tempFlipped = 1;
			
			if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			
			Transform currentPrefab = PoolManager.Pools["enemies"].prefabs[bulletPrefabTrans.name];
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(currentPrefab, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			
			blobScript.initialize(transform.forward * spawnMultiplier, bulletPrefabStageSize, false, 0, tempFlipped, null, 1f, 1f);
			bulletObj = blobScript.gameObject;
		}
		if(bulletPrefabTrans.gameObject.name == "Enemy_BouncingBlob_shootBlobsOnApex_bullet"){
			int tempFlipped = 1;
			
			if(transform.forward.x < 0){
				tempFlipped = -1;
			}
			
			Transform currentPrefab = PoolManager.Pools["enemies"].prefabs[bulletPrefabTrans.name];
			Transform newBullet = (Transform)PoolManager.Pools["enemies"].Spawn(currentPrefab, transform.position, Quaternion.identity);
			Enemy_BouncingBlob_Base blobScript = newBullet.GetComponent<Enemy_BouncingBlob_Base>();
			
			blobScript.initialize(transform.forward * spawnMultiplier, bulletPrefabStageSize, false, 0, tempFlipped, null, 1f, 1f);
			//play sound
			if(enemyBaseScript != null){
				// The attack sound plays only when an owner script is set.
				SoundManager.Instance.playSoundSFX(enemyBaseScript.audioAttack, false, 0f, new Vector3(0f, 0f, 0f));
			}
			bulletObj = blobScript.gameObject;
		}
	}
}
