/*
 * Runs an endless-mode wave sequence by counting down a wave timer and a sub-wave timer in
 * FixedUpdate while the level intro is done and nothing is frozen, paused or invalid. Each
 * sub-wave loads an XML asset for the current wave and sub-wave, keeps the "option" nodes of the
 * configured difficulty, picks one at random and hands each of its child spawn nodes to a randomly
 * chosen matching portal. callEndOfWaveEvent starts a bonus notification coroutine, which ends in
 * callNextWaveAfterEndOfWave and callNextWave, adding waveBonusTime to the remaining wave time.
 * The pauseIsOn flag is shared by the timers and the notification coroutines, and the
 * paused-screen close event restarts the chain through turnPauseOff.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class EndlessWaves : MonoBehaviour {
	
	public delegate void EndlessWavesEvent();
	/// <summary>
	/// Raised by callEndOfWaveEvent once an end of wave is accepted, which needs no busy portal and
	/// no pause.
	/// </summary>
	public static event EndlessWavesEvent waveScriptEndOfWavesReached;
	
	[Header ("SETUP")]
	public WaveSettings[] allWaves;

	[Header ("Upgrade Notification Settings")]
	public float showReminderUpgradeFor = 3f;
	public float showFirstTimeUpgradeFor = 3f;
	
	[Header ("SETTINGS")]
	public float notificationTime = 2f;
	public float pauseTime = 3f;
	public float waveEndNotificationTime = 5f;
	/// <summary>
	/// Starting wave time in seconds, used only for the first wave; later waves keep their leftover
	/// time plus waveBonusTime.
	/// </summary>
	public float totalTime = 30f;
	public float waveBonusTime = 15f;
	/// <summary>
	/// How far currentWaveIndex steps back when setNextWave finds it on the last entry of allWaves.
	/// For example, with 10 waves and a value of 3, index 9 becomes 6 and setNextWaveData then
	/// increments it to 7, so waves 7 to 9 repeat.
	/// </summary>
	public int waveEndGoBackNthWaves = 3;
	
	/// <summary>
	/// Each sub-wave timer is clamp(base + subWaveBonusTime + accumulated decrease,
	/// subWaveTimerMin, 10000); see calcSubWaveTime.
	/// </summary>
	public float subWaveTimerBase = 10f;
	public float subWaveTimerDecreasePerSubWave = -2f;
	public float subWaveTimerMin = 3f;
	
	[Header ("DEBUG")]
	public bool uiShowWaveIndex;
	public bool uiShowSubWaveIndex;
	public bool uiShowSubWaveTimer;
	public bool uiShowNextSubWaveSpawnTime;
	public bool uiShowWaveTimer;
	public float uiXOffset;
	
	[Header ("FOR TESTING")]
	public int startWithWave;
	public int startWithSubWave;
	/// <summary>
	/// When true, callNextWave waits pauseTime seconds with pauseIsOn set before it advances.
	/// </summary>
	public bool canPauseWaves;
	
	[HideInInspector]
	public int waveCounter = 1;
	[HideInInspector]
	public float currentWaveTimer;
	[HideInInspector]
	public float currentSubWaveTimer;
	[HideInInspector]
	public float totalWaveTime;
	[HideInInspector]
	public float nextSubWaveSpawnTime;
	[HideInInspector]
	public bool pauseIsOn = false;
	[HideInInspector]
	public int currentWaveIndex;
	[HideInInspector]
	public int currentSubWaveIndex;
	/// <summary>
	/// Set once the final sub-wave of the current wave has spawned, and cleared when a new wave is
	/// set.
	/// </summary>
	[HideInInspector]
	public bool lastSubWaveSpawned;
	[HideInInspector]
	public TextAsset currentXML;
	
	private List<PortalSpawner> allPortalSpawners;
	/// <summary>
	/// Option nodes of the matched difficulty from the last XML that getNextXML loaded;
	/// getRandomOption draws from this list.
	/// </summary>
	private List<XmlNode> allOptionsList;
	private XmlDocument xmlDoc = new XmlDocument();
	private bool firstWaveHasBeenShown;
	private bool firstSubWaveHasBeenShown;
	/// <summary>
	/// Cleared by callNextSubWave; while false, FixedUpdate stops both timers and OnGUI shows a
	/// warning.
	/// </summary>
	private bool isValid = true;

	private float subWaveBonusTime;
	private float subWaveDecreaseAmount;
	private float waveDecreaseAmount;
	private UIManager_endless uiScript;
	/// <summary>
	/// True during the bonus sequence, so updateWaveTimer does not bring back the end-of-wave
	/// countdown.
	/// </summary>
	private bool bonusBarIsActive;
	/// <summary>
	/// Latches so the out-of-time state change happens once per session.
	/// </summary>
	private bool calledEndRound;
	private Vector3 origBonusTextPos;

	/// <summary>
	/// Index of the last random pick, as returned by getRandOptionInt; getRandomOption uses it to
	/// avoid repeating an option.
	/// </summary>
	private int previousOptionIndex = -1;

	private void Awake() {
		// GameObject.Find returns null when no object has this name, so GetComponent would then
		// throw.
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}
	
	private void OnEnable() {
		// Subscribing only while enabled keeps the static event from calling a disabled instance.
		State_GUI_endless_showingPausedScreen.closeMenuEvent += turnPauseOff;
	}
	
	private void OnDisable() {
		State_GUI_endless_showingPausedScreen.closeMenuEvent -= turnPauseOff;
	}

	private void Start() {
		// Loads sub-wave 0 of the start wave now, so that allOptionsList is filled before the
		// first callEnemies in updateSubWaveTimer.
		getNextXML (startWithWave, 0);
		
		nextSubWaveSpawnTime = subWaveTimerBase;
		currentSubWaveTimer = nextSubWaveSpawnTime;
		
		// -1 marks "not started"; the first FixedUpdate tick replaces these with startWithWave and
		// startWithSubWave.
		currentWaveIndex = -1;
		currentSubWaveIndex = -1;
		
		firstWaveHasBeenShown = false;
		firstSubWaveHasBeenShown = false;
		lastSubWaveSpawned = false;
		
		totalWaveTime = 0;
		subWaveBonusTime = 0;
		subWaveDecreaseAmount = 0;
		waveCounter = startWithWave+1;
		waveDecreaseAmount = 0;
		// Kept so that each bonus sequence can put the bonus text back after moveMenu has tweened
		// it away.
		origBonusTextPos = uiScript.waveNotificationBonusTextMesh.transform.localPosition;
		
		previousOptionIndex = -1;
		calledEndRound = false;
		allPortalSpawners = LevelManager.Instance.allPortalScripts;
	}
	
	private void OnGUI() {
		if (uiShowWaveTimer) GUI.Label (new Rect(uiXOffset, 40, 200, 30), "Wave    Timer is: "+currentWaveTimer.ToString("000"));
		if (uiShowSubWaveTimer) GUI.Label (new Rect(uiXOffset, 70, 200, 30), "SubWave Timer is: "+currentSubWaveTimer.ToString("000"));
		
		
		if (uiShowWaveIndex) GUI.Label (new Rect(uiXOffset, 130, 200, 30), "Wave    Index is: "+currentWaveIndex.ToString("000"));		
		if (uiShowSubWaveIndex) GUI.Label (new Rect(uiXOffset, 160, 200, 30), "subWave Index is: "+currentSubWaveIndex.ToString("000"));
		
		if (!isValid) {
			GUI.Label (new Rect (Screen.width/2f, Screen.height/2f, 400, 200), "ATTENTION: Missing Subwaves in Wave "+currentWaveIndex);
		}
	}
	
	private void FixedUpdate() {
		// Both timers step by Time.fixedDeltaTime only while every condition holds, so pauses,
		// freezes and the intro do not use up wave time.
		if(LevelManager.Instance.introIsDone && 
		   !LevelManager.Instance.freezeIsOn && 
		   !pauseIsOn && 
		   isValid)
		{
			updateWaveTimer();
			updateSubWaveTimer();
		}
	}
	
	#region sub wave data
	private void updateWaveTimer() {
		currentWaveTimer -= Time.fixedDeltaTime;
		totalWaveTime += Time.fixedDeltaTime;
		
		// The first tick only sets things up. It overwrites the decrement just made with totalTime
		// and shows "WAVE 01" when startWithWave is 0.
		if (!firstWaveHasBeenShown) {
			firstWaveHasBeenShown = true;
			currentWaveIndex = startWithWave;
			currentWaveTimer = calcInitWaveTime();
			StartCoroutine(showWaveNotification("WAVE "+(currentWaveIndex+1).ToString("00"), notificationTime));
		}
		else {
			// When time runs out, waves pause and the GUI switches to the out-of-time state;
			// calledEndRound stops this from repeating each tick.
			if (currentWaveTimer <= 0 && !calledEndRound) {
				calledEndRound = true;
				pauseIsOn = true;
				uiScript.fsmManager.changeState<State_GUI_endless_outOfTime>();

			}
			// During the last waveEndNotificationTime seconds the countdown is shown, unless the
			// bonus sequence is running.
			if (currentWaveTimer <= waveEndNotificationTime && currentWaveTimer > 0 && !bonusBarIsActive) {

				uiScript.waveNotificationEndOfWaveContainer.SetActive(true);
				uiScript.waveNotificationEndOfWaveNextText.gameObject.SetActive(true);
				uiScript.waveNotificationEndOfWaveNumberText.gameObject.SetActive(true);
				uiScript.waveNotificationEndOfWaveBar.SetActive(true);
				// The alarm plays when the rounded timer differs from the number on screen. For
				// example, the text "5" is set at 4.6; at 4.4 the value rounds to 4, so the sound
				// plays and the text becomes "4". This needs the text to already hold an integer.
				if(int.Parse(uiScript.waveNotificationEndOfWaveNumberText.text) != int.Parse(currentWaveTimer.ToString("0"))) {
					SoundManager.Instance.playSoundSFX(uiScript.endlessAlarmSound,false);
				}
				uiScript.waveNotificationEndOfWaveNumberText.text = currentWaveTimer.ToString("0");
			}
		}
	}
	
	private void updateSubWaveTimer() {
		currentSubWaveTimer -= Time.fixedDeltaTime;
		
		// On a wave's first tick, enemies spawn from whatever XML getNextXML last loaded, without
		// advancing the index. Later ticks advance once the timer reaches zero and no portal is
		// busy, so the timer can go below zero while portals are busy.
		if (!firstSubWaveHasBeenShown) {
			firstSubWaveHasBeenShown = true;
			currentSubWaveIndex = startWithSubWave;
			callEnemies();
		}
		else {
			if (currentSubWaveTimer <= 0 && !isAnyPortalOpen()) {
				callNextSubWave(false);
			}
		}
	}
	
	private float calcInitWaveTime() {
		return totalTime;
	}
	
	/// <summary>
	/// Leftover time carries over: for example, 12 seconds left plus 15 gives 27.
	/// </summary>
	private float calcWaveTime(float currentTime) {
		float time = currentTime + waveBonusTime;
		
		return time;
	}

	/// <summary>
	/// The decrease accumulates across calls, and callNextWave passes 0, so it also carries across
	/// waves. With base 10 and -2 per sub-wave, successive spawns give 8, 6, 4, then 2, which is
	/// clamped to 3. subWaveBonusTime is only ever set to 0 here.
	/// </summary>
	private float calcSubWaveTime (float decreaseAmount) {
		subWaveDecreaseAmount += decreaseAmount;
		float time = Mathf.Clamp (subWaveTimerBase + subWaveBonusTime + subWaveDecreaseAmount, subWaveTimerMin, 10000);
		
		return time;
	}
	#endregion
	
	#region next wave logic
	
	/// <summary>
	/// Both paths show the new wave number. Here setNextWave has already incremented waveCounter;
	/// waitBeforeNextWave shows waveCounter+1 before it calls setNextWave.
	/// </summary>
	public void callNextWave() {
		uiScript.waveNotificationEndOfWaveContainer.SetActive(false);
		currentSubWaveTimer = calcSubWaveTime(0);
		
		//Optionally add a delay between waves
		if (canPauseWaves) {
			StartCoroutine (waitBeforeNextWave());
		}
		else {
			setNextWave();
			StartCoroutine(showWaveNotification("WAVE "+waveCounter.ToString("00"), notificationTime));
		}
	}
	
	IEnumerator waitBeforeNextWave() {
		float pausetotalTime = Time.time;
		
		pauseIsOn = true;
		
		yield return new WaitForSeconds(pauseTime);
		
		StartCoroutine(showWaveNotification("WAVE "+(waveCounter+1).ToString("00"), notificationTime));
		pauseIsOn = false;
		
		setNextWave();
	}
	
	private void setNextWave() {
		
		//Check if player has reached the end...
		if (allWaves.Length - 1 == currentWaveIndex) {
			Debug.LogWarning("No additional waves available... repeat the wave index "+currentWaveIndex);
			currentWaveIndex -= waveEndGoBackNthWaves;

			setNextWaveData();
		}
		//otherwise continue with the next wave
		else {
			setNextWaveData();
		}
	}
	
	private void setNextWaveData() {
		// Resetting these makes the next FixedUpdate tick treat the wave as fresh and spawn its
		// first sub-wave.
		currentSubWaveIndex = -1;
		firstSubWaveHasBeenShown = false;
		lastSubWaveSpawned = false;
		
		currentWaveTimer = calcWaveTime(currentWaveTimer);
		currentWaveIndex++;
		waveCounter++;
		
		//ATTENTION: Call this inbetween waves... so we prepare the xml to be spawned
		getNextXML(currentWaveIndex, 0);
		// Raises the health powerup probability each wave, clamped between addHealthPerWaveClamp
		// and 100.
		LevelManager.Instance.powerupHealthProbability = Mathf.Clamp(LevelManager.Instance.powerupHealthProbability + EndlessManager.Instance.addHealthPerWave, EndlessManager.Instance.addHealthPerWaveClamp, 100);
	}
	
	/// <summary>
	/// Parses the asset into the shared xmlDoc, replacing its previous contents. It checks that
	/// some "difficulty" element has a "value" equal to the configured difficulty; if none does,
	/// allOptionsList keeps the options of the previous load. The options themselves come from
	/// getElementForDifficulty, which reads every "option" whose parent has that value.
	/// </summary>
	private void getNextXML(int waveIndex, int subwaveIndex) {
		currentXML = allWaves[waveIndex].allSubWaves[subwaveIndex].xmlFile;
		xmlDoc.LoadXml(currentXML.text);		
		XmlNodeList allDifficultyNodes = xmlDoc.GetElementsByTagName("difficulty");
		
		XmlNode selectedDifficultyNode = null;
		
		foreach (XmlNode difficultyNode in allDifficultyNodes) {			
			int difficulty = getIntXMLAttr("value", difficultyNode);
			
			if (difficulty == allWaves[waveIndex].allSubWaves[subwaveIndex].difficulty) {
				selectedDifficultyNode = difficultyNode;
			}
		}
		
		if (selectedDifficultyNode == null) {
			Debug.LogWarning("No Matching difficulty found in the XML");
		}
		else {
			allOptionsList = getElementForDifficulty(xmlDoc, "option", allWaves[waveIndex].allSubWaves[subwaveIndex].difficulty);
		}
	}
	
	/// <summary>
	/// Once the last sub-wave has spawned (index+1 equals the count), this does nothing. Otherwise,
	/// when no portal is busy, it advances, loads that sub-wave's XML, spawns and shortens the
	/// timer. For example, with 3 sub-waves, index 0 spawns first, the calls reach 1 and then 2,
	/// which sets lastSubWaveSpawned.
	/// </summary>
	public void callNextSubWave (bool canCallUpgradeMenu = false) {
		if(currentSubWaveIndex + 1 == allWaves[currentWaveIndex].allSubWaves.Length) {
			return;
		}
		else if (currentSubWaveIndex == allWaves[currentWaveIndex].allSubWaves.Length-1) {
			Debug.LogWarning("ATTENTION!!! No more subWaves avaiable in the XML");
			isValid = false;
		}
		else
		if (!isAnyPortalOpen()) {
			currentSubWaveIndex++;

			getNextXML(currentWaveIndex, currentSubWaveIndex);
			callEnemies();
			currentSubWaveTimer = calcSubWaveTime(subWaveTimerDecreasePerSubWave);
			
			if (currentSubWaveIndex + 1 == allWaves[currentWaveIndex].allSubWaves.Length) {
				print ("lastWave is spawned");
				lastSubWaveSpawned = true;
			}
			else {
				lastSubWaveSpawned = false;				
			}
		}
		
	}

	#endregion
	
	#region notification on the UI
	/// <summary>
	/// Shows the wave banner, then hides it after duration seconds.
	/// </summary>
	IEnumerator showWaveNotification (string text, float duration) {
		uiScript.waveNotificationBar.SetActive(true);
		uiScript.waveNotificationTextMesh.gameObject.SetActive(true);
		uiScript.waveNotificationTextMesh.text = text;
		
		yield return new WaitForSeconds (duration);	
		uiScript.waveNotificationBar.SetActive(false);
		uiScript.waveNotificationTextMesh.gameObject.SetActive(false);

	}
	
	/// <summary>
	/// Holds pauseIsOn for the whole sequence so both timers stop. After 1s the "+bonus" text pops,
	/// and after 0.5s more it tweens to its target, passing playBonusEffect by name with this
	/// object.
	/// </summary>
	IEnumerator showBonusNotification (string text, float duration) {
		pauseIsOn = true;
		bonusBarIsActive = true;
		
		uiScript.waveNotificationEndOfWaveContainer.SetActive(false);
		
		uiScript.waveNotificationBonusTextMesh.gameObject.transform.localPosition = origBonusTextPos;
		
		uiScript.waveNotificationWaveClearedContainer.SetActive(true);
		
		uiScript.waveNotificationBonusTextMesh.gameObject.SetActive(false);
		
		// The upgrade reminder is shown only from the second wave on; wave 1 takes the first-time
		// branch below.
		if (EndlessManager.Instance.upgradeIsAvaiable() && waveCounter > 1) {
			uiScript.showUpgradeAvaiableReminderNotification();
			
			//show reminder upgradeNotification for x seconds
			StartCoroutine(hideUpgradeReminderNotificationAfter(showReminderUpgradeFor));
		}
		
		yield return new WaitForSeconds (1f);
		
		uiScript.waveNotificationBonusTextMesh.text = "+"+waveBonusTime.ToString("0.0");
		uiScript.waveNotificationBonusTextMesh.gameObject.SetActive(true);
		
		uiScript.waveNotificationBonusTextMesh.transform.localScale = Vector3.one;
		uiScript.punchScale (uiScript.waveNotificationBonusTextMesh.gameObject, new Vector3(5,5,5), 0.2f);
		
		yield return new WaitForSeconds (0.5f);
		uiScript.moveMenu(uiScript.waveNotificationBonusTextMesh.gameObject, uiScript.waveNotificationBonusTarget.transform.localPosition, 0.2f, iTween.EaseType.easeInBack, "playBonusEffect", this.gameObject);
		
		// On wave 1 with an upgrade available, the first-time notice replaces the cleared
		// container. The next wave waits showFirstTimeUpgradeFor seconds, while the notice hides
		// itself after a fixed 4 seconds.
		if (EndlessManager.Instance.upgradeIsAvaiable() && waveCounter == 1) {
			yield return new WaitForSeconds (0.1f);
			
			uiScript.waveNotificationWaveClearedContainer.SetActive(false);
			uiScript.waveNotificationBonusEffect.gameObject.SetActive(false);
			
			uiScript.showUpgradeAvaiableFirstTimeNotification();
			StartCoroutine(hideUpgradeFirstTimeNotificationAfter());
			
			yield return new WaitForSeconds (showFirstTimeUpgradeFor);
			StartCoroutine(callNextWaveAfterEndOfWave(0));
		}
		else {
			yield return new WaitForSeconds (0.5f);
			StartCoroutine(callNextWaveAfterEndOfWave(0));	
		}
		
	}
	
	/// <summary>
	/// Clears both pause flags before waiting, so the timers run again during waitingTime and until
	/// callNextWave.
	/// </summary>
	IEnumerator callNextWaveAfterEndOfWave (float waitingTime) {
		print ("now hiding waveNotification and call next wave after "+waitingTime);

		pauseIsOn = false;
		bonusBarIsActive = false;
		uiScript.callScientistHackingState();
		
		uiScript.waveNotificationWaveClearedContainer.SetActive(false);
		uiScript.waveNotificationBonusEffect.gameObject.SetActive(false);
		
		//wait, so the enemies in the abyss can die 
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds (waitingTime));
		callNextWave();
	}
	
	IEnumerator hideUpgradeFirstTimeNotificationAfter() {
		yield return new WaitForSeconds (4f);
		uiScript.hideUpgradeFirstTimeNotification();
	}

	IEnumerator hideUpgradeReminderNotificationAfter(float time) {
		yield return new WaitForSeconds (time);
		uiScript.hideUpgradeReminderNotification();
	}
	
	/// <summary>
	/// Called by name when the bonus text tween finishes; it swaps the text for the bonus effect
	/// and plays it.
	/// </summary>
	private void playBonusEffect() {
		uiScript.waveNotificationBonusTextMesh.gameObject.SetActive(false);
		uiScript.waveNotificationBonusEffect.gameObject.SetActive(true);
		
		uiScript.waveNotificationBonusEffect.Play();
	}
	
	#endregion
	
	/// <summary>
	/// Each child of the chosen option is one spawn instruction. Its "portals" attribute may match
	/// several portals, of which one is picked at random. The option's parent "value" (its
	/// difficulty) is passed along, and a missing attribute makes the parsing helpers throw.
	/// </summary>
	private void callEnemies () {
		XmlNode optionToSpawn = getRandomOption();
		
		XmlNodeList spawnNodes = optionToSpawn.ChildNodes;
		
		foreach (XmlNode spawnNode in spawnNodes) {
			List<PortalSpawner> portals = getPortals(spawnNode);
			
			if (portals.Count == 0) {
				Debug.LogWarning("ATTENTION: Portal couldn't be found are "+spawnNode.Attributes["portals"].Value);
			}
			else {
				PortalSpawner selectedPortal = portals[0];
						
				if (portals.Count > 0) {
					selectedPortal = portals[Random.Range(0, portals.Count)];
				}
				
				selectedPortal.initializeForEndless(
					getPortalEnemiesToSpawn(spawnNode), 
					getFloatXMLAttr("distBetweenEnemies", spawnNode), 
					getIntXMLAttr("repeatWave", spawnNode), 
					getFloatXMLAttr("repeatWaveAfterDist", spawnNode), 
					getStringXMLAttr("enemyType", spawnNode), 
					getIntXMLAttr("stageSize", spawnNode), 
					getIntXMLAttr("spawnDir", spawnNode),
					getIntXMLAttr("value", optionToSpawn.ParentNode));
			}
			
		}
	}
	
	/// <summary>
	/// Keeps the options with unlockAtWave at most waveCounter-1; for example, waveCounter 3 allows
	/// 0 to 2. If none are unlocked, the first option of the full list is used. When the first draw
	/// matches previousOptionIndex and more than two options remain, that option is removed and a
	/// new one drawn; with one or two, the first is returned. Otherwise the result is a fresh draw
	/// by getRandOptionInt.
	/// </summary>
	private XmlNode getRandomOption () {
		List<XmlNode> tempAvaiableOptionsList = new List<XmlNode>();
		for (int i = 0; i < allOptionsList.Count; i++) {
		int unlockWave = getIntXMLAttr("unlockAtWave",allOptionsList[i]);
		if(unlockWave <= waveCounter - 1) {
			tempAvaiableOptionsList.Add(allOptionsList[i]);
		}
		}
		
		if(tempAvaiableOptionsList.Count == 0) {
			previousOptionIndex = 0;
			return allOptionsList[0];
		}
		
		int optionIndex = Random.Range(0, tempAvaiableOptionsList.Count);
		if (optionIndex == previousOptionIndex) {
			if (tempAvaiableOptionsList.Count > 2) {
				tempAvaiableOptionsList.Remove(tempAvaiableOptionsList[optionIndex]);
				return tempAvaiableOptionsList[getRandOptionInt(tempAvaiableOptionsList)];
			}
			else {
				//2nd fallback: if nothing is found - use the one with index zero
				return tempAvaiableOptionsList[0];
			}
		}
		return tempAvaiableOptionsList[getRandOptionInt(tempAvaiableOptionsList)];
	}
	
	/// <summary>
	/// Records the drawn index in previousOptionIndex; an empty list gives 0.
	/// </summary>
	private int getRandOptionInt(List<XmlNode> allOptions) {
		int optionIndex = 0;
		
		if (allOptions.Count == 0) {
			//1nd fallback: if nothing is found - use the one with index zero
			previousOptionIndex = 0;
			optionIndex = 0;
		}
		else {
			int randomOption = Random.Range(0, allOptions.Count);
			previousOptionIndex = randomOption;

			optionIndex = randomOption;			
		}
		
		return optionIndex;		
	}
	
	/// <summary>
	/// Scans portals in order. The first portal whose enemy string contains "chest" returns false
	/// at once, and the first with an active alert circle or an open portal returns true, so a
	/// chest portal listed earlier hides a busy one later. An empty list gives false.
	/// </summary>
	public static bool isAnyPortalOpen() {
		bool result = false;
		
		foreach(PortalSpawner spawner in LevelManager.Instance.allPortalScripts) {
			if (spawner.enemyToSpawnString.Contains("chest")) {
				return false;
			}
			if (spawner.alertCircleHard.activeSelf == true || spawner.alertCircle.activeSelf == true || spawner.portalIsOpen == true) {
				return true;
			} 
		}
		return result;
	}
	
	/// <summary>
	/// Splits on commas and spaces, so "1, 3" matches "portal_1" and "portal_3". Unknown numbers
	/// are skipped, and a number listed twice is added twice, which doubles its chance of being
	/// picked.
	/// </summary>
	public static List<PortalSpawner> getPortals (XmlNode enemyXMLNode) {
		string portalString = enemyXMLNode.Attributes["portals"].Value;
		string[] portalArray =	portalString.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

		List<PortalSpawner> portals = new List<PortalSpawner>();
		
		foreach (string portalNumber in portalArray) {
			foreach (PortalSpawner portalSpawner in LevelManager.Instance.allPortalScripts) {
				if (portalSpawner.gameObject.name == "portal_"+portalNumber) {
					portals.Add (portalSpawner);
				} 
			}
		}
		
		return portals;
	}
	
	/// <summary>
	/// "2,5" gives Random.Range(2, 6), which is 2 to 5 inclusive because the int overload excludes
	/// the upper bound. An empty attribute gives 1.
	/// </summary>
	public static int getPortalEnemiesToSpawn(XmlNode inputXMLNode) {
		string spawnMinMax = inputXMLNode.Attributes["spawnMinMax"].Value;
		string[] portalArray = spawnMinMax.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		
		int spawnMin = portalArray.Length > 0 ? int.Parse(portalArray[0]) : 1;
		int spawnMax = 1;
		
		if (portalArray.Length > 1) {
			spawnMax = int.Parse(portalArray[1]);
		}
		
		if (portalArray.Length == 0) {
			return 1;
		}
		else if (portalArray.Length >= 1) {
			return Random.Range(spawnMin, spawnMax+1);
		}
		
		return spawnMin;
	}
	
	/// <summary>
	/// These throw when the attribute is missing or cannot be parsed; float.Parse and int.Parse use
	/// the current culture.
	/// </summary>
	public static float getFloatXMLAttr(string attr, XmlNode inputXMLNode) {
		return float.Parse(inputXMLNode.Attributes[attr].Value);
	}
	
	public static int getIntXMLAttr(string attr, XmlNode inputXMLNode) {
		return int.Parse(inputXMLNode.Attributes[attr].Value);
	}
	public static string getStringXMLAttr(string attr, XmlNode inputXMLNode) {
		return inputXMLNode.Attributes[attr].Value;
	}
	
	#region getElements from XML
	/// <summary>
	/// Matches on the parent's "value" attribute, so every element with this tag needs a parent
	/// that has one.
	/// </summary>
	public static List<XmlNode> getElementForDifficulty (XmlDocument xmlDoc, string elementName, int inputDifficulty) {
		List<XmlNode> allElementsListForDifficulty = new List<XmlNode>();
		
		XmlNodeList allNodesWithTag = xmlDoc.GetElementsByTagName(elementName);
		
		foreach (XmlNode nodeWithTag in allNodesWithTag) {
			XmlNode parentNode = nodeWithTag.ParentNode;
			int xmlParentDifficulty = getIntXMLAttr ("value", parentNode);
			
			if (xmlParentDifficulty == inputDifficulty) {
				allElementsListForDifficulty.Add(nodeWithTag);
			}
		}
		
		return allElementsListForDifficulty;
	}
	#endregion
	
	/// <summary>
	/// Stops every coroutine on this component, including a running bonus sequence, a pause wait
	/// and the hide timers. If anything left pauseIsOn set, it restarts the next-wave chain after 1
	/// second.
	/// </summary>
	void turnPauseOff() {
		StopAllCoroutines();
		if (pauseIsOn)
		{
			StartCoroutine(callNextWaveAfterEndOfWave(1f));
		}
	}

	/// <summary>
	/// Ignored while a portal is busy or waves are paused. The bonus sequence runs only if time
	/// remains; otherwise the countdown UI is hidden and the event is still raised.
	/// </summary>
	public void callEndOfWaveEvent() {
		if (!isAnyPortalOpen() && !pauseIsOn) {
			if (currentWaveTimer > 0) {
				StartCoroutine(showBonusNotification("+"+currentWaveTimer.ToString("00"), notificationTime));
			}
			uiScript.waveNotificationEndOfWaveBar.SetActive(false);
			uiScript.waveNotificationEndOfWaveNextText.gameObject.SetActive(false);
			uiScript.waveNotificationEndOfWaveNumberText.gameObject.SetActive(false);
			
			if (waveScriptEndOfWavesReached != null)
				waveScriptEndOfWavesReached();
		}
	}
}
