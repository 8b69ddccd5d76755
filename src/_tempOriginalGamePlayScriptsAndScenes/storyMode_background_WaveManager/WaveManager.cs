using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

// Story-mode waves (the endless twin is EndlessWaves). Every sub wave of allWaves is one timed wave, called in order:
// after waveTime seconds, or earlier when the field is cleared (EnemyMain_Settings_Base.callExtraWaves).
// The xml of a sub wave is written like the endless ones:
// <difficulty value="N"><option><spawn portals="1,2" spawnMinMax="1,2" distBetweenEnemies="" repeatWave="" repeatWaveAfterDist=""
//  enemyType="" stageSize="" spawnDir="" weaponType=""/></option></difficulty>  (weaponType only for "weaponCrate", default random)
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
	[HideInInspector]
	public int currentWaveIndex;
	[HideInInspector]
	public int currentSubWaveIndex;

	private bool firstWaveHasBeenCalled;
	private bool lastWaveHasBeenCalled;
	private XmlDocument xmlDoc = new XmlDocument();

	void Awake() {

		if(Instance != null && Instance != this) Destroy(gameObject);

		Instance = this;
	}

	void Start() {
		currentWaveIndex = 0;
		currentSubWaveIndex = -1;
		waveTimer = waveTime;
	}

	// waves run while the level clock runs (PortalSpawner.initialize spawns only then)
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
		if (lastWaveHasBeenCalled || isAnyPortalOpen()) {
			return;
		}

		currentSubWaveIndex++;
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

		List<XmlNode> allOptionsList = getElementForDifficulty("option", subWave.difficulty);
		XmlNode optionToSpawn = allOptionsList[Random.Range(0, allOptionsList.Count)];

		foreach (XmlNode spawnNode in optionToSpawn.ChildNodes) {
			List<PortalSpawner> portals = getPortals(spawnNode);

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

	public bool isAnyPortalOpen() {
		foreach (PortalSpawner spawner in LevelManager.Instance.allPortalScripts) {
			if (spawner.alertCircle.activeSelf || spawner.portalIsOpen) {
				return true;
			}
		}
		return false;
	}

	public List<PortalSpawner> getPortals(XmlNode enemyXMLNode) {
		string portalString = enemyXMLNode.Attributes["portals"].Value;
		string[] portalArray = portalString.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

		List<PortalSpawner> portals = new List<PortalSpawner>();

		foreach (string portalNumber in portalArray) {
			foreach (PortalSpawner portalSpawner in LevelManager.Instance.allPortalScripts) {
				if (portalSpawner.gameObject.name == "portal_"+portalNumber) {
					portals.Add(portalSpawner);
				}
			}
		}

		return portals;
	}

	private List<XmlNode> getElementForDifficulty(string elementName, int inputDifficulty) {
		List<XmlNode> allElementsListForDifficulty = new List<XmlNode>();

		foreach (XmlNode nodeWithTag in xmlDoc.GetElementsByTagName(elementName)) {
			if (EndlessWaves.getIntXMLAttr("value", nodeWithTag.ParentNode) == inputDifficulty) {
				allElementsListForDifficulty.Add(nodeWithTag);
			}
		}

		return allElementsListForDifficulty;
	}
}
