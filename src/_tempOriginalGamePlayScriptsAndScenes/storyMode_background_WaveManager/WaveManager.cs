/*
 * Calls story-mode waves on a fixed timer. Once the level clock has started and the level is not
 * frozen, the first sub-wave is called at once, and the next one each time waveTimer runs out.
 * Waves are walked in order, sub-wave by sub-wave. Each sub-wave's XML yields one random option of
 * its difficulty, whose spawn entries are handed to portals through EndlessWaves helpers. Calling
 * stops after the final sub-wave of the final wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class WaveManager : MonoBehaviour {

	public static WaveManager Instance;

	[Header ("SETUP")]
	public WaveSettings[] allWaves;

	[Header ("SETTINGS")]
	public float waveTime = 20f;

	[HideInInspector]
	public bool lastWaveSpawned = false;
	[HideInInspector]
	public float waveTimer; // time left until the next wave is called

	private int currentWaveIndex;
	private int currentSubWaveIndex;
	private bool firstWaveHasBeenCalled;
	private bool lastWaveHasBeenCalled;
	private XmlDocument xmlDoc = new XmlDocument();

	void Awake() {

		if(Instance != null && Instance != this) { Destroy(gameObject); return; }

		Instance = this;
	}

	void Start() {
		currentWaveIndex = 0;
		currentSubWaveIndex = -1;
		waveTimer = waveTime;
	}

	void FixedUpdate() {
		if (LevelManager.Instance.currentLevelTime > 0 && !LevelManager.Instance.freezeIsOn && !lastWaveHasBeenCalled) {
			if (!firstWaveHasBeenCalled) {
				firstWaveHasBeenCalled = true;
				callNextTimedWave();
			}

			waveTimer -= Time.fixedDeltaTime;

			if (waveTimer <= 0) {
				callNextTimedWave();
			}
		}
	}

	public void callNextTimedWave() {
		// While any portal is open, the call is skipped without resetting waveTimer, so the timer
		// stays at or below 0 and the call is retried every physics step.
		if (lastWaveHasBeenCalled || EndlessWaves.isAnyPortalOpen()) {
			return;
		}

		currentSubWaveIndex++;
		// Skips waves whose sub-waves are used up or empty. With sub-wave counts [2, 1], the index
		// goes from -1 to (0,0), then (0,1), then (1,0), which is flagged as the last.
		while (currentSubWaveIndex >= allWaves[currentWaveIndex].allSubWaves.Length) {
			currentWaveIndex++;
			currentSubWaveIndex = 0;
		}

		lastWaveHasBeenCalled = currentWaveIndex == allWaves.Length - 1 && currentSubWaveIndex == allWaves[currentWaveIndex].allSubWaves.Length - 1;
		waveTimer = waveTime;

		callEnemies(allWaves[currentWaveIndex].allSubWaves[currentSubWaveIndex], lastWaveHasBeenCalled);
	}

	//this will tell the portals in the xml what to spawn
	private void callEnemies(SubWaveSettings subWave, bool isLastWave) {
		xmlDoc.LoadXml(subWave.xmlFile.text);

		List<XmlNode> allOptionsList = EndlessWaves.getElementForDifficulty(xmlDoc, "option", subWave.difficulty);
		// One option is chosen at random, with equal odds, among those matching the sub-wave's
		// difficulty.
		XmlNode optionToSpawn = allOptionsList[Random.Range(0, allOptionsList.Count)];

		foreach (XmlNode spawnNode in optionToSpawn.ChildNodes) {
			List<PortalSpawner> portals = EndlessWaves.getPortals(spawnNode);

			if (portals.Count == 0) {
				Debug.LogWarning("ATTENTION: Portal couldn't be found are "+spawnNode.Attributes["portals"].Value);
			}
			else {
				PortalSpawner selectedPortal = portals[Random.Range(0, portals.Count)];

				selectedPortal.initialize(
					EndlessWaves.getPortalEnemiesToSpawn(spawnNode),
					EndlessWaves.getFloatXMLAttr("distBetweenEnemies", spawnNode),
					EndlessWaves.getIntXMLAttr("repeatWave", spawnNode),
					EndlessWaves.getFloatXMLAttr("repeatWaveAfterDist", spawnNode),
					EndlessWaves.getStringXMLAttr("enemyType", spawnNode),
					EndlessWaves.getIntXMLAttr("stageSize", spawnNode),
					spawnNode.Attributes["weaponType"] != null ? EndlessWaves.getStringXMLAttr("weaponType", spawnNode) : "random",
					EndlessWaves.getIntXMLAttr("spawnDir", spawnNode),
					isLastWave);
			}
		}
	}
}
