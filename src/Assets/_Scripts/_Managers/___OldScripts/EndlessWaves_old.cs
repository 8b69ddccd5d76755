/*
 * Runs endless-mode waves from an XML file chosen at random in Start. Each <wave> element's
 * children are sub-waves, and each sub-wave's children are enemy groups whose "portals" attribute
 * names portal objects. While the intro is done and neither freeze nor pause is on, FixedUpdate
 * advances the wave timer, then the interval timer. A wave's first sub-wave spawns at once. Later
 * ones spawn when the timer passes nextIntervalSpawnTime and no portal's alert circle is showing,
 * each chosen at random without repeats. callNextWave runs when the upgrade menu's closeMenuEvent
 * turns the pause off, or after pauseWaveTimerFor, and the last wave repeats.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[System.Serializable]
public class SubWaveSettings {
 public TextAsset xmlFile;
 
 public int difficulty;
}





public class EndlessWaves_old : MonoBehaviour {
	public GameObject notificationBar;
	public tk2dTextMesh notificationTextMesh;
	public TextAsset[] allLevelXMLs;


	[Header("SETUP")]
	public float notificationTime = 2.0f; //seconds//
	[HideInInspector]
	public float waveTime = 60.0f; //seconds//
	[HideInInspector]
	public bool canPauseWaves = true;
	[HideInInspector]
	public float pauseAnticipationtime = 3.0f;
	[HideInInspector]
	public float pauseTime = 2.0f; //seconds//
	
	/// <summary>
	/// intervalBase is the starting gap, the per-interval value shortens it in calcIntervalTime,
	/// and intervalMin is the lower clamp.
	/// </summary>
	public float intervalBase = 10.0f;
	public float intervalDecreasePerInterval = -2.0f;
	public float intervalDecreasePerWave = -2.0f;
	public float intervalMin = 3.0f;	


	/// <summary>
	/// Sub-wave child indexes of the current wave still unused; callEnemies removes each one it
	/// picks.
	/// </summary>
	[HideInInspector]
	public List<int> allAvaiableIntervalIndexes = new List<int>();




	[Header("DEBUG")]
	public bool uiShowWaveTimer;
	public bool uiShowIntervalTimer;
	public bool uiShowWaveIndex;
	public bool uiShowIntervalIndex;
	public bool uiShowIntervalSectionTime;

	public float uiXOffset;
	

	[Header("SETTINGS")]
	public int startWithWave = 0;//starts at wave 0, or whatever you set it here//

	[HideInInspector]
	public float currentWaveTimer;
	[HideInInspector]
	public float totalWaveTime;
	[HideInInspector]
	public float nextIntervalSpawnTime;
	[HideInInspector]
	public bool pauseIsOn;
	[HideInInspector]
	public int currentWaveIndex;

	[HideInInspector]
	public TextAsset levelXML;

	List<PortalSpawner> allPortalSpawners;

	XmlNodeList allWavesList;
	private XmlDocument xmlDoc = new XmlDocument();

	int currentIntervalIndex;

	bool firstWaveHasBeenShown;


    void OnEnable()
    {
        // Subscribes to the upgrade menu's close event, not the pause screen's event of the same
        // name.
        State_GUI_endless_showingUpgradeMenu.closeMenuEvent += this.turnPauseOff;
    }

    void OnDisable() {
        State_GUI_endless_showingUpgradeMenu.closeMenuEvent -= this.turnPauseOff;
    }

	void Start(){

		levelXML = allLevelXMLs[Random.Range(0, allLevelXMLs.Length)];
		print("selected level xml is " + levelXML.ToString());
		
		xmlDoc.LoadXml(levelXML.text);
		
		allWavesList = xmlDoc.GetElementsByTagName("wave");


		//reset vars//
		nextIntervalSpawnTime = intervalBase;
		// Set to -1 until the first FixedUpdate sets it from startWithWave.
		currentWaveIndex = -1;
		firstWaveHasBeenShown = false;

		allPortalSpawners = LevelManager.Instance.allPortalScripts;
	}

	void OnGUI(){
		if(uiShowWaveTimer){
			// Debug labels are stacked in 30-pixel rows at uiXOffset.
			GUI.Label(new Rect(uiXOffset,10,200,30),"wave Timer: " + currentWaveTimer.ToString("00.00"));
		}
		
		if(uiShowIntervalTimer){
			GUI.Label(new Rect(uiXOffset,40,200,30),"next spawn Time is: " + nextIntervalSpawnTime.ToString("00.00") );
		}

		if(uiShowWaveIndex){
			GUI.Label(new Rect(uiXOffset,70,200,30),"Wave Index is: " + currentWaveIndex.ToString("000") );
		}

		if(uiShowIntervalIndex){
			GUI.Label(new Rect(uiXOffset,100,200,30),"Interval Index is: " + currentIntervalIndex.ToString("000") );
		}

		if(uiShowIntervalSectionTime){
			GUI.Label(new Rect(uiXOffset,130,200,30),"Interval time is: " + calcIntervalTime().ToString("00.00") );
		}
		
	}
	
 void FixedUpdate () {

	if(LevelManager.Instance.introIsDone  &&  !LevelManager.Instance.freezeIsOn  &&  !pauseIsOn){
	 // Must run before updateIntervalTimer: on the first tick it replaces the -1 wave index that
	 // callEnemies would otherwise use.
	 updateWaveTimer();
	 updateIntervalTimer();
	}

 }
 
 
 
 
 
 
 void updateWaveTimer(){
	 currentWaveTimer += Time.fixedDeltaTime;
	 // Example: waveTime 60, wave index 2 and timer 5 give 125.
	 totalWaveTime = currentWaveTimer + (waveTime * currentWaveIndex);
	
	 if(!firstWaveHasBeenShown){
		 firstWaveHasBeenShown = true;

		 currentWaveIndex = startWithWave;
		 allAvaiableIntervalIndexes = getAvaiableIntervallIndexes();

		 StartCoroutine(showNotification("WAVE " + (currentWaveIndex+1).ToString("00"), notificationTime) );
	 }
 }


 void turnPauseOff(){
	 	 pauseIsOn = false;
		 callNextWave();
 }


	IEnumerator pauseWaveTimerFor(){
	 StartCoroutine(showNotification("PAUSE", pauseTime));
	 pauseIsOn = true;
	 yield return new WaitForSeconds(pauseTime);
	
	
	
	 
	 callNextWave();
	 pauseIsOn = false;
	}
	
	
	
	void callNextWave(){
	 print("now trying to call next wave");

	 currentIntervalIndex = 0;
	 // Example with intervalBase 10, intervalDecreasePerWave -2 and wave index 2: 10 - (-2 × 2) =
	 // 14. Index 0 spawns on the next tick regardless, so this sets when the second sub-wave is
	 // due.
	 nextIntervalSpawnTime = intervalBase - (intervalDecreasePerWave * currentWaveIndex);
	 
	 currentWaveTimer = 0;

	 // On the last wave the index stays put, so that wave replays.
	 if(allWavesList.Count-1 == currentWaveIndex){
	  //keep playing last wave
	 }else{
	  currentWaveIndex++;
	 }

	 allAvaiableIntervalIndexes = getAvaiableIntervallIndexes();
	 
	 StartCoroutine(showNotification("WAVE " + (currentWaveIndex+1).ToString("00"), notificationTime) );
	}
	
	
	
	void updateIntervalTimer(){
		
		if(currentIntervalIndex == 0){//always play the first interval at the same start time//
       // The seed depends only on the interval index, so a given index with the same remaining
       // list picks the same sub-wave each time.
       Random.seed = LevelManager.Instance.randomSeedOffset + currentIntervalIndex;
       callEnemies();
       currentIntervalIndex++;
		  
		}else if(currentWaveTimer >= nextIntervalSpawnTime){
		  if(isAnyPortalOpen() == false){
			  callNextInterval();
		  }
		}
		
		
	}
	
	public void callNextInterval(){
       if(isAnyPortalOpen() == false){
       print("all Aviable interval Indexes count is " + allAvaiableIntervalIndexes.Count);
       // Once every sub-wave of the wave has been used, no more spawn until callNextWave refills
       // the list.
       if(allAvaiableIntervalIndexes.Count > 0){
        Random.seed = LevelManager.Instance.randomSeedOffset + currentIntervalIndex;
        callEnemies();
        // Uses the index before the increment. Example: index 1 gives the current timer plus 8.
        nextIntervalSpawnTime = currentWaveTimer + calcIntervalTime();
        currentIntervalIndex++;
       }
      }
	}
	
	
	List<int> getAvaiableIntervallIndexes(){
	 List<int> returnList = new List<int>();
	 
	 for(int i = 0; i < allWavesList[currentWaveIndex].ChildNodes.Count; i++){
	  returnList.Add(i);
	 }
	 
	 return returnList;
	}
	
	
	
	float calcIntervalTime(){
   // Example with base 10 and -2 per interval: index 1 gives 8, and index 4 gives 2, which clamps
   // up to 3.
   return Mathf.Clamp(intervalBase + (intervalDecreasePerInterval * currentIntervalIndex), intervalMin, 10000.0f);
	}
 
 
	//this will tell all the portals in the correct xml what to spawn//
	void callEnemies(){
		//Set up xml stuff//
		XmlNodeList subWaveList = allWavesList[currentWaveIndex].ChildNodes;
		// Picks from the remaining indexes, and the pick is removed afterwards so it is not
		// repeated within the wave.
		int subWaveRandomIndex = allAvaiableIntervalIndexes[Random.Range(0, allAvaiableIntervalIndexes.Count)];
		XmlNode subWave = subWaveList[subWaveRandomIndex];
		XmlNodeList allEnemiesToBeSpawned = subWave.ChildNodes;
		
		foreach(XmlNode enemyGroup in allEnemiesToBeSpawned)
		{	
			//Get all the portals and enemies that need to be active//
			List<PortalSpawner> portals = getPortals(enemyGroup);
			
			foreach(PortalSpawner portal in portals){			
			}
		}
		
		allAvaiableIntervalIndexes.Remove(subWaveRandomIndex);
	}
	
	

public bool isAnyPortalOpen(){
	bool isTrue = false;
	
	foreach(PortalSpawner portal in allPortalSpawners){
		// Returns on the first portal whose alert circle is active.
		if(portal.alertCircle.activeSelf){
			return true;
		}
	}
	
	return isTrue;
}	
	
	
	
	
	//show a notification for a while//
	IEnumerator showNotification(string text, float duration){
		notificationBar.SetActive(true);
		notificationTextMesh.gameObject.SetActive(true);
		notificationTextMesh.text = text;
		
		// WaitForSeconds uses scaled time, so the bar stays up longer while timeScale is 0.
		yield return new WaitForSeconds(duration);
		
		notificationBar.SetActive(false);
		notificationTextMesh.gameObject.SetActive(false);
		
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	//Helper Functions//
	
	
	
	//GET all the Portals that will spawn stuff//
	//GET the enemies that will be spawned//
	//BOOL IF I SHOULD GIVE A POWERUP//
	//FLOAT using default or override time for pauseBetweenPortalSpawns
	public List<PortalSpawner> getPortals(XmlNode enemyXMLNode){
		// A node without a "portals" attribute makes the indexer return null and this line throw.
		string temp = enemyXMLNode.Attributes["portals"].Value;
		// Splits on commas and spaces and drops empty entries. Example: "1, 3" gives "1" and "3",
		// which match objects named portal_1 and portal_3. A repeated token adds the portal twice,
		// and a token with no match adds nothing.
		string[] StringSplit = temp.Split(new[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		
		List<PortalSpawner> portalList = new List<PortalSpawner>();
		
		
		foreach(string x in StringSplit)
		{
			foreach(PortalSpawner y in allPortalSpawners)
			{
				if(y.gameObject.name == "portal_" + x)
				{
					portalList.Add(y);
				}
			}
		}
		
		return portalList;
	}
	
	//Grabs a # of enemies to spawn into the portal//
	public int getPortalEnemiesToSpawn(XmlNode inputXMLNode){
		string temp = inputXMLNode.Attributes["spawnMinMax"].Value;
		string[] StringSplit = temp.Split(new[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		
		int min = int.Parse(StringSplit[0]);
		int max = int.Parse(StringSplit[1]);
		
		// Random.Range with ints excludes the upper bound, hence max+1. Example: "2,5" yields 2 to
		// 5 inclusive. Fewer than two entries throws at StringSplit[1].
		return Random.Range(min,max+1);
	}
	
	
	public float getFloatXMLAttr(string attr, XmlNode inputXMLNode){
		return float.Parse(inputXMLNode.Attributes[attr].Value);
	}
	public int getIntXMLAttr(string attr, XmlNode inputXMLNode){
		return int.Parse(inputXMLNode.Attributes[attr].Value);
	}
	public string getStringXMLAttr(string attr, XmlNode inputXMLNode){
		return inputXMLNode.Attributes[attr].Value;
	}
	
	
	

}
