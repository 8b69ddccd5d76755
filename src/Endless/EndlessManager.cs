/*
 * Holds endless-mode settings and per-player unlock state, and runs the timed spawning of weapon
 * crates, gold bugs and starting scientists. Awake registers one static Instance and destroys
 * later duplicates. Start enables the state machine and launches coroutines that reschedule
 * themselves. Each unlock entry keeps a currentLevel array indexed by player slot (1 or 2), and a
 * value above zero counts as unlocked. The crate loop, getRandomWeaponType, isUnlocked and
 * upgradeIsAvaiable read this state, and the debug OnGUI writes it.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using System;
public class EndlessManager : MonoBehaviour {

	[Header("Generic Settings")]
	public int livesTotal = 4;
	public int livesRegular = 3;
	public int livesHardcore = 1;
	public enum Difficulty {regular,hard}
	public Difficulty currentDiffuclty = Difficulty.regular;
	public int initCoins = 150;
	public float powerupRingAddBonus = 0.2f;
	public float hardDiffMulti = 2f;

	[Header("SETUP")]
	public FSM_StateManager fsmManager;
	public EndlessWaves waveScript;

	public AudioSource[] allBGAudioClips;

	[Header("DEBUG")]
	public bool showUnlockDebugGUI = false;
	public bool showDifficultyMenu = false;
	public bool showReadyMenu = false;
	public bool showCountdown = false;

	[Header("Scientist Settings")]
	public int scientistIncomingAtStart;
	public Transform scientistPrefab;
	public Transform cratesPrefab;

	[Header("Health Settings")]
	public int addHealthPerWave = -5;
	public int addHealthPerWaveClamp = 5;

	[Header("Revive Settings")]
	public int revivalCountdownSec = 5;
	public int revivalCountdownRemove = 1;
	public int revivalCountdownMin = 3;
	public int revivalPushesToRevive = 6;
	public int revivalScoreBonus = 50;
	public float minDistForReviveButton = 200f;

	[Header("Crate Settings")]
	public bool cratesCanSpawn = true;
	/// <summary>
	/// x and y are the minimum and maximum seconds between crate spawns for one player, passed to
	/// Random.Range.
	/// </summary>
	public Vector2 cratesSpawnRate;
	/// <summary>
	/// Used instead of cratesSpawnRate once that player has the bonus weapon entry unlocked.
	/// </summary>
	public Vector2 cratesSpawnRateBonus;

	[Header("Gold Bug Settings")]
	public bool goldBugCanSpawn = true;
	public Transform goldBugPrefab;
	/// <summary>
	/// x and y are the minimum and maximum seconds between gold bug spawn attempts.
	/// </summary>
	public Vector2 goldBugSpawnRate;

	[Header("Combo Settings")]
	public int[] allComboLimits;
	public string[] allComboTexts;

	[Header("Time Coin")]
	public float timeCoinBonustime = 1f;
	public float timeCoinProbabilitySingle = 0.3f;
	public float timeCoinProbabilityMulti = 0.2f;

	[HideInInspector]
	public UIManager_endless uiScript;

	[Header("Unlocks")]
	public EndlessWeaponUnlocks[] allWeaponUnlocks;
	public EndlessPowerupUnlocks[] allPowerupUnlocks;
	public EndlessPerkUnlocks[] allPerkUnlocks;

	public enum allWeapons{none,machineGun,gatlingGun,railGun,lightningGun,rocketLauncher,bonus}
	public enum allPowerups{none,speed,freeze,rockets,bonus,bubble}
	public enum allPerks{none,faster,combo,shield,bonus,health}

	/// <summary>
	/// Per-player debug toggle states, rewritten by OnGUI every frame and then read for the bonus
	/// checks.
	/// </summary>
	bool machineGunBool1,machineGunBool2;
	bool railGunBool1,railGunBool2;
	bool gatlingGunBool1,gatlingGunBool2;
	bool lightningGunBool1,lightningGunBool2;
	bool rocketLauncherBool1,rocketLauncherBool2;

	bool speedPowerBool1,speedPowerBool2;
	bool freezePowerBool1,freezePowerBool2;
	bool rocketPowerBool1,rocketPowerBool2;
	bool bubblePowerBool1,bubblePowerBool2;

	bool perkFaster1,perkFaster2;
	bool perkHealth1,perkHealth2;
	bool perkCombo1,perkCombo2;
	bool perkRun1,perkRun2;
	bool perkShield1,perkShield2;

	bool upgradeIsAvaiableForFirstTime = true;

	/*GUI*/
	void OnGUI(){
		// buttonHeigth is used as the rect width and buttonSpacing as the rect height, while
		// labelHeight serves as the first column's x. The derived column x values are col2 = 90,
		// col3 = 220, col4 = 310, col5 = 440 and col6 = 530.
		float buttonWidth = 100;
		float buttonHeigth = 80;
		float buttonSpacing = 20;

		float labelHeight = 5;

		float col2 = buttonHeigth + 10;

		float col3 = col2 + buttonHeigth + 50;
		float col4 = col3 + buttonHeigth + 10;

		float col5 = col4 + buttonHeigth + 50;
		float col6 = col5 + buttonHeigth + 10;

		if(showUnlockDebugGUI){

		GUI.Label(new Rect(labelHeight,100,buttonHeigth,buttonSpacing), "WEAPON UNLOCKS");

		// Each toggle shows a level as a bool (any nonzero value is true) and writes back 0 or 1,
		// so while this GUI is shown, any level above 1 is stored as 1. Weapon entries 0 to 4 are
		// the toggles, and entry 5 is the bonus.
		machineGunBool1 = GUI.Toggle(new Rect(labelHeight,130,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[0].currentLevel[1]), "Machine Gun");
		Instance.allWeaponUnlocks[0].currentLevel[1] = System.Convert.ToInt32(machineGunBool1);
		machineGunBool2 = GUI.Toggle(new Rect(col2,130,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[0].currentLevel[2]), "Machine Gun");
		Instance.allWeaponUnlocks[0].currentLevel[2] = System.Convert.ToInt32(machineGunBool2);

		railGunBool1 = GUI.Toggle(new Rect(labelHeight,150,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[1].currentLevel[1]), "Rail Gun");
		Instance.allWeaponUnlocks[1].currentLevel[1] = System.Convert.ToInt32(railGunBool1);
		railGunBool2 = GUI.Toggle(new Rect(col2,150,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[1].currentLevel[2]), "Rail Gun");
		Instance.allWeaponUnlocks[1].currentLevel[2] = System.Convert.ToInt32(railGunBool2);

		lightningGunBool1 = GUI.Toggle(new Rect(labelHeight,170,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[2].currentLevel[1]), "Light. Gun");
		Instance.allWeaponUnlocks[2].currentLevel[1] = System.Convert.ToInt32(lightningGunBool1);
		lightningGunBool2 = GUI.Toggle(new Rect(col2,170,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[2].currentLevel[2]), "Light. Gun");
		Instance.allWeaponUnlocks[2].currentLevel[2] = System.Convert.ToInt32(lightningGunBool2);

		rocketLauncherBool1 = GUI.Toggle(new Rect(labelHeight,190,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[3].currentLevel[1]), "rocket Gun");
		Instance.allWeaponUnlocks[3].currentLevel[1] = System.Convert.ToInt32(rocketLauncherBool1);
		rocketLauncherBool2 = GUI.Toggle(new Rect(col2,190,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[3].currentLevel[2]), "rocket Gun");
		Instance.allWeaponUnlocks[3].currentLevel[2] = System.Convert.ToInt32(rocketLauncherBool2);

		gatlingGunBool1 = GUI.Toggle(new Rect(labelHeight,210,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[4].currentLevel[1]), "gatling Gun");
		Instance.allWeaponUnlocks[4].currentLevel[1] = System.Convert.ToInt32(gatlingGunBool1);
		gatlingGunBool2 = GUI.Toggle(new Rect(col2,210,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allWeaponUnlocks[4].currentLevel[2]), "gatling Gun");
		Instance.allWeaponUnlocks[4].currentLevel[2] = System.Convert.ToInt32(gatlingGunBool2);

		// The bonus entry is never toggled directly: it is set to 1 only when all five weapon
		// toggles in that player's column are on, and reset to 0 otherwise.
		if(machineGunBool1 && railGunBool1 && lightningGunBool1 && rocketLauncherBool1 && gatlingGunBool1){
			GUI.Toggle(new Rect(labelHeight,230,buttonHeigth,buttonSpacing), true, "BONUS");
			Instance.allWeaponUnlocks[5].currentLevel[1] = 1;
		}else{
			GUI.Toggle(new Rect(labelHeight,230,buttonHeigth,buttonSpacing), false, "BONUS");
			Instance.allWeaponUnlocks[5].currentLevel[1] = 0;
		}
		if(machineGunBool2 && railGunBool2 && lightningGunBool2 && rocketLauncherBool2 && gatlingGunBool2){
			GUI.Toggle(new Rect(col2,230,buttonHeigth,buttonSpacing), true, "BONUS");Instance.allWeaponUnlocks[5].currentLevel[2] = 1;
		}else{
			GUI.Toggle(new Rect(col2,230,buttonHeigth,buttonSpacing), false, "BONUS");
			Instance.allWeaponUnlocks[5].currentLevel[2] = 0;
		}

		GUI.Label(new Rect(col3,100,buttonHeigth,buttonSpacing), "POWERUP UNLOCKS");

		speedPowerBool1 = GUI.Toggle(new Rect(col3,130,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[0].currentLevel[1]), "Speed");
		Instance.allPowerupUnlocks[0].currentLevel[1] = System.Convert.ToInt32(speedPowerBool1);
		speedPowerBool2 = GUI.Toggle(new Rect(col4,130,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[0].currentLevel[2]), "Speed");
		Instance.allPowerupUnlocks[0].currentLevel[2] = System.Convert.ToInt32(speedPowerBool2);

		freezePowerBool1 = GUI.Toggle(new Rect(col3,150,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[1].currentLevel[1]), "Freeze");
		Instance.allPowerupUnlocks[1].currentLevel[1] = System.Convert.ToInt32(freezePowerBool1);
		freezePowerBool2 = GUI.Toggle(new Rect(col4,150,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[1].currentLevel[2]), "Freeze");
		Instance.allPowerupUnlocks[1].currentLevel[2] = System.Convert.ToInt32(freezePowerBool2);

		rocketPowerBool1 = GUI.Toggle(new Rect(col3,170,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[2].currentLevel[1]), "Rockets");
		Instance.allPowerupUnlocks[2].currentLevel[1] = System.Convert.ToInt32(rocketPowerBool1);
		rocketPowerBool2 = GUI.Toggle(new Rect(col4,170,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[2].currentLevel[2]), "Rockets");
		Instance.allPowerupUnlocks[2].currentLevel[2] = System.Convert.ToInt32(rocketPowerBool2);

		bubblePowerBool1 = GUI.Toggle(new Rect(col3,190,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[3].currentLevel[1]), "Bubble");
		Instance.allPowerupUnlocks[3].currentLevel[1] = System.Convert.ToInt32(bubblePowerBool1);
		bubblePowerBool2 = GUI.Toggle(new Rect(col4,190,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPowerupUnlocks[3].currentLevel[2]), "Bubble");
		Instance.allPowerupUnlocks[3].currentLevel[2] = System.Convert.ToInt32(bubblePowerBool2);

		// Same rule for powerups: entry 4 becomes 1 only when entries 0 to 3 are all on for that
		// player.
		if(speedPowerBool1 && freezePowerBool1 && rocketPowerBool1 && bubblePowerBool1){
			GUI.Toggle(new Rect(col3,210,buttonHeigth,buttonSpacing), true, "BONUS");
			Instance.allPowerupUnlocks[4].currentLevel[1] = 1;
		}else{
			GUI.Toggle(new Rect(col3,210,buttonHeigth,buttonSpacing), false, "BONUS");
			Instance.allPowerupUnlocks[4].currentLevel[1] = 0;
		}
		if(speedPowerBool2 && freezePowerBool2 && rocketPowerBool2 && bubblePowerBool2){
			GUI.Toggle(new Rect(col4,210,buttonHeigth,buttonSpacing), true, "BONUS");
			Instance.allPowerupUnlocks[4].currentLevel[2] = 1;
		}else{
			GUI.Toggle(new Rect(col4,210,buttonHeigth,buttonSpacing), false, "BONUS");
			Instance.allPowerupUnlocks[4].currentLevel[2] = 0;
		}

		GUI.Label(new Rect(col5,100,buttonHeigth,buttonSpacing), "PERK UNLOCKS");

		perkFaster1 = GUI.Toggle(new Rect(col5,130,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[0].currentLevel[1]), "Run Perk");
		Instance.allPerkUnlocks[0].currentLevel[1] = System.Convert.ToInt32(perkFaster1);
		perkFaster2 = GUI.Toggle(new Rect(col6,130,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[0].currentLevel[2]), "Run Perk");
		Instance.allPerkUnlocks[0].currentLevel[2] = System.Convert.ToInt32(perkFaster2);

		perkCombo1 = GUI.Toggle(new Rect(col5,150,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[1].currentLevel[1]), "Combo");
		Instance.allPerkUnlocks[1].currentLevel[1] = System.Convert.ToInt32(perkCombo1);
		perkCombo2 = GUI.Toggle(new Rect(col6,150,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[1].currentLevel[2]), "Combo");
		Instance.allPerkUnlocks[1].currentLevel[2] = System.Convert.ToInt32(perkCombo2);

		perkShield1 = GUI.Toggle(new Rect(col5,170,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[2].currentLevel[1]), "Shield");
		Instance.allPerkUnlocks[2].currentLevel[1] = System.Convert.ToInt32(perkShield1);
		perkShield2 = GUI.Toggle(new Rect(col6,170,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[2].currentLevel[2]), "Shield");
		Instance.allPerkUnlocks[2].currentLevel[2] = System.Convert.ToInt32(perkShield2);

		perkHealth1 = GUI.Toggle(new Rect(col5,190,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[3].currentLevel[1]), "Health");
		Instance.allPerkUnlocks[3].currentLevel[1] = System.Convert.ToInt32(perkHealth1);
		perkHealth2 = GUI.Toggle(new Rect(col6,190,buttonHeigth,buttonSpacing), System.Convert.ToBoolean(Instance.allPerkUnlocks[3].currentLevel[2]), "Health");
		Instance.allPerkUnlocks[3].currentLevel[2] = System.Convert.ToInt32(perkHealth2);

		// Same rule for perks: entry 4 becomes 1 only when entries 0 to 3 are all on for that
		// player.
		if(perkFaster1 && perkCombo1 && perkShield1 && perkHealth1){
			GUI.Toggle(new Rect(col5,210,buttonHeigth,buttonSpacing), true, "BONUS");
			Instance.allPerkUnlocks[4].currentLevel[1] = 1;
		}else{
			GUI.Toggle(new Rect(col5,210,buttonHeigth,buttonSpacing), false, "BONUS");
			Instance.allPerkUnlocks[4].currentLevel[1] = 0;
		}
		if(perkFaster2 && perkCombo2 && perkShield2 && perkHealth2){
			GUI.Toggle(new Rect(col6,210,buttonHeigth,buttonSpacing), true, "BONUS");
			Instance.allPerkUnlocks[4].currentLevel[2] = 1;
		}else{
			GUI.Toggle(new Rect(col6,210,buttonHeigth,buttonSpacing), false, "BONUS");
			Instance.allPerkUnlocks[4].currentLevel[2] = 0;
		}
	}
	}

	/// <summary>
	/// Returns true as soon as any player can afford any item that player has not unlocked yet
	/// (level 0), across weapons, powerups and perks. Price equal to money counts as affordable:
	/// price 100 with 100 money gives true. In single player, slot 1 is checked whatever the
	/// controller's playerNumber is.
	/// </summary>
	public bool upgradeIsAvaiable(){

		bool anyUpgradeAvaiable = false;

		foreach(HarryController harryController in LevelManager.Instance.allHarryCtrlScripts){
			int playerNumber = 0;
			if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer){
				playerNumber = 1;
			}else{
				playerNumber = harryController.playerNumber;
			}

			foreach(EndlessWeaponUnlocks item in allWeaponUnlocks){
				if(item.price <= harryController.currentLevelMoney && item.currentLevel[playerNumber]==0){
					return true;
				}
			}

			foreach(EndlessPowerupUnlocks item in allPowerupUnlocks){
				if(item.price <= harryController.currentLevelMoney && item.currentLevel[playerNumber]==0){
					return true;
				}
			}

			foreach(EndlessPerkUnlocks item in allPerkUnlocks){
				if(item.price <= harryController.currentLevelMoney && item.currentLevel[playerNumber]==0){
					return true;
				}
			}
		}

		// Reached only when no item matched, so this is false.
		return anyUpgradeAvaiable;
	}
		
	public static EndlessManager Instance{
		get;private set;
	}
	/// <summary>
	/// The first instance keeps Instance. A later one destroys its whole GameObject and returns
	/// before it can overwrite the reference.
	/// </summary>
	void Awake(){

		if (Instance != null && Instance != this) {
			Destroy(this.gameObject);
			return;
		}
		Instance = this;

		// Needs a scene object named "_UIManager_endless". If it is absent, Find returns null and
		// the GetComponent call throws.
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();

	}

	/// <summary>
	/// Activates the state machine, then starts the spawn loops. Single player gets one crate loop
	/// for slot 1, and two players get one loop each with its own spawn area. Every loop restarts
	/// itself, so it runs until this GameObject is deactivated or destroyed.
	/// </summary>
	void Start(){

		fsmManager.gameObject.SetActive(true);
		fsmManager.enabled = true;

		// init weapon crates
		if(GameManager.Instance.currentPlayers == GameManager.players.singlePlayer){
			StartCoroutine(spawnWeaponCrate("weaponCrateSpawnRangeSingle", 1));
		}else{
			StartCoroutine(spawnWeaponCrate("weaponCrateSpawnRangePlayer_1", 1));
			StartCoroutine(spawnWeaponCrate("weaponCrateSpawnRangePlayer_2", 2));
		}

		//init gold bugs
		StartCoroutine(spawnGoldBug());

		spawnRunningScientists();
}

	/// <summary>
	/// Spawns from the "scientists" pool. Each spawn point is HarrySpawnPos shifted left by 50 per
	/// index, 50 down and 5 forward in z. Each scientist is initialized in running-in mode.
	/// </summary>
	private void spawnRunningScientists(){

		for(int i = 0; i < scientistIncomingAtStart; i++){

			GameObject harrySpawn = GameObject.Find("HarrySpawnPos");
			float posX = harrySpawn.transform.position.x - (i * 50);
			Vector3 spawnPoint = new Vector3(posX, harrySpawn.transform.position.y - 50, harrySpawn.transform.position.z + 5);

			Scientist_Base spawnedScientist = PoolManager.Pools["scientists"].Spawn(scientistPrefab, spawnPoint, new Quaternion(0,0,0,0)).GetComponentInChildren<Scientist_Base>();
			spawnedScientist.initialize(Scientist_Base.spawnModes.runningIn,null,new Vector3());
		}
	}
	/// <summary>
	/// Waits a random time in goldBugSpawnRate, then tries one spawn at a random floor portal;
	/// Random.Range with ints excludes the maximum, so the index stays within the list. At least
	/// one portal script must be registered. The loop reschedules itself only while goldBugCanSpawn
	/// is true: once a check finds it false, the loop ends for good. A paused wave or any other UI
	/// state skips that spawn but keeps the loop going.
	/// </summary>
	private IEnumerator spawnGoldBug(){

		yield return new WaitForSeconds(UnityEngine.Random.Range(goldBugSpawnRate[0],goldBugSpawnRate[1]));

		if(goldBugCanSpawn){

			PortalSpawner portalScript = LevelManager.Instance.allFloorPortalScripts[UnityEngine.Random.Range(0,LevelManager.Instance.allFloorPortalScripts.Count)];

			int initSpawnDir = 1;
			// Random direction, -1 or 1, each with even odds.
			if(UnityEngine.Random.value < 0.5f){
				initSpawnDir = -1;
			}
			if(!waveScript.pauseIsOn && UIManager.Instance.fsmManager.currentState.GetType() == typeof(State_GUI_endless_updateGUI)){
				portalScript.initializeForEndless(1, 10, 1, 10, "Enemy_BouncingBlob_chest", 2,initSpawnDir,1);
			}

			StartCoroutine(spawnGoldBug());
		}

	}

	/// <summary>
	/// One crate cycle for one player. The wait uses the bonus range if that player has the bonus
	/// weapon entry unlocked, and the normal range otherwise. After the wait it picks a weapon
	/// among those unlocked. With none unlocked, no crate appears, but the cycle still restarts, so
	/// a crate can appear later once something gets unlocked.
	/// </summary>
	private IEnumerator spawnWeaponCrate(string spawnObjName, int playerNumber){

		// Looked up again on every cycle, because each cycle is a fresh coroutine call.
		GameObject spawnObj = GameObject.Find(spawnObjName);

		float randTime = 0;

		// The none values keep the query on the weapon category.
		if(isUnlocked(playerNumber, HarryController.weaponTypes.bonus ,HarryController.powerupTypes.none ,HarryController.perkTypes.none)){
			randTime = UnityEngine.Random.Range(cratesSpawnRateBonus[0],cratesSpawnRateBonus[1]);
		}else{
			randTime = UnityEngine.Random.Range(cratesSpawnRate[0],cratesSpawnRate[1]);
		}

		yield return new WaitForSeconds(randTime);

		HarryController.weaponTypes randomUnlockedWeapon = getRandomWeaponType(playerNumber);

		if(randomUnlockedWeapon != HarryController.weaponTypes.none){
			createWeaponCrate(randomUnlockedWeapon, spawnObj);
		}

		StartCoroutine(spawnWeaponCrate(spawnObjName, playerNumber));
	}

	/// <summary>
	/// Places the crate at a random x inside the spawn object's collider bounds, at the bottom y of
	/// those bounds, and 5 units in front of the main Harry's z. The spawn object must have a
	/// Collider. The spawn effect comes from the "effects" pool before the crate is taken from the
	/// "scientists" pool and given its weapon type.
	/// </summary>
	public void createWeaponCrate(HarryController.weaponTypes inputWeaponType, GameObject spawnObj){

		Vector3 spawnPoint = new Vector3 (UnityEngine.Random.Range(spawnObj.GetComponent<Collider>().bounds.min.x, spawnObj.GetComponent<Collider>().bounds.max.x), spawnObj.GetComponent<Collider>().bounds.min.y, LevelManager.Instance.harryCtrlScript.transform.position.z + 5);
		Transform effectPrefab = PoolManager.Pools["effects"].prefabs["CrateSpawn"];
		PoolManager.Pools["effects"].Spawn(effectPrefab, spawnPoint, new Quaternion(0,0,0,0));
		WeaponCrate spawnedCrate = PoolManager.Pools["scientists"].Spawn(cratesPrefab, spawnPoint, new Quaternion(0,0,0,0)).GetComponent<WeaponCrate>();
		spawnedCrate.initialize(inputWeaponType);

	}

	/// <summary>
	/// Collects this player's unlocked weapon types, leaving out none and bonus, and picks one with
	/// even odds. With two unlocked, Random.Range(0, 2) returns 0 or 1. Returns none if the list is
	/// empty.
	/// </summary>
	public HarryController.weaponTypes getRandomWeaponType(int playerNumber){

		List<HarryController.weaponTypes> unlockedWeapons = new List<HarryController.weaponTypes>();

		foreach(EndlessWeaponUnlocks item in allWeaponUnlocks){
			if(item.weaponType != HarryController.weaponTypes.none && item.weaponType != HarryController.weaponTypes.bonus && item.weaponType != HarryController.weaponTypes.none && item.currentLevel[playerNumber] > 0){
				unlockedWeapons.Add(item.weaponType);
			};
		}

		if(unlockedWeapons.Count == 0){
			return HarryController.weaponTypes.none;
		}

		return unlockedWeapons[UnityEngine.Random.Range(0,unlockedWeapons.Count)];

	}

	/// <summary>
	/// True if this player has unlocked at least one real powerup, that is, not none or bonus.
	/// </summary>
	public bool hasUnlockedPowerup(int playerNumber){
		bool hasUnlockedPowerup = false;

		foreach(EndlessPowerupUnlocks item in allPowerupUnlocks){
			if(item.powerupType != HarryController.powerupTypes.none && item.powerupType != HarryController.powerupTypes.bonus && item.currentLevel[playerNumber] > 0){
				return true;
			};
		}

		return hasUnlockedPowerup;
	}

	/// <summary>
	/// Searches weapons, then powerups, then perks, and returns true at the first entry whose type
	/// matches and whose level for this player is above zero. Callers pass none for the categories
	/// they are not asking about, as spawnWeaponCrate does.
	/// </summary>
	public bool isUnlocked(int playerNumber, HarryController.weaponTypes weaponType, HarryController.powerupTypes powerupType, HarryController.perkTypes perkType){

		foreach(EndlessWeaponUnlocks item in allWeaponUnlocks){
			if(item.weaponType == weaponType && item.currentLevel[playerNumber] > 0){
				return true;
			}
		}

		foreach(EndlessPowerupUnlocks item in allPowerupUnlocks){
			if(item.powerupType == powerupType && item.currentLevel[playerNumber] > 0){
				return true;
			}
		}

		foreach(EndlessPerkUnlocks item in allPerkUnlocks){
			if(item.perkType == perkType && item.currentLevel[playerNumber] > 0){
				return true;
			}
		}

		return false;

	}

	/// <summary>
	/// Returns the price of the first entry whose type matches, searching weapons before powerups
	/// and powerups before perks. Returns 0 when nothing matches. The price does not depend on
	/// playerNumber.
	/// </summary>
	public int getUnlockPrice(int playerNumber, HarryController.weaponTypes weaponType, HarryController.powerupTypes powerupType, HarryController.perkTypes perkType){

		foreach(EndlessWeaponUnlocks item in allWeaponUnlocks){
			if(item.weaponType == weaponType){
				return item.price;
			}
		}

		foreach(EndlessPowerupUnlocks item in allPowerupUnlocks){
			if(item.powerupType == powerupType){
				return item.price;
			}
		}

		foreach(EndlessPerkUnlocks item in allPerkUnlocks){
			if(item.perkType == perkType){
				return item.price;
			}
		}

		return 0;
	}

	/// <summary>
	/// Only exact matches fire. With limits {5, 10}, a combo of 10 shows text 1 and a combo of 7
	/// shows nothing. The notification always goes to the main Harry controller, and a limit listed
	/// twice fires twice.
	/// </summary>
	public void callComboNotification(int currentCombo){
		for(int i = 0; i < allComboLimits.Length; i++){
			if(allComboLimits[i] == currentCombo){
				UIManager.Instance.showComboNotification(LevelManager.Instance.harryCtrlScript,allComboTexts[i]);
			}
		}
	}
}
