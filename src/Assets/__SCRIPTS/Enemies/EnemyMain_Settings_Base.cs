/*
 * Base behaviour for pooled enemies: it holds tunable stats, effect prefabs and audio sources, and
 * gives subclasses shared logic plus empty hooks to override. Awake caches the bullet spawner,
 * move script and child state machine. Start and OnSpawned load settings through an overridable
 * hook and, on spawn, refill energy. A bullet hit runs bulletHit, then updateEnergyLevel, then
 * either callEnemyDestruction (effects, score, pickups, kill count, death animation) or a flash
 * and hit reaction. Update sends enemies that leave the stage to destroyEnemy, which updates kill
 * stats, asks the arcade or endless wave logic for more enemies, and despawns the object to the
 * "enemies" pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class EnemyMain_Settings_Base : MonoBehaviour {

	public Transform extraDeathEffect;
	public Transform spawnEffectPrefab;
	public GameObject airbubblePrefab;
	public ParticleSystem hitBloodPrefab;
	public GameObject meatCreatorPrefab;
	public GameObject colliderObj;
	public tk2dSpriteAnimator animator;
	public tk2dSpriteAnimator freezeAnimator;
	public tk2dSpriteAnimator freezeAirAnimator;
	public Transform freezeHitTrans;
	public Transform freezeHitChunkTrans;
	public Transform unFreezeHitTrans;
	public Transform unFreezeChunkTrans;
	public EnemyMain_Move_GenHover genHoverScript;
	public tk2dSpriteAnimator flashHitAnimator;
	public bool isInvincible;
	public AudioSource audioHit;
	public AudioSource audioFreezeHit;
	public AudioSource audioDie;
	public AudioSource audioAttack;
	public AudioSource audioBounce;

	/// <summary>
	/// Tags that count as blocking for the up/down and left/right squash raycasts in
	/// checkIfSquashed.
	/// </summary>
	public string[] collTagsForTop = new string[]{"platform", "roof", "floor"};
	public string[] collTagsForSides = new string[]{"platform", "wall"};
	public int bulletsAmount = 2; // how many bullets will be spawns at once
	public float bulletsSpawnRate = 0.02f;// how fast will the same type bullets be spawned
	public float bulletsDamagePower = 1;
	public float bulletsSpeed = 1400;
	public float bulletsGravity = 20;
	public float spawnBulletsEveryNth = 3;
	/// <summary>
	/// Added to the animator position when placing hit blood in playEffectsHit, so with the default
	/// the blood appears 50 units left and 50 up.
	/// </summary>
	public Vector3 hitBloodOffset = new Vector3(-50, 50, 0);
	public float followHarryFalloff = 3;
	public float followHarryOffset = 500;
	/// <summary>
	/// Starting health; OnSpawned copies it into currentEnergyLevel on every spawn from the pool.
	/// </summary>
	public float energyLevel;
	/// <summary>
	/// Sent to the score UI on a credited kill; in endless mode Start forces it to 1 after 0.1 s.
	/// </summary>
	public int scorePoints;
	public float damagePower;
	public float freezeEnergyLevel;
	public string SETTINGS = "XXXXXSETTINGSXXXXXXX";
	public int numberOfCoins = 1;
	/// <summary>
	/// While true, bulletHit ignores hits and isOutOfBounds never reports the enemy as out of
	/// bounds.
	/// </summary>
	public bool isInsidePortal = true; // meaning it's outside the playing field until it interacts with a portal
	public bool canCallNextWave = true;

	/// <summary>
	/// Reduced by each bullet's damagePower; at or below 0, bulletHit destroys the enemy.
	/// </summary>
	public float currentEnergyLevel;
	[HideInInspector]
	public float energyLevelBeforeFreeze;
	[HideInInspector]
	public bool isDead;
	[HideInInspector]
	public EnemyBulletSpawner spawnScript;
	[HideInInspector]
	public GameObject levelManagerObj;
	[HideInInspector]
	public GameObject harryObj;
	[HideInInspector]
	public HarryController harryScript;
	public float ySpeed;
	[HideInInspector]
	public EnemyMain_Move_Base moveScript;
	[HideInInspector]
	public FSM_StateManager fsmManagerScript;
	[HideInInspector]
	public GameObject[] allRailBullets;
	[HideInInspector]
	public float spawnStartTime;
	[HideInInspector]
	public bool isShooting;
	[HideInInspector]
	public float shockRateCounter = 20;
	[HideInInspector]
	public FSM_GameState unFrozenState;
	[HideInInspector]
	public bool railGunCanHit = true;
	[HideInInspector]
	public Marine_Base marineBaseScript;
	[HideInInspector]
	public int creationCounter;
	[HideInInspector]
	public int attackFromDir = -1; // 1 means right, -1 means left
	[HideInInspector]
	public bool isInAttackMode;


	/// <summary>
	/// The subscription is tied to enable/disable, so pooled instances react to the level timer
	/// only while active.
	/// </summary>
	void OnEnable(){
		UIManager.levelTimeIsUp  += callOutOfTimeDestruction;
	}

	void OnDisable(){
		UIManager.levelTimeIsUp -= callOutOfTimeDestruction;
	}

	/// <summary>
	/// Caches what later checks need: spawnScript for the aim and shoot ranges, moveScript for
	/// lookAtMoveDir. The child state machine object starts inactive.
	/// </summary>
	public virtual void Awake(){
		spawnScript = GetComponentInChildren<EnemyBulletSpawner>();
		moveScript = GetComponent<EnemyMain_Move_Base>();
		fsmManagerScript = transform.GetComponentInChildren<FSM_StateManager>();
		fsmManagerScript.gameObject.SetActive(false);
	}

	// Use this for initialization
	public virtual void Start () {
		// The hook runs here and again in OnSpawned, so pooled instances refresh their settings on
		// each reuse; the base version does nothing.
		getSettingsManagerSettings();
		harryObj = GameObject.FindGameObjectWithTag("Player");
		harryScript = harryObj.GetComponent<HarryController>();

		// In endless mode every credited kill is worth 1 point; the delayed coroutine sets it
		// after this frame's settings hook has run.
		if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless){
			StartCoroutine(setScoreToOneAfter());
		}

	}

	IEnumerator setScoreToOneAfter(){
		yield return new WaitForSeconds(0.1f);
		scorePoints = 1;
	}

	public virtual void getSettingsManagerSettings(){

	}

	/// <summary>
	/// Called whenever it's spawned
	/// </summary>
	public virtual void OnSpawned(){
		// Resets a pooled instance for reuse: alive again, full energy, and a new spawn timestamp.
		isDead = false;
		currentEnergyLevel = energyLevel;
		spawnStartTime = Time.time;
		getSettingsManagerSettings();
	}
		
	// Update is called once per frame
	public virtual void Update () {

		// Leaving the outer stage bounds despawns the enemy through the gameplay path, so kill
		// stats and wave progression still run.
		if(isOutOfBounds()){
			print ("ENEMY OUT OF BOUNDS IS " + gameObject.name);
			destroyEnemy ();
		}
	}

	public virtual void playAttackAnim(){

	}

	public virtual void playAimAnim(){

	}

	public virtual void playIdleAnim(){

	}

	public virtual void playHitAnim(){

	}

	public virtual void playShootAnim(){

	}

	public virtual void playDeathAnim(){

	}

	public virtual void bulletHit(Collider coll){

		// Hits land only after the enemy has passed through its portal. Example: energyLevel 3 and
		// bullet damage 1 give two flash-and-hit reactions, then on the third hit energy reaches 0
		// and the kill is credited to the shooter found from the bullet collider, with score and
		// powerups.
		if(isInsidePortal == false){
			updateEnergyLevel(coll);

			if(currentEnergyLevel <= 0){
				callEnemyDestruction(true, true, LevelManager.Instance.getHarryCtrlScriptFromBulletCollider(coll));
			}else{
				StartCoroutine(flashEnemy(animator));
				playEffectsHit();
				playHitAnim();
			}

		}
	}

	/// <summary>
	/// All the different enemies have different functions for updating the energyLevel. This is because the reaction to Acid is different for each of them.
	/// </summary>
	public virtual void updateEnergyLevel(Collider coll){
		// Bullets may carry their collider on a child object, so the script is looked up on the
		// parent when the collider itself has none.
		BulletBehaviour inputBulletScript = coll.GetComponent<BulletBehaviour>();
		if(inputBulletScript == null){
			inputBulletScript = coll.transform.parent.GetComponent<BulletBehaviour>();
		}

		currentEnergyLevel -=  inputBulletScript.damagePower;



	}

	public virtual void callEnemyDestruction(bool canSpawnScore, bool canSpawnPowerups, HarryController inputHarryCtrlScript){

		// The extra effects need both a prefab and a known killer. The effect is scaled by the
		// collider half-width / 80, so extents.x of 120 gives a scale of 1.5. A half-width above
		// 90 picks the large explosion, otherwise the small one, and the "double" variants are
		// used while the killer's damage powerup is on.
		if(extraDeathEffect != null && inputHarryCtrlScript != null){
			Transform extraEffect = PoolManager.Pools["effects"].Spawn(extraDeathEffect, animator.transform.position, Quaternion.identity);
			float collSize = colliderObj.GetComponent<Collider>().bounds.extents.x / 80;

			extraEffect.localScale = new Vector3(collSize, collSize, collSize);

			Transform explosion = null;
			if(inputHarryCtrlScript.triggerScript.weaponDamagePowerupIsOn){
				if(colliderObj.GetComponent<Collider>().bounds.extents.x > 90){
					explosion = PoolManager.Pools["effects"].prefabs["enemy_Large_explosion_double"];
				}else{
					explosion = PoolManager.Pools["effects"].prefabs["enemy_Small_explosion_double"];
				}
			}else{
				if(colliderObj.GetComponent<Collider>().bounds.extents.x > 90){
					explosion = PoolManager.Pools["effects"].prefabs["enemy_Large_explosion"];
				}else{
					explosion = PoolManager.Pools["effects"].prefabs["enemy_Small_explosion"];
				}
			}

			// The explosion is pushed 2 units back on z with a random roll so repeated deaths
			// don't look identical.
			Transform explosionHit = PoolManager.Pools["effects"].Spawn(explosion, new Vector3(animator.transform.position.x, animator.transform.position.y, animator.transform.position.z + 2), Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
		}

		// This is the colour flashEnemy restores. StopAllCoroutines next can cut a flash short, so
		// setting it first keeps the sprite from staying grey.
		animator.Sprite.color = new Color(0,0,0,1);
		isDead = true;

		StopAllCoroutines();
		callDeathState();
		// With the collider off, a dying enemy takes no further hits or bounces.
		colliderObj.SetActive(false);

		// Score needs a killer; out-of-time, squash and other null-killer deaths give none.
		if(canSpawnScore && inputHarryCtrlScript != null){
			updateScore(inputHarryCtrlScript);
		}

		if(canSpawnPowerups){
			spawnPowerups();
		}

		spawnMeatChunks();

		// Under freeze the unfreeze hit and chunk effects play at the enemy.
		if(LevelManager.Instance.freezeIsOn){
			Transform currentPool =	PoolManager.Pools["effects"].Spawn(unFreezeHitTrans, animator.transform.position, Quaternion.identity);
			Transform currentPool2 =	PoolManager.Pools["effects"].Spawn(unFreezeChunkTrans, animator.transform.position, Quaternion.identity);

		}

		// Counted for any credited kill, whether or not score was allowed.
		if(inputHarryCtrlScript != null){
			inputHarryCtrlScript.enemiesKilled ++;
		}
		playDeathAnim();
	}

	public virtual void callOutOfTimeDestruction(){
		// Arcade and endless both destroy the enemy with no score but with powerup drops; other
		// modes leave it alive.
		if(GameManager.Instance.currentGameMode == GameManager.gameMode.arcade){
			callEnemyDestruction(false, true, null);
		}
		if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless){
			callEnemyDestruction(false, true, null);
		}
	}

	public virtual void spawnMeatChunks(){
		// Meat chunks appear only without freeze, 20 units back on z.
		if(meatCreatorPrefab != null && LevelManager.Instance.freezeIsOn == false){
			Vector3 pos = new Vector3(animator.transform.position.x, animator.transform.position.y, animator.transform.position.z + 20);
			Transform currentChunk = PoolManager.Pools["effects"].Spawn(meatCreatorPrefab.transform, pos, Quaternion.identity);
		}
	}

	public virtual IEnumerator flashEnemy(tk2dSpriteAnimator inputAnimator = null){
		// Tints grey for 0.1 s, then returns to the normal colour.
		inputAnimator.Sprite.color = new Color(0.5f,0.5f,0.5f,1);
		yield return new WaitForSeconds(0.1f);
		inputAnimator.Sprite.color = new Color(0,0,0,1);
	}

	public virtual void playEffectsHit(){
		if(!LevelManager.Instance.freezeIsOn){
			if(hitBloodPrefab != null){
				// Under freeze the frozen chunk effect replaces the blood; the hit sound hook runs
				// in both cases.
				Vector3 pos = new Vector3(animator.transform.position.x + hitBloodOffset.x, animator.transform.position.y + hitBloodOffset.y, animator.transform.position.z + hitBloodOffset.z);
				ParticleSystem currentPool =	PoolManager.Pools["effects"].Spawn(hitBloodPrefab, pos, hitBloodPrefab.transform.rotation);
				ParticleSystem currentBloodHit = currentPool.GetComponent<ParticleSystem>();
				// The seed is reset on every pooled blood instance.
				currentBloodHit.randomSeed = 0;
			}
		}else{
			Transform currentPoolChunks =	PoolManager.Pools["effects"].Spawn(freezeHitChunkTrans, animator.transform.position, Quaternion.identity);
		}
		playHitSound();
	}

	public virtual void playHitSound(){

	}

	public virtual void playDeathSound(){

	}

	//only to be called during gameplay
	public virtual void destroyEnemy(){
		// Single-player only: a frozen kill and the current weapon's counter can both rise for the
		// same death, and each rise re-evaluates achievements.
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer){
			if(LevelManager.Instance.freezeIsOn == true){
				SteamStats.Instance.totalFrozenEnemiesKilled ++;
				SteamStats.Instance.evaluateAchievements(false,false);
			}
			if(LevelManager.Instance.harryCtrlScript.currentWeaponType == HarryController.weaponTypes.machineGun){
				SteamStats.Instance.totalMachineGunEnemiesKilled ++;
				SteamStats.Instance.evaluateAchievements(false,false);
			}
			if(LevelManager.Instance.harryCtrlScript.currentWeaponType == HarryController.weaponTypes.railGun){
				SteamStats.Instance.totalLaserBeamEnemiesKilled ++;
				SteamStats.Instance.evaluateAchievements(false,false);
			}
			if(LevelManager.Instance.harryCtrlScript.currentWeaponType == HarryController.weaponTypes.gatlingGun){
				SteamStats.Instance.totalGatlingGunEnemiesKilled ++;
				SteamStats.Instance.evaluateAchievements(false,false);
			}
			if(LevelManager.Instance.harryCtrlScript.currentWeaponType == HarryController.weaponTypes.lightningGun){
				SteamStats.Instance.totalLightingGunEnemiesKilled ++;
				SteamStats.Instance.evaluateAchievements(false,false);
			}
			if(LevelManager.Instance.harryCtrlScript.currentWeaponType == HarryController.weaponTypes.rocketLauncher){
				SteamStats.Instance.totalRocketLauncherEnemiesKilled ++;
				SteamStats.Instance.evaluateAchievements(false,false);
			}

		}
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer){
			if(GameManager.Instance.currentGameMode == GameManager.gameMode.arcade){
				callExtraWaves();
			}
		}

		if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless){

			// Objects whose name contains "chest" never advance endless waves.
			if(gameObject.name.Contains("chest") == false){
				callExtraWavesEndless();
			}
		}
			
		// Despawn only while active, so an instance already back in the pool is not despawned
		// again.
		if(transform.gameObject.activeSelf){
			PathologicalGames.PoolManager.Pools["enemies"].Despawn(transform);
		}
	}

	public virtual void callExtraWavesEndless(){
		// Counts of active friendly and enemy units from LevelManager. Once the last sub-wave is
		// out, the wave ends only when both are 0. Before that, a new sub-wave comes when both are
		// 0, or when there are no enemies and at most one friendly. Example: friendly 1, enemies 0
		// calls the next sub-wave.
		int numOfFriendlyActive = LevelManager.Instance.getAllVincibleEnemies(true, null).Count;
		int numOfEnemiesActive = LevelManager.Instance.getAllVincibleEnemies(false, null).Count;

		EndlessWaves endlessWaveScript = EndlessManager.Instance.waveScript;

		if(endlessWaveScript.lastSubWaveSpawned){
			if(numOfFriendlyActive == 0 && numOfEnemiesActive == 0){
				endlessWaveScript.callEndOfWaveEvent();
			}
		}
		if(endlessWaveScript.lastSubWaveSpawned == false){

			if(numOfEnemiesActive < 1 && numOfFriendlyActive == 0){
				setNextMultiplayerSubWave();
			}else if(numOfFriendlyActive < 2 && numOfEnemiesActive == 0){
				setNextMultiplayerSubWave();
			}
		}
	}

	void setNextMultiplayerWave(){
		EndlessWaves endlessWaveScript = EndlessManager.Instance.waveScript;
		if(endlessWaveScript.pauseIsOn == false){
			endlessWaveScript.callNextWave();
		}
	}

	void setNextMultiplayerSubWave(){
		EndlessWaves endlessWaveScript = EndlessManager.Instance.waveScript;
		// Wave requests are dropped while the endless wave script is paused.
		if(endlessWaveScript.pauseIsOn == false){
			endlessWaveScript.callNextSubWave(true);

		}

	}


	public virtual void callExtraWaves(int offset = 0){

			// offset is added to the counts, which tightens the thresholds: with offset 1, a new
			// wave needs 0 friendlies and no enemies. The cheering state needs the last wave
			// spawned, both counts at 0 or below, and level time not yet finished.
			int numOfFriendlyActive = LevelManager.Instance.getAllVincibleEnemies(true, null).Count;
			int numOfEnemiesActive = LevelManager.Instance.getAllVincibleEnemies(false, null).Count;

			if(WaveManager.Instance.lastWaveSpawned && numOfEnemiesActive <= 0 && numOfFriendlyActive <= 0 && UIManager.Instance.levelTimeHasFinished == false){
				//last activeEnemy on current level, so show the "cheering marines thing" and move to the next level in 3 seconds
				UIManager.Instance.fsmManager.changeState<State_GUI_showingCheering>();
			}


			if(WaveManager.Instance.lastWaveSpawned == false){
				if(numOfFriendlyActive + offset < 2 && numOfEnemiesActive == 0){
					WaveManager.Instance.callNextTimedWave();
				}
				
				if(numOfEnemiesActive + offset < 1 && numOfFriendlyActive == 0){
					WaveManager.Instance.callNextTimedWave();
				}
				
			}
		}
		
		/// <summary>
		/// Coins always drop and time coins may drop in endless. Example: a weapon probability of
		/// 25 means Random.value ≤ 0.25. RandFuncs.Sample then maps the damage and speed
		/// percentages to index 0 (weaponEnhance) or 1 (weaponSpeed).
		/// </summary>
		public void spawnPowerups(){
			
			
			//the coin will always spawn
			spawnCoin(numberOfCoins);
			spawnTimeCoin();

			if(Random.value <= LevelManager.Instance.powerupWeaponProbability / 100f){
				float[] tempArray = new float[]{LevelManager.Instance.powerupWeaponDamageProbability / 100f,  LevelManager.Instance.powerupWeaponSpeedProbability / 100f};
				int indexFromProbability = RandFuncs.Sample(tempArray);
				
				
				switch (indexFromProbability) {
				case 0:
					// A weapon bubble drops only if no bubble of that type is in the scene and the
					// player doesn't already have that powerup.
					if(hasPowerupInScene(PowerupBubbleBehaviour.powerupType.weaponEnhance) == false && LevelManager.Instance.harryCtrlScript.triggerScript.weaponDamagePowerupIsOn == false){
						PowerupBubbleBehaviour currentPowerup = PoolManager.Pools["powerups"].Spawn(airbubblePrefab.transform, this.transform.position, new Quaternion(0,0,0,0)).GetComponent<PowerupBubbleBehaviour>();
						currentPowerup.initialize(PowerupBubbleBehaviour.powerupType.weaponEnhance, Vector3.up);
					}
					break;
				case 1:
					if(hasPowerupInScene(PowerupBubbleBehaviour.powerupType.weaponSpeed) == false && LevelManager.Instance.harryCtrlScript.triggerScript.weaponSpeedPowerupIsOn == false){
						PowerupBubbleBehaviour currentPowerup = PoolManager.Pools["powerups"].Spawn(airbubblePrefab.transform, this.transform.position, new Quaternion(0,0,0,0)).GetComponent<PowerupBubbleBehaviour>();
						currentPowerup.initialize(PowerupBubbleBehaviour.powerupType.weaponSpeed, Vector3.up);
					}
					break;
				}
				
			}else if(Random.value <= LevelManager.Instance.powerupHealthProbability / 100f){
				if(hasPowerupInScene(PowerupBubbleBehaviour.powerupType.airBubble) == false && GameManager.Instance.currentLevelDifficulty != GameManager.levelDifficulties.hard && LevelManager.Instance.harryCtrlScript.harryHealthLevel < (int)GameManager.Instance.totalHealthTanks){
					PowerupBubbleBehaviour currentPowerup = PoolManager.Pools["powerups"].Spawn(airbubblePrefab.transform, this.transform.position, new Quaternion(0,0,0,0)).GetComponent<PowerupBubbleBehaviour>();
					currentPowerup.initialize(PowerupBubbleBehaviour.powerupType.airBubble, Vector3.up);
				}
			}
		}
		
		
		/// <summary>
		/// Scans every object with the powerup-bubble tag and returns on the first one of the
		/// requested type.
		/// </summary>
		private bool hasPowerupInScene(PowerupBubbleBehaviour.powerupType checkPowerupType){
			bool hasPowerup = false;
			
			GameObject[] allPowerupsInScene = GameObject.FindGameObjectsWithTag("pickupPowerupBubble");
			
			foreach(GameObject currentPowerupObj in allPowerupsInScene){
				PowerupBubbleBehaviour currentPowerupScript = currentPowerupObj.GetComponent<PowerupBubbleBehaviour>();
				if(currentPowerupScript.currentPowerupType == checkPowerupType){
					return true;
				}
			}
			
			return hasPowerup;
		}

		/// <summary>
		/// A single coin rises straight up; with several, each gets a random direction with x in
		/// [-1, 1] and y in [0.5, 1.2]. An amount of 0 or less spawns nothing.
		/// </summary>
		public void spawnCoin(int amount){
			
			
			for(int i = 0; i < amount; i ++){
				Transform currentCoinPrefab = PoolManager.Pools["powerups"].prefabs["pickup_coin"];
				Vector3 currentPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 10);
				PowerupBubbleBehaviour currentCoin = PoolManager.Pools["powerups"].Spawn(currentCoinPrefab, currentPos, new Quaternion(0,0,0,0)).GetComponent<PowerupBubbleBehaviour>();
				Vector3 inputDir = Vector3.up;
				
				if(amount > 1){
					inputDir = new Vector3(Random.Range(-1f, 1f), Random.Range(0.5f, 1.2f), 0);
				}
				
				currentCoin.initialize(PowerupBubbleBehaviour.powerupType.coin, inputDir);
			}
			
		}

		/// <summary>
		/// Endless only; a time coin always gets a random upward scatter, unlike a single regular
		/// coin.
		/// </summary>
		public void spawnTimeCoin(){
			
			if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless){
					if(Random.value <= getTimeCoinProbability()){
					
					Transform currentCoinPrefab = PoolManager.Pools["powerups"].prefabs["pickup_timeCoin"];
					Vector3 currentPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 10);
					PowerupBubbleBehaviour currentCoin = PoolManager.Pools["powerups"].Spawn(currentCoinPrefab, currentPos, new Quaternion(0,0,0,0)).GetComponent<PowerupBubbleBehaviour>();
					Vector3 inputDir = Vector3.up;
					
					inputDir = new Vector3(Random.Range(-1f, 1f), Random.Range(0.5f, 1.2f), 0);
					
					currentCoin.initialize(PowerupBubbleBehaviour.powerupType.timeCoin, inputDir);
				}
			}
		}
		
		/// <summary>
		/// The chance depends on player count; any other player setting returns 0, so no time coin
		/// drops.
		/// </summary>
		private float getTimeCoinProbability(){
			float currentProbability = 0;
			
			if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer){
				currentProbability = EndlessManager.Instance.timeCoinProbabilitySingle;
			}
			if(GameManager.Instance.currentPlayers == GameManager.players.twoPlayer){
				currentProbability = EndlessManager.Instance.timeCoinProbabilityMulti;
			}
			
			return currentProbability;
		}
		
		/// <summary>
		/// Returns the name of the weighted power up.
		/// </summary>
		private string getWeightedPowerup(){
			
			List<string> powerUpNames = new List<string>();
			powerUpNames.Add("WeaponSpeed");
			powerUpNames.Add("WeaponDamage");
			//swappCheck: has to match with the enum order
			
			List<int> powerUpWeight = new List<int>(); 
			
			powerUpWeight.Add(LevelManager.Instance.powerupWeaponSpeedProbability);
			powerUpWeight.Add(LevelManager.Instance.powerupWeaponDamageProbability);
			//swappCheck: has to match with the enum order
			
			int totalWeight = 0;
			
			foreach(int weight in powerUpWeight){
				totalWeight += weight;
			}
			
			int randomNumber = Random.Range(0, totalWeight + 1);
			
			int currentWeight = 0;
			for(int i = 0; i < powerUpWeight.Count; i ++){
				currentWeight += powerUpWeight[i];
				if(currentWeight >= randomNumber){
					return powerUpNames[i];
				}
			}
			
			return "this wont happen";
		}

	/// <summary>
	/// The combo counter updates before the score text, for the killing player.
	/// </summary>
	public void updateScore(HarryController inputHarryCtrlScript){

		LevelManager.Instance.updateComboCounter(inputHarryCtrlScript);
		UIManager.Instance.updateScoreText(inputHarryCtrlScript, scorePoints, true);
	}

	public bool isOutOfBounds(){

		// Inside the outer boundary, or still behind its portal, the enemy counts as in bounds.
		if(LevelManager.Instance.outerStageBoundaries.bounds.Contains(colliderObj.transform.position)){
			return false;
		}
		if(isInsidePortal){
			return false;
		}
		return true;
	}


	public virtual void lookAtHarry(){

		// Only the sign of the sprite's x scale changes, so its size is kept: positive when the
		// enemy is left of the player's transform from SettingsManager.
		if(animator.transform.position.x < SettingsManager.Instance.harryTrans.transform.position.x){
			
			animator.Sprite.scale = new Vector3(Mathf.Abs (animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);
			
		}else{
			animator.Sprite.scale = new Vector3(-Mathf.Abs (animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);

		}
	}

	public virtual void lookAtMoveDir(){

		// A zero x direction faces positive.
		if(moveScript.currentMoveDirection.x < 0){
			animator.Sprite.scale = new Vector3(-Mathf.Abs (animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);
			
		}else{
			animator.Sprite.scale = new Vector3(Mathf.Abs (animator.Sprite.scale.x), animator.Sprite.scale.y, animator.Sprite.scale.z);
			
		}
	}

	public virtual float distToHarry(){
		float dist = (transform.position - harryObj.transform.position).magnitude;
		return dist;
	}

	public virtual bool harryIsInRange(){

		// Horizontal test only, with strict limits aimRange to each side of the animator; the
		// vertical gap is ignored.
		if(harryObj.transform.position.x > animator.transform.position.x - spawnScript.aimRange){
			if(harryObj.transform.position.x < animator.transform.position.x + spawnScript.aimRange){


				return true;
			}
		}
		return false;
	}

	public virtual bool harryIsInShootRange(){
		// A full 3D distance from the root transform, inclusive of shootRange.
		if(distToHarry() <= spawnScript.shootRange){
			return true;
		}
		return false;
	}

	public virtual bool harryCanSeeEnemy(){
		
		bool canSeeHarry = false;
		
		// True when the player's sprite x scale points toward the enemy's side: an enemy on the
		// left needs scale below -0.5, one on the right above 0.5. Equal x, or a scale magnitude
		// of 0.5 or less, gives false.
		if(transform.position.x < harryObj.transform.position.x){
			if(harryScript.currentMainAnimator.Sprite.scale.x < -0.5f){
				canSeeHarry = true;
			}
		}
		
		if(transform.position.x > harryObj.transform.position.x){
			if(harryScript.currentMainAnimator.Sprite.scale.x > 0.5f){
				canSeeHarry = true;
			}
		}
		
		
		return canSeeHarry;
	}

	public virtual void callAttackState(){

	}

	public virtual void callDeathState(){

	}

	public float getTopFloorPos(){
		// Top edge of the first object tagged "floor".
		return GameObject.FindGameObjectWithTag("floor").GetComponent<Collider>().bounds.max.y;
	}

	public virtual void bounceOffPlayer(Collider coll){

	}

	public virtual void bounceOffGround(Collider coll){

	}

	public virtual void bounceOffWall(Collider coll){

	}

	public virtual void bounceOffRoof(Collider coll){

	}

	public virtual void bounceOffBullet(Collider coll){

	}


	public virtual void bounceOffPlatform(Collider coll){
		//if it touches the side of a platform we use the same function as touching a wall, otherwise the roof or floor as the case may be.
		
		//finds out the closest point from the harryCtrlCollider to the platforms collider so we can find out where it's touching the collider
		var cpInGround = coll.ClosestPointOnBounds(this.transform.position);
		Vector3 dirToHarryCtrl = (cpInGround - this.transform.position).normalized;
		
		
		if(Mathf.Abs(dirToHarryCtrl.x) > 0.5f && Mathf.Abs(dirToHarryCtrl.y) < 0.5f){
			bounceOffWall(coll);
		}else{
			if(dirToHarryCtrl.y > 0.5f){
				bounceOffRoof(coll);
			}else{
				bounceOffGround(coll);
			}
		}
	}

	public virtual void checkIfSquashed(){

		// The enemy dies uncredited, with no score or drops, when both opposite hits are within
		// its half-size plus 40. Example: with extents.x of 60, walls closer than 100 on both
		// sides squash it.
		bool squashedFromSides = isGettingSquashed(Vector3.left, Vector3.right, colliderObj.GetComponent<Collider>().bounds.extents.x, collTagsForSides);
		bool squashedFromUpDown = isGettingSquashed(Vector3.down, Vector3.up, colliderObj.GetComponent<Collider>().bounds.extents.y, collTagsForTop);


		if(squashedFromSides || squashedFromUpDown){
			callEnemyDestruction(false, false, null);
		}
	}

	public virtual bool isGettingSquashed(Vector3 firstRay, Vector3 secondRay, float collSize, string[] tagNames){

		// Both rays start at the enemy's own position, in opposite directions, and hit only the
		// given tags.
		RaycastHit firstHit = RayHelper.getClosestRayHit(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), firstRay, tagNames);
		RaycastHit secondHit = RayHelper.getClosestRayHit(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), secondRay, tagNames);


		float firstHitDist = (this.transform.position - firstHit.point).magnitude;
		float secondHitDist = (this.transform.position - secondHit.point).magnitude;

		if(firstHitDist < collSize + 40 && secondHitDist < collSize + 40){
			return true;
		}

		return false;

	}

	public virtual float getCollDist(Vector3 sourcePos, Vector3 rayDir, string[] tagNames){

		// Distance from sourcePos to the nearest tagged hit in rayDir.
		RaycastHit checkHit = RayHelper.getClosestRayHit(sourcePos, rayDir, tagNames);

		float checkDist = (sourcePos - checkHit.point).magnitude;

		return checkDist;
	}

	public virtual void moveToCollider(Vector3 inputDir, string[] tagsToCheck, float colliderExtents,  Collider coll){
		// The enemy is placed at the collider's closest point, backed off by colliderExtents
		// against inputDir. Example: inputDir down, closest point y 200 and extents 50 give y 250,
		// resting on top.
		var cpInPlatform = coll.ClosestPointOnBounds(this.transform.position);

		Vector3 newPos = new Vector3(cpInPlatform.x + (inputDir.x * -1) * (colliderExtents), cpInPlatform.y +(inputDir.y * -1) * (colliderExtents), cpInPlatform.z +(inputDir.z * -1) * (colliderExtents));
		transform.position = newPos;
	}

}
