/*
 * The central hub of a level: it holds the level's setup, tuning values and scene references, and
 * other scripts reach it through the static Instance. Awake takes the scene's Player-tagged object
 * as the first Harry, and Start enables the level FSM so that it can enter its start state. Each
 * frame, Update moves the FSM from State_Level_init to State_Level_isPlaying once the HUD
 * countdown finishes. It also counts played seconds while a playing state runs and nothing is
 * frozen, and it lets a scene loaded in the background activate. The other methods are helpers for
 * spawning players and weapon crates, counting combos, finding hittable enemies and showing touch
 * controls or alarm lights.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// Set by the first LevelManager to wake; any later copy destroys itself in Awake.
	/// </summary>
	public static LevelManager Instance;

	public enum levelModes {
		normal,
		tutorialLevel,
		training,
		elevator,
		bossFight,
		endless,
		limitedAmmo
	}

	[Header ("SETUP")]
	public levelModes currentLevelMode = levelModes.normal;
	public int currentLevelNumber; // index into GameManager.allLevelSettings
	public FSM_StateManager fsmManager; // Level FSM: State_Level_init -> isPlaying <-> isPaused (or the *_endless states)
	public GameObject harryPrefab; // created by createSinglePlayer (endless / multiplayer)
	public Collider outerStageBoundaries;
	public Collider weaponCrateSpawnRange; // weapon crates of the story waves drop in here
	public List<PortalSpawner> allPortalScripts = new List<PortalSpawner>();
	public List<PortalSpawner> allFloorPortalScripts = new List<PortalSpawner>();
	public int randomSeedOffset;

	[Header ("START OF THE LEVEL")]
	public bool showDialogueAtStart = false;
	public bool showMessageBoxAtStart = true;
	public bool showCountdownAtStart = true;

	[Header ("CONTROLS")]
	public GameObject movementControlsObj; // left/right touch arrows
	public GameObject fireControlsObj;
	public GameObject dashControlsObj;
	public GameObject dialogueAdvancerObj;
	public GameObject leftDownObj; // pressed state of the left arrow
	public GameObject rightDownObj; // pressed state of the right arrow
	public GameObject[] allAlarmLights = new GameObject[0];

	[Header ("AUDIO")]
	public AudioSource audioMainBGSound;
	public AudioSource audioDecontaminationSmoke;
	public float bgSoundFadeTime = 1f;

	[Header ("POWERUPS (percent)")]
	public int powerupHealthProbability = 15;
	public int powerupWeaponProbability = 10;
	public int powerupWeaponDamageProbability = 50;
	public int powerupWeaponSpeedProbability = 50;
	public float showExtraComboTextFor = 2f;

	[Header ("MARINES & SCIENTISTS")]
	public float marineEnergyLevel = 3f;
	public float marineReloadTime = 0.5f;
	public float marineDropGravity = 20f;
	public float marineDropGravityMult = 1.02f;
	public float marineDropLiftUpSpeed = 600f;
	public float marineDistToHarry = 100f;
	public float marineDistToHarryRand = 30f;
	public float marineFollowHarrySoftness = 0.3f;
	public float marineFollowMaxRandOffset = 50f;
	public float scientistDarkness = 0.5f;
	public float scientistWalkingSpeed = 300f;

	[HideInInspector]
	public HarryController harryCtrlScript;
	[HideInInspector]
	public HarryController harryCtrlScript_2;
	[HideInInspector]
	public HarryMovement harryMoveScript;
	[HideInInspector]
	public HarryMovement harryMoveScript_2;
	[HideInInspector]
	public List<HarryController> allHarryCtrlScripts = new List<HarryController>();
	[HideInInspector]
	public AudioSource currentBGMusic;
	[HideInInspector]
	public Scientist_Base deadScientist;
	[HideInInspector]
	public bool freezeIsOn = false;
	[HideInInspector]
	public bool introIsDone = false;
	[HideInInspector]
	public float currentLevelTime; // seconds played
	[HideInInspector]
	public float currentLevelTimeLeft;
	[HideInInspector]
	public int currentNumberOfPickedCrates;

	void Awake () {

		// A second LevelManager removes its own GameObject and returns before it touches Instance
		// or the Player, so the first one stays in charge.
		if(Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}

		Instance = this;

		// Harry of the scene (story levels)
		GameObject harryObj = GameObject.FindGameObjectWithTag("Player");
		// A scene without a Player-tagged object leaves harryCtrlScript, harryMoveScript and
		// allHarryCtrlScripts empty here.
		if (harryObj != null) {
			harryCtrlScript = harryObj.GetComponent<HarryController>();
			harryMoveScript = harryObj.GetComponent<HarryMovement>();
			allHarryCtrlScripts.Add(harryCtrlScript);
			// This needs SettingsManager.Instance to exist already when this Awake runs.
			SettingsManager.Instance.harryTrans = harryObj.transform;
		}
	}

	void Start () {
		// Enabling the FSM lets its Start or Update enter the start state; if the FSM was already
		// enabled, this has no effect.
		fsmManager.enabled = true;
	}

	void Update () {
		// the level starts when the countdown of the HUD has finished
		if (fsmManager.currentState != null && fsmManager.currentState.GetType() == typeof(State_Level_init)) {
			if (NotificationManager.Instance != null && NotificationManager.Instance.countDownHasFinished) {
				introIsDone = true;
				// changeState swaps the state at once, so the timer check below already counts
				// this same frame as played.
				fsmManager.changeState<State_Level_isPlaying>();
			}
		}

		// Time counts only in a playing state (story or endless), after the intro and while
		// freezeIsOn is false. Time.deltaTime is scaled, so slow motion also slows this clock.
		if (introIsDone && !freezeIsOn && fsmManager.currentState != null) {
			if (fsmManager.currentState.GetType() == typeof(State_Level_isPlaying) || fsmManager.currentState.GetType() == typeof(State_Level_isPlaying_endless)) {
				currentLevelTime += Time.deltaTime;
			}
		}

		// let a level loaded in the background in
		if (GameManager.Instance.asyncLevelLoading != null) {
			// Activation is released on the first Update that sees a pending load; clearing the
			// reference stops it being set again each frame.
			GameManager.Instance.asyncLevelLoading.allowSceneActivation = true;
			GameManager.Instance.asyncLevelLoading = null;
		}
	}

	/* PLAYERS *************************************************************************************************/

	public HarryController createSinglePlayer(string spawnPosName, int playerNumber) {
		// GameObject.Find only finds active objects, so the spawn point must be an active object
		// with exactly this name, or spawnPos is null.
		GameObject spawnPos = GameObject.Find(spawnPosName);
		GameObject newHarryObj = Instantiate(harryPrefab, spawnPos.transform.position, Quaternion.identity);
		HarryController newHarryCtrlScript = newHarryObj.GetComponent<HarryController>();
		newHarryCtrlScript.playerNumber = playerNumber;
		// Only player numbers of 1 or below become the transform that SettingsManager tracks; a
		// player 2 leaves it on the first Harry.
		if (playerNumber <= 1) SettingsManager.Instance.harryTrans = newHarryObj.transform;
		return newHarryCtrlScript;
	}

	/// <summary>
	/// Looks for a BulletBehaviour on the collider and then on its direct parent; if there is no
	/// bullet or the bullet has no owner, the hit is credited to the scene's harryCtrlScript.
	/// </summary>
	public HarryController getHarryCtrlScriptFromBulletCollider(Collider coll) {
		BulletBehaviour bulletScript = coll.GetComponent<BulletBehaviour>();
		if (bulletScript == null && coll.transform.parent != null) {
			bulletScript = coll.transform.parent.GetComponent<BulletBehaviour>();
		}
		if (bulletScript != null && bulletScript.harryCtrlScript != null) {
			return bulletScript.harryCtrlScript;
		}
		return harryCtrlScript;
	}

	/* COMBO ***************************************************************************************************/

	public void updateComboCounter(HarryController inputHarryCtrlScript) {
		// Example: a combo of 4 with a highest of 4 becomes 5 and 5; after a reset to 0, counting
		// back up leaves the highest at 5 until the combo passes it.
		inputHarryCtrlScript.currentCombo++;
		if (inputHarryCtrlScript.currentCombo > inputHarryCtrlScript.currentHighestCombo) {
			inputHarryCtrlScript.currentHighestCombo = inputHarryCtrlScript.currentCombo;
		}
		UIManager.Instance.updateCombo(inputHarryCtrlScript, inputHarryCtrlScript.currentCombo);

		if (GameManager.Instance.currentGameMode == GameManager.gameMode.endless) {
			EndlessManager.Instance.callComboNotification(inputHarryCtrlScript.currentCombo);
		}
	}

	public void resetComboCounter(HarryController inputHarryCtrlScript, bool showEffects) {
		inputHarryCtrlScript.currentCombo = 0;
		// Only the running combo is cleared; currentHighestCombo is kept, and showEffects is only
		// passed on to the UI.
		UIManager.Instance.hideComboBar(inputHarryCtrlScript, showEffects);
	}

	/* ENEMIES & CRATES ****************************************************************************************/

	// active enemies that can be hit: not dead, not invincible, not inside a portal.
	// friendly = the ones carrying a marine
	public List<GameObject> getAllVincibleEnemies(bool friendly, GameObject exclude) {
		List<GameObject> allVincibleEnemies = new List<GameObject>();

		foreach (GameObject enemyObj in GameObject.FindGameObjectsWithTag("enemy")) {
			if (!enemyObj.activeInHierarchy || enemyObj == exclude) continue;

			// A tagged object is either the enemy itself or a collider object that points to its
			// enemy through EnemyMain_Settings_Gen_Collider; both cases are resolved to the
			// enemy's own GameObject.
			EnemyMain_Settings_Base enemyScript = enemyObj.GetComponent<EnemyMain_Settings_Base>();
			if (enemyScript == null) {
				EnemyMain_Settings_Gen_Collider collScript = enemyObj.GetComponent<EnemyMain_Settings_Gen_Collider>();
				if (collScript != null) enemyScript = collScript.enemyScript;
			}
			// exclude is checked again on the resolved enemy, so passing an enemy also skips its
			// tagged collider objects.
			if (enemyScript == null || enemyScript.gameObject == exclude) continue;
			if (enemyScript.isDead || enemyScript.isInvincible || enemyScript.isInsidePortal) continue;

			// friendly true keeps only enemies that have a marineBaseScript, and false keeps only
			// those without one; Contains drops the duplicate when both an enemy and its collider
			// object carry the tag.
			if ((enemyScript.marineBaseScript != null) == friendly && !allVincibleEnemies.Contains(enemyScript.gameObject)) {
				allVincibleEnemies.Add(enemyScript.gameObject);
			}
		}

		return allVincibleEnemies;
	}

	public void createWeaponCrate(HarryController.weaponTypes inputWeaponType) {
		// X is random across the crate range's bounds, Y is the bottom of those bounds, and Z is
		// Harry's z plus 5. This reads harryCtrlScript, so it needs the Player that Awake found.
		Vector3 spawnPoint = new Vector3(Random.Range(weaponCrateSpawnRange.bounds.min.x, weaponCrateSpawnRange.bounds.max.x), weaponCrateSpawnRange.bounds.min.y, harryCtrlScript.transform.position.z + 5);
		Transform effectPrefab = PoolManager.Pools["effects"].prefabs["CrateSpawn"];
		PoolManager.Pools["effects"].Spawn(effectPrefab, spawnPoint, new Quaternion(0,0,0,0));

		Transform cratePrefab = PoolManager.Pools["scientists"].prefabs["weaponCrate"];
		WeaponCrate spawnedCrate = PoolManager.Pools["scientists"].Spawn(cratePrefab, spawnPoint, new Quaternion(0,0,0,0)).GetComponent<WeaponCrate>();
		// initialize runs after Spawn, so a crate taken from the pool gets the weapon type of this
		// drop.
		spawnedCrate.initialize(inputWeaponType);
	}

	// weapon types (index in GameManager.allWeaponUnlocks = HarryController.weaponTypes) the player has unlocked
	public List<int> getAllUnlockedWeaponTypes() {
		List<int> allUnlockedWeaponTypes = new List<int>();

		for (int i = 0; i < GameManager.Instance.allWeaponUnlocks.Length; i++) {
			// A weapon counts as unlocked when its currentLevel cast to int is above 0; the list
			// holds indexes, so unlock levels [0, 2, 1] give [1, 2].
			if ((int)GameManager.Instance.allWeaponUnlocks[i].currentLevel > 0) {
				allUnlockedWeaponTypes.Add(i);
			}
		}

		return allUnlockedWeaponTypes;
	}

	/* CONTROLS & LIGHTS ***************************************************************************************/

	public void activateTouchControls(bool isActive) {
		// Shows or hides the three touch-control groups together; the dialogue advancer and the
		// arrow pressed states are left as they are.
		activateMovementControls(isActive);
		activateFireControls(isActive);
		activateDashControls(isActive);
	}

	public void activateMovementControls(bool isActive) {
		showObj(movementControlsObj, isActive);
	}

	public void activateFireControls(bool isActive) {
		showObj(fireControlsObj, isActive);
	}

	public void activateDashControls(bool isActive) {
		showObj(dashControlsObj, isActive);
	}

	public void activateDialogueAdvancer(bool isActive) {
		showObj(dialogueAdvancerObj, isActive);
	}

	public void setLeftDownVisibility(bool isVisible) {
		showObj(leftDownObj, isVisible);
	}

	public void setRightDownVisibility(bool isVisible) {
		showObj(rightDownObj, isVisible);
	}

	public void turnOnAlarmLights() {
		foreach (GameObject alarmLight in allAlarmLights) {
			showObj(alarmLight, true);
		}
	}

	public void turnOffAlarmLights() {
		foreach (GameObject alarmLight in allAlarmLights) {
			showObj(alarmLight, false);
		}
	}

	/// <summary>
	/// Every control and alarm helper goes through this method, so an unassigned reference or a
	/// null entry in allAlarmLights is skipped.
	/// </summary>
	void showObj(GameObject obj, bool isActive) {
		if (obj != null) obj.SetActive(isActive);
	}
}
