/*
 * Drives one spawn portal through alert, open, spawn and close. A caller passes a wave description
 * to initialize (which acts only once level time is above 0) or to initializeForEndless, and
 * either starts showAlertCircle. After alertTime that coroutine calls openDoor, whose fadeInLight
 * spawns the whole wave in one frame from PathologicalGames pools keyed by enemy name. Enemies
 * line up behind the portal along -transform.up, each step being the spacing plus 200 units. While
 * portalIsOpen, Update schedules a single close, and fadeOutLight resets the flags for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using PathologicalGames;

public class PortalSpawner : MonoBehaviour {
public string _____SETUP_________ = "_________________________";


	#region setup variables
	public GameObject portalDoorOpen;
	public GameObject portalDoorClosed;

	public GameObject portalLight;

	public GameObject alertCircle;
	public GameObject alertCircleArrow;

	public GameObject alertCircleHard;
	public GameObject alertCircleArrowHard;

	public Transform optionalSpawnPosLeft = null;
	public Transform optionalSpawnPosRight = null;

	public GameObject openPortalTrigger;
	public GameObject portalRoofTrigger;
	public GameObject portalSpawnEffectTrigger;

	public tk2dSpriteAnimator spawnEffectAnim;

	/// <summary>
	/// When set, closeDoor returns before its wait, so fadeOutLight is never reached. The portal
	/// then stays open with closingDoorIsActivated still true, which also stops Update from
	/// scheduling another close.
	/// </summary>
	[HideInInspector]
	public bool hasFireWorm = false;
	#endregion

	public string _____SETTINGS______ = "_________________________";

	#region global settings
	public float lightFadeInDuration 	= 0.35f;
	public float lightFadeOutDuration 	= 0.35f;
	/// <summary>
	/// Seconds showAlertCircle keeps the warning visible before calling openDoor; the wave spawns
	/// at the end of this wait.
	/// </summary>
	public float alertTime 				= 1.5f;
	/// <summary>
	/// Passed unchanged to every bouncing blob and boss initialize call.
	/// </summary>
	int enemyStageSize = 1;
	/// <summary>
	/// Spawn direction handed to facehuggers, blobs, laser spitters and acid spitters. The Marine
	/// branch's spitter body is initialized without it and keeps its own default of 1.
	/// </summary>
	[HideInInspector]
	public int enemySpawnDir = 1;
	#endregion


	#region internal variables
	/// <summary>
	/// Set by fadeInLight only after spawnEnemies returns, and cleared by fadeOutLight; Update does
	/// nothing while it is false.
	/// </summary>
	[HideInInspector]
	public bool portalIsOpen = false;
	tk2dSpriteAnimator portalDoorOpenAnimator;
	tk2dSpriteAnimator portalDoorClosedAnimator;
	tk2dSprite portalLightSprite;

	Vector3 portalRoofTriggerOrigPos;

	/// <summary>
	/// Extra spacing between enemies within one wave. It also feeds the Spider/Worm close delay and
	/// is passed to facehuggers, worms and spiders.
	/// </summary>
	float distBetweenEnemies;
	/// <summary>
	/// Number of copies of the wave; it is multiplied into totalEnemiesToSpawn.
	/// </summary>
	int repeatWaves;
	float repeatWeavesAfterDist;
	/// <summary>
	/// Position for the next enemy. It starts at the portal, and each calcEnemyOffset call pushes
	/// it further along -transform.up.
	/// </summary>
	Vector3 currentEnemyStartPos;

	[HideInInspector]
	public string enemyToSpawnString;
	/// <summary>
	/// 1-based index of the enemy being created in the current spawnEnemies loop. It is reset to 1
	/// at the start of each loop and passed to several enemy initializers.
	/// </summary>
	int enemyCounter = 1;
	int enemiesToSpawn;
	int totalEnemiesToSpawn;
	/// <summary>
	/// Incremented once per createEnemy call and not reset by any method here, so it keeps counting
	/// across repeated openings; blobs and bosses receive it.
	/// </summary>
	int totalEnemyCounter = 0;

	/// <summary>
	/// Only initialize sets this; initializeForEndless leaves whatever value it already had.
	/// </summary>
	bool isLastWave = false;


	/// <summary>
	/// Set only by initializeForEndless; a value above 1 selects the hard alert graphics.
	/// </summary>
	int currentDifficulty;

	/// <summary>
	/// Set by callCloseDoor so that Update, which checks every frame while the portal is open,
	/// schedules at most one close; fadeOutLight clears it.
	/// </summary>
	[HideInInspector]
	public bool closingDoorIsActivated = false;
	#endregion




	/// <summary>
	/// Caches the light's tk2dSprite before hiding the light, so the fade methods can change its
	/// alpha later. Both the light and the open-door graphic are optional, and each starts hidden.
	/// </summary>
	public virtual void Awake () {
		if (portalLight != null) {
			portalLightSprite = portalLight.GetComponent<tk2dSprite>();
			portalLight.SetActive(false);
		}
		if (portalDoorOpen != null) {
			portalDoorOpen.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the wave description and resets the spawn line to the portal position. For example, 3
	/// enemies with inputRepeatWave 2 gives totalEnemiesToSpawn 6. The calcEnemyOffset(0) call
	/// places the first enemy 200 units behind the portal along -transform.up.
	/// </summary>
	public void initialize(int inputEnemiesToSpawn, float inputSpawnDistance, int inputRepeatWave, float inputRepeatWaveAfterDist, string inputEnemyToSpawn, int inputStageSize, string inputWeaponType,  int inputEnemySpawnDir, bool inputIsLastWave = false) {
		enemiesToSpawn 				= inputEnemiesToSpawn;
		enemySpawnDir 				= inputEnemySpawnDir;

		repeatWaves 						= inputRepeatWave;
		totalEnemiesToSpawn 				= enemiesToSpawn*repeatWaves;
		repeatWeavesAfterDist 				= inputRepeatWaveAfterDist;

		enemyToSpawnString 					= inputEnemyToSpawn;
		enemyStageSize 						= inputStageSize;

		distBetweenEnemies 					= inputSpawnDistance;

		isLastWave = inputIsLastWave;

		currentEnemyStartPos 				= transform.position;

		calcEnemyOffset(0);

		// At a level time of 0 or below the portal stays idle: no alert, no door and no spawn.
		if (LevelManager.Instance.currentLevelTime>0) {

			// Weapon crates bypass the door entirely. The weapon type string is parsed into
			// HarryController.weaponTypes and handed to LevelManager, and this portal never opens.
			// System.Enum.Parse throws if the string names no enum member.
			if (enemyToSpawnString.Contains("weaponCrate")) {
				HarryController.weaponTypes loadWeaponType = (HarryController.weaponTypes)System.Enum.Parse(typeof(HarryController.weaponTypes), inputWeaponType);
				LevelManager.Instance.createWeaponCrate(loadWeaponType);

			}else {
				// Every other enemy type goes through the alert, which then opens the door and
				// spawns.
				StartCoroutine(showAlertCircle ());
			}
		}
	}

	/// <summary>
	/// Same setup as initialize, but it also stores the difficulty. It has no weapon-crate path and
	/// no level-time check, and it always starts the alert.
	/// </summary>
	public void initializeForEndless(int inputEnemiesToSpawn, float inputSpawnDistance, int inputRepeatWave, float inputRepeatWaveAfterDist, string inputEnemyToSpawn, int inputStageSize, int inputEnemySpawnDir, int inputDifficulty) {
		enemiesToSpawn 				= inputEnemiesToSpawn;
		enemySpawnDir 				= inputEnemySpawnDir;

		repeatWaves 						= inputRepeatWave;
		totalEnemiesToSpawn 				= enemiesToSpawn*repeatWaves;
		repeatWeavesAfterDist 				= inputRepeatWaveAfterDist;

		enemyToSpawnString 					= inputEnemyToSpawn;
		enemyStageSize 						= inputStageSize;

		distBetweenEnemies 					= inputSpawnDistance;

		currentDifficulty = inputDifficulty;

		currentEnemyStartPos 				= transform.position;

		calcEnemyOffset(0);


		StartCoroutine(showAlertCircle ());

	}

	public virtual void Update () {
		if (portalIsOpen) {
			// Spider and Worm waves close on a timer instead of the occupancy check; matching is a
			// case-sensitive substring test. closeTime is (spacing + 0.35) times the total count,
			// clamped to 2.5–30 seconds. Spacing 1 with 4 enemies gives 5.4 s; spacing 0 with 3
			// enemies gives 1.05 s, which is raised to 2.5 s.
			if ((enemyToSpawnString.Contains("Spider") || enemyToSpawnString.Contains("Worm")) && !closingDoorIsActivated) {
				float closeTime = (distBetweenEnemies+0.35f)*totalEnemiesToSpawn;
				callCloseDoor(Mathf.Clamp(closeTime, 2.5f, 30));
			}else {
				// Other waves close with no delay on the first frame in which no enemy is inside
				// the open trigger. Until then, every tagged enemy is scanned each frame.
				if (!portalHasEnemyInside() && !closingDoorIsActivated) {
					callCloseDoor(0f);
				}
				
			}
		}
	}


	/// <summary>
	/// Tests each active object tagged "enemy" against the x and y extents of openPortalTrigger's
	/// collider bounds, ignoring z. The comparisons are strict, so a position exactly on an edge
	/// counts as outside. Returns true at the first hit, and false when nothing is inside or no
	/// tagged objects exist. openPortalTrigger must have a Collider.
	/// </summary>
	public bool portalHasEnemyInside() {
		bool hasEnemy = false;
		GameObject [] allEnemiesInScene = GameObject.FindGameObjectsWithTag("enemy");

		foreach (var enemy in allEnemiesInScene) {
			if (enemy.transform.position.x>openPortalTrigger.GetComponent<Collider>().bounds.min.x) {
				if (enemy.transform.position.x<openPortalTrigger.GetComponent<Collider>().bounds.max.x) {
					if (enemy.transform.position.y>openPortalTrigger.GetComponent<Collider>().bounds.min.y) {
						if (enemy.transform.position.y<openPortalTrigger.GetComponent<Collider>().bounds.max.y) {
							return true;
						}
					}
				}
			}
		}

		return hasEnemy;
	}
			
	/// <summary>
	/// Creates the whole batch in one frame, stepping currentEnemyStartPos after each enemy. When
	/// there are several repeats, the step after every enemiesToSpawn-th enemy uses the repeat
	/// distance instead of the spacing. For example, 3 enemies, 2 repeats, spacing 50 and repeat
	/// distance 300 give steps of 250, 250, 500, 250, 250, 500. With zero enemies or zero repeats
	/// the total is 0, so the loop and its modulo never run.
	/// </summary>
	public void spawnEnemies() {
		enemyCounter=1;
		while (enemyCounter<=totalEnemiesToSpawn)
		{
			createEnemy(enemyToSpawnString);
			if (enemyCounter%enemiesToSpawn==0 && repeatWaves>1) {
				calcEnemyOffset(repeatWeavesAfterDist);
			}else {
				calcEnemyOffset(distBetweenEnemies);
			}
			enemyCounter++;
		}	
		// Tells WaveManager that the final wave is out, only after all of its enemies have been
		// created.
		if (isLastWave) {
			WaveManager.Instance.lastWaveSpawned = true;
		}

	}

	/// <summary>
	/// Moves the next spawn position backwards along the portal's up axis by inputDist plus a fixed
	/// 200 units. For example, up (0,1,0) with inputDist 50 lowers y by 250. Offsets accumulate
	/// until initialize or initializeForEndless resets the position to the portal.
	/// </summary>
	void calcEnemyOffset(float inputDist) {
		currentEnemyStartPos.x 	= currentEnemyStartPos.x-(inputDist+200)*transform.up.x;
		currentEnemyStartPos.y 	= currentEnemyStartPos.y-(inputDist+200)*transform.up.y;
		currentEnemyStartPos.z 	= currentEnemyStartPos.z-(inputDist+200)*transform.up.z;
	}

	/// <summary>
	/// Spawns one pooled enemy whose key in the "enemies" pool is the exact name, then runs that
	/// type's initialize. The checks are separate ifs on exact strings, so a name with no branch
	/// spawns nothing.
	/// </summary>
	void createEnemy(string enemyToSpawn) {
		totalEnemyCounter++;

		// A local copy, so Worm and Spider can override the position for this enemy without
		// disturbing the shared spawn line.
		Vector3 curEnemyStartPos = currentEnemyStartPos;

		GameObject newSpawnedObj = null;
		if (enemyToSpawn == "Enemy_Volcano") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			VolcanoExplosionBehaviour volcScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).GetComponent<VolcanoExplosionBehaviour>();
			volcScript.initialize();
			newSpawnedObj = volcScript.gameObject;
		}




		if (enemyToSpawn == "Enemy_Facehugger") {
			
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			EnemyMain_Settings_Facehugger facehuggerScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).GetComponent<EnemyMain_Settings_Facehugger>();
			// Facehuggers get the portal transform, this enemy's index within the batch and the
			// spacing, and are flagged as still inside the portal.
			facehuggerScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemySpawnDir, this.transform, enemyCounter, distBetweenEnemies);
			facehuggerScript.isInsidePortal = true;
			newSpawnedObj = facehuggerScript.gameObject;

		}
		if (enemyToSpawn == "Enemy_Boss_01") {

			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Boss_01 blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Boss_01>();

			// The boss and blob branches all pass the same arguments: the portal's up direction,
			// stage size, true, the running totalEnemyCounter, spawn direction and the portal
			// transform.
			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_Boss_01_elite") {

			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Boss_01 blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Boss_01>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}




		if (enemyToSpawn == "Boss_01_BouncingBlob") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_BouncingBlob_elite") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}
			if (enemyToSpawn == "Enemy_BouncingBlob") {
				Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
				Enemy_BouncingBlob_Base blobScript 
				= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
				GetComponent<Enemy_BouncingBlob_Base>();

				blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
				newSpawnedObj = blobScript.gameObject;
			}

				if (enemyToSpawn == "Enemy_BouncingBlob_chest") {
					Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
					Enemy_BouncingBlob_Base blobScript 
					= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
					GetComponent<Enemy_BouncingBlob_Base>();

					blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
					newSpawnedObj = blobScript.gameObject;
				}


		// Unlike the other blobs, this variant spawns at the portal position itself rather than on
		// the offset spawn line.
		if (enemyToSpawn == "Enemy_BouncingBlob_upDown_shootBlobs") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, this.transform.position, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_BouncingBlob_multiSplit") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_BouncingBlob_shootBlobsOnApex") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_BouncingBlob_upDown") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;

		}

		if (enemyToSpawn == "Enemy_BouncingBlob_leftRight_Fire") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;

		}

		if (enemyToSpawn == "Enemy_BouncingBlob_leftRight") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;

		}
		if (enemyToSpawn == "Enemy_BouncingBlob_upDown_Bomb") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;

		}

		if (enemyToSpawn == "Enemy_BouncingBlob_shootRadialOnApex") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;

		}
			
		if (enemyToSpawn == "Enemy_BouncingBlob_shootRadialOnApex_elite") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_BouncingBlob_multiSplit_diagonalChilds") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_BouncingBlob_multiSplit_diagonalChilds_fast") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}
			
		if (enemyToSpawn == "Enemy_BouncingBlob_multiSplit_diagonalChilds_slow") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_BouncingBlob_multiSplit_diagonalChilds_fire") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			Enemy_BouncingBlob_Base blobScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<Enemy_BouncingBlob_Base>();

			blobScript.initialize(new Vector3 (transform.up.x, transform.up.y, transform.up.z), enemyStageSize, true, totalEnemyCounter, enemySpawnDir, this.transform);
			newSpawnedObj = blobScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_Worm") {
			// Worms are placed 50 units in front of the portal along +transform.up, the opposite
			// side from the spawn line, and turned 90 degrees about y. They receive the portal,
			// the optional left/right spawn points, the spacing and the batch index.
			curEnemyStartPos = new Vector3(transform.position.x+50*transform.up.x*1, transform.position.y+50*transform.up.y*1, transform.position.z+50*transform.up.z*1);
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			EnemyMain_Settings_Worm wormScript 
			=PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<EnemyMain_Settings_Worm>();

			wormScript.initialize(this, this.transform, optionalSpawnPosLeft, optionalSpawnPosRight, distBetweenEnemies, enemyCounter);
			wormScript.transform.rotation = Quaternion.Euler(new Vector3(0f,90f,0f));
			newSpawnedObj = wormScript.gameObject;

		}

		if (enemyToSpawn == "Enemy_Spider") {
			
			// Same placement, rotation and arguments as the worm branch.
			curEnemyStartPos = new Vector3(transform.position.x+50*transform.up.x*1, transform.position.y+50*transform.up.y*1, transform.position.z+50*transform.up.z*1);
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			EnemyMain_Settings_Spider spiderScript 
			=PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<EnemyMain_Settings_Spider>();

			spiderScript.initialize(this, this.transform, optionalSpawnPosLeft, optionalSpawnPosRight, distBetweenEnemies, enemyCounter);

			spiderScript.transform.rotation = Quaternion.Euler(new Vector3(0f,90f,0f));
			newSpawnedObj = spiderScript.gameObject;

		
		}

		if (enemyToSpawn == "Enemy_LaserSpitter") {
			Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
			EnemyMain_Move_LaserSpitter acidScript 
			= PoolManager.Pools["enemies"].Spawn(neuesObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<EnemyMain_Move_LaserSpitter>();

			// The laser spitter gets the portal's up vector, the portal position, the batch index
			// and the spawn direction.
			acidScript.initialize(this.transform.up, this.transform.position, null, enemyCounter, enemySpawnDir);
			newSpawnedObj = acidScript.gameObject;
		}

		if (enemyToSpawn == "Enemy_AcidSpitter") {
			// Goes through the virtual spawnAcidSpitter, which a subclass may override.
			spawnAcidSpitter(enemyToSpawn, curEnemyStartPos);
		}
		// A Marine is two pooled objects: an Enemy_AcidSpitter body from the "enemies" pool and a
		// Marine from the "scientists" pool. Its Marine_Base, found among the spawned object's
		// children, is set to fly in and parented under the spitter's mainTransCtrl at local y -40
		// and z 5, with x kept. The two scripts then get references to each other.
		if (enemyToSpawn == "Marine") {
			Transform bodyObj = PoolManager.Pools["enemies"].prefabs["Enemy_AcidSpitter"];
			EnemyMain_Move_AcidSpitter acidScript 
			= PoolManager.Pools["enemies"].Spawn(bodyObj, curEnemyStartPos, Quaternion.identity).
			GetComponent<EnemyMain_Move_AcidSpitter>();
			acidScript.initialize(this.transform.up, null, true);


			Transform newMarineObj = PoolManager.Pools["scientists"].prefabs[enemyToSpawn];
			Marine_Base neuesMarineObj = PoolManager.Pools["scientists"].Spawn(newMarineObj.transform, curEnemyStartPos, new Quaternion(0f, 0f, 0f, 0f)).GetComponentInChildren<Marine_Base>();

			neuesMarineObj.initialize(Marine_Base.spawnModes.flyingIn, null, this.transform.up);

			neuesMarineObj.transform.parent = acidScript.mainTransCtrl;
			neuesMarineObj.transform.localPosition = new Vector3(neuesMarineObj.transform.localPosition.x, -40f, 5f);

			neuesMarineObj.attachedAcidSpitterScript = acidScript.enemyScript;
			acidScript.enemyScript.marineBaseScript = neuesMarineObj;

		}
	}

	/// <summary>
	/// Spawns an acid spitter under the given pool name and position and starts it with the
	/// portal's up vector, inside-portal set and the portal's spawn direction. Returns its
	/// GameObject.
	/// </summary>
	public virtual GameObject spawnAcidSpitter(string enemyToSpawn, Vector3 spawnPos) {
		Transform neuesObj = PoolManager.Pools["enemies"].prefabs[enemyToSpawn];
		EnemyMain_Move_AcidSpitter acidScript 
		= PoolManager.Pools["enemies"].Spawn(neuesObj, spawnPos, Quaternion.identity).
			GetComponent<EnemyMain_Move_AcidSpitter>();
		acidScript.initialize(this.transform.up, null, true, enemySpawnDir);
		return acidScript.gameObject;
}


	/// <summary>
	/// Returns the last entry whose name contains currentSpawnObjType as a substring, or null when
	/// none matches; the loop does not stop at the first match. A null list or a null entry throws.
	/// </summary>
	public GameObject getSpawnObjPrefab(string currentSpawnObjType, GameObject[] inputList) {
		GameObject returnVal = null;
		foreach(GameObject entry in inputList) {
			if (entry.name.Contains(currentSpawnObjType)) {
				returnVal = entry;
			}
		}
		return returnVal;
	}

	/// <summary>
	/// Shows the warning for alertTime seconds, then opens the door and hides the same warning.
	/// Arcade uses the normal circle, and endless uses the hard one when difficulty is above 1.
	/// Other modes show nothing but still open the door after the wait.
	/// </summary>
	public virtual IEnumerator showAlertCircle () {
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) {
			alertCircle.SetActive(true);
			alertCircleArrow.SetActive(true);
		}
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
			if (currentDifficulty > 1) {
				alertCircleHard.SetActive(true);
				alertCircleArrowHard.SetActive(true);
			}else {
				alertCircle.SetActive(true);
				alertCircleArrow.SetActive(true);
			}
		}
		yield return new WaitForSeconds(alertTime);
		// openDoor spawns the wave synchronously, so the enemies exist before the warning is
		// hidden in this same step.
		openDoor ();
		if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade) {
			alertCircle.SetActive(false);
			alertCircleArrow.SetActive(false);
		}

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
			if (currentDifficulty > 1) {
				alertCircleHard.SetActive(false);
				alertCircleArrowHard.SetActive(false);
			}else {
				alertCircle.SetActive(false);
				alertCircleArrow.SetActive(false);
			}
		}
	}															

	/// <summary>
	/// Enables the occupancy trigger, swaps the closed-door graphic for the open one and lights the
	/// portal, which also spawns the wave. openPortalTrigger must have a Collider; both door
	/// graphics are optional.
	/// </summary>
	public virtual void openDoor () {
		openPortalTrigger.GetComponent<Collider>().enabled = true;
		if (portalDoorOpen != null) {
			portalDoorOpen.SetActive(true);
		}
		if (portalDoorClosed != null) {
			portalDoorClosed.SetActive(false);
		}
		fadeInLight ();
	}

	/// <summary>
	/// Hides every alert graphic, marks the close as in progress and starts closeDoor. The normal
	/// alert objects are required and the hard ones optional. Update calls this with 0 for normal
	/// waves and with the clamped timer for Spider/Worm waves.
	/// </summary>
	public void callCloseDoor(float waitingTime = 1f) {
		alertCircle.gameObject.SetActive(false);
		alertCircleArrow.gameObject.SetActive(false);

		if (alertCircleHard != null) {
			alertCircleHard.gameObject.SetActive(false);
		}
		if (alertCircleArrowHard != null) {
			alertCircleArrowHard.gameObject.SetActive(false);
		}
		closingDoorIsActivated = true;
		StartCoroutine(closeDoor(waitingTime));
	}

	/// <summary>
	/// Waits waitingTime seconds, then closes through fadeOutLight, unless hasFireWorm is set.
	/// </summary>
	public IEnumerator closeDoor(float waitingTime = 1f) {
		if (hasFireWorm) {
			yield break;
		}
		yield return new WaitForSeconds(waitingTime);
		fadeOutLight ();

	}

	/// <summary>
	/// Makes the light fully opaque at once, then spawns the wave. portalIsOpen is set only
	/// afterwards, so Update's close checks begin after the enemies exist.
	/// </summary>
	void fadeInLight() {
		if (portalLight != null) {
			portalLight.SetActive(true);
			portalLightSprite.color = new Color(1f,  1f,  1f, 1.0f);
		}



		spawnEnemies();
		portalIsOpen = true;


	}

	/// <summary>
	/// Makes the light fully transparent at once while the light object stays active, then shows
	/// the closed door and hides the open one. Clearing portalIsOpen and closingDoorIsActivated
	/// lets a later initialize run the whole cycle again.
	/// </summary>
	public virtual void fadeOutLight() {
		if (portalLight != null) {
			portalLightSprite.color = new Color(1f,  1f,  1f, 0.0f);
		}



		if (portalDoorClosed != null) {
			portalDoorClosed.SetActive(true);

		}
		if (portalDoorOpen != null) {
			portalDoorOpen.SetActive(false);
		}



		portalIsOpen = false;
		closingDoorIsActivated = false;

	}




}
