/*
 * Drives the endless-mode map menu while its FSM state is active. onActivate wires button and Play
 * Games events to handlers, tweens the map and difficulty panels on screen and selects map 1;
 * onDeactivate removes those same handlers and tweens the panels away. Picking a map or a
 * difficulty goes through updateMapButton, which writes the map to GameManager, refreshes the
 * stored records and starts the getScoreOnSteam coroutine. That coroutine requests the player's
 * score, waits on flags that only the GPG event handlers set, then builds a leaderboard object and
 * shows either the online or the offline rank widgets. Back and home tween the panels out and
 * change state only when the tween's completion method runs.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using Prime31;

public class State_mainGUI_showEndlessMenu : FSM_GameState {
	
	/// <summary>
	/// Menu behaviour found in Awake; every UI object and tween helper used here is reached through
	/// it.
	/// </summary>
	MainMenuBehaviour baseScript;
	/// <summary>
	/// Set false when a score request starts and true by either GPG handler; getScoreOnSteam polls
	/// it each frame.
	/// </summary>
	private bool downloadScoreIsDone;
	/// <summary>
	/// True when the score request failed or returned null; decides whether the offline or online
	/// rank widgets are shown.
	/// </summary>
	private bool foundError;
	/// <summary>
	/// Leaderboard instance made by createLeaderboard; showLeaderboard and updateUserRankText read
	/// it, so they depend on the coroutine having reached createLeaderboard.
	/// </summary>
	private LeaderBoardScores_endless leaderBoardScript;
	/// <summary>
	/// Rank taken from the GPG score callback, or set to 1 when the request fails.
	/// </summary>
	private int rankGlobal;
	private int rankFriend;
	private string currentUserID;
	
	// Use this for initialization
	void Awake ()
	{

		// Assumes this state object sits two levels below the MainMenuBehaviour object; with any
		// other hierarchy this lookup returns null.
		baseScript = transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}
	
	public override void onActivate(){
		//assign ui input container and buttons to base stateScript functions.
		UIControllerManager.Instance.setUIContainer(baseScript.allEndlessMenuUIContainer);
		// Controller Y, B and X act as home, back and play while this menu is up; onDeactivate
		// sets them back to null.
		UIControllerManager.Instance.currentSelY = baseScript.homeButtonSel;
		UIControllerManager.Instance.currentSelB = baseScript.backButtonSel;
		UIControllerManager.Instance.currentSelX = baseScript.playButtonSel;
		//turn on endless map menu obj
		baseScript.EndlessMapMenuObj.SetActive(true);
		currentUserID = _GameCenterManager.Instance.getPlayerUsername();

		// Each += here has a matching -= in onDeactivate; adding one without the other would make
		// that handler fire once more on every later activation of this state.
		GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += androidRetrievePlayerScoresSuccess;
		GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent += androidRetrievePlayerScoresFailed;


		baseScript.backButton.OnRelease		+= backButtonPressed;
		baseScript.homeButton.OnRelease		+= homeButtonPressed;
		baseScript.endlessMenuHardBtn.OnRelease	+= hardButtonPressed;
		baseScript.endlessMenuNormalBtn.OnRelease	+= regularButtonPressed;
		baseScript.endlessMenuLeaderboardBtn.OnRelease += leaderboardButtonPressed;
		baseScript.playButton.OnRelease			+= playButtonPressed;
		// Button index i stands for map i+1, the same mapping updateMapButton uses to turn buttons
		// on and off.
		baseScript.endlessAllMissionBtnScripts[0].missionBtn.OnRelease		+= map1Pressed;
		baseScript.endlessAllMissionBtnScripts[1].missionBtn.OnRelease		+= map2Pressed;
		baseScript.endlessAllMissionBtnScripts[2].missionBtn.OnRelease		+= map3Pressed;
		baseScript.endlessAllMissionBtnScripts[3].missionBtn.OnRelease		+= map4Pressed;
		baseScript.endlessAllMissionBtnScripts[4].missionBtn.OnRelease		+= map5Pressed;
		//move in back button
		baseScript.moveInBackButton();
		baseScript.moveInPlayButton();
		

		//animate the map menu moving from outside the screen
		baseScript.moveMenu(baseScript.EndlessMapMenuObj, new Vector3 (-460, baseScript.EndlessMapMenuObj.transform.localPosition.y, baseScript.EndlessMapMenuObj.transform.localPosition.z) ,0.3f ,iTween.EaseType.easeOutBack , "none" , this.gameObject);
		// The map panel tweens to x -460 and the difficulty panel to y -570; onDeactivate and
		// moveOutEndlessMenu send them to x 2000 and y -1000.
		baseScript.moveMenu(baseScript.EndlessDifficultyObj , new Vector3(0,-570,baseScript.EndlessDifficultyObj.transform.localPosition.z),0.3f , iTween.EaseType.easeOutBack , "" , this.gameObject);

		//turn on the first map button when menu loads
		updateMapButton(1);

		//update the difficulty to be correct
		updateDifficultyGroup();
		// The info text term depends on player count: single player gets the endless text, any
		// other value gets the multiplayer text.
		I2.Loc.Localize menuInfoLocal = baseScript.endlessMenuPlayerInfoText.GetComponent<I2.Loc.Localize> ();
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
			menuInfoLocal.SetTerm ("MainGUI_UpgradeMenu/GameTypeEndlessInfo");
		else
			menuInfoLocal.SetTerm ("MainGUI_UpgradeMenu/GameTypeMultiplayerInfo");
		
		//show leaderboard as initial state hidden
		baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(false);
		setStats();
	}
	
	public override void onDeactivate(){

		GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent -= androidRetrievePlayerScoresSuccess;
		GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent -= androidRetrievePlayerScoresFailed;

		baseScript.backButton.OnRelease		-= backButtonPressed;
		baseScript.homeButton.OnRelease		-= homeButtonPressed;

		baseScript.endlessMenuHardBtn.OnRelease	-= hardButtonPressed;
		baseScript.endlessMenuNormalBtn.OnRelease	-= regularButtonPressed;
		baseScript.endlessMenuLeaderboardBtn.OnRelease -= leaderboardButtonPressed;
		baseScript.playButton.OnRelease			-= playButtonPressed;
		baseScript.endlessAllMissionBtnScripts[0].missionBtn.OnRelease		-= map1Pressed;
		baseScript.endlessAllMissionBtnScripts[1].missionBtn.OnRelease		-= map2Pressed;
		baseScript.endlessAllMissionBtnScripts[2].missionBtn.OnRelease		-= map3Pressed;
		baseScript.endlessAllMissionBtnScripts[3].missionBtn.OnRelease		-= map4Pressed;
		baseScript.endlessAllMissionBtnScripts[4].missionBtn.OnRelease		-= map5Pressed;
		baseScript.moveMenu(baseScript.EndlessMapMenuObj, new Vector3 (2000, baseScript.EndlessMapMenuObj.transform.localPosition.y, baseScript.EndlessMapMenuObj.transform.localPosition.z) ,0.3f ,iTween.EaseType.easeInBack , "none" , this.gameObject);
		baseScript.moveMenu(baseScript.EndlessDifficultyObj , new Vector3(0,-1000,baseScript.EndlessDifficultyObj.transform.localPosition.z),0.3f , iTween.EaseType.easeInBack , "" , this.gameObject);
		// Clearing the shortcuts keeps the next state from triggering this state's buttons by
		// controller.
		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelX = null;
	}

	void setStats(){
	}

	void callUpdateMapButton(){
		// Re-applies the map already stored in GameManager so that a difficulty change refreshes
		// records and ranks; a number outside 1 to 5 leaves everything unchanged.
		switch(GameManager.Instance.currentMapNumber){
		case 1:
			updateMapButton(1);
			break;
		case 2:
			updateMapButton(2);
			break;
		case 3:
			updateMapButton(3);
			break;
		case 4:
			updateMapButton(4);
			break;
		case 5:
			updateMapButton(5);
			break;
		}
	}

	void updateMapButton(int mapNumber){
		// The choice is stored first, so playButtonPressed and callUpdateMapButton read it back
		// later.
		GameManager.Instance.currentMapNumber = mapNumber;
		for(int i = 0 ; i < baseScript.endlessAllMissionBtnScripts.Length ; i++){
			// Only the button at index mapNumber-1 is turned on; for mapNumber 3, index 2 turns on
			// and indices 0, 1, 3 and 4 turn off.
			if(i+1 == mapNumber)
				baseScript.endlessAllMissionBtnScripts[i].turnOn();

			else
				baseScript.endlessAllMissionBtnScripts[i].turnOff();

		}

		// Records are indexed from zero, so map 3 reads allEndlessAchievements[2]; a mapNumber
		// below 1 or beyond the array length throws here.
		baseScript.endlessMenuHighescoreText.text = GameManager.Instance.allEndlessAchievements[mapNumber -1].HighestScore.ToString();
		baseScript.endlessMenuHighestWaveText.text = GameManager.Instance.allEndlessAchievements[mapNumber -1].HighestWave.ToString();
		baseScript.endlessMenuBestTimeText.text = baseScript.getFormatedTimer( GameManager.Instance.allEndlessAchievements[mapNumber -1].BestTime ).ToString();
		baseScript.endlessMenuMapNameText.text = GameManager.Instance.getMapName(mapNumber);
		baseScript.endlessMenuMapNumberText.text = mapNumber.ToString();
		Debug.Log("[Zalmevel] getting steam scores");
		// Each map change starts a new score fetch and leaderboard build, so the rank widgets go
		// back to their loading look until it ends.
		StartCoroutine(getScoreOnSteam());
	}

	void updateDifficultyGroup(){
		tk2dUIToggleButtonGroup diffGroup = baseScript.endlessMenuHardBtn.transform.parent.GetComponent<tk2dUIToggleButtonGroup>();
		// Hard selects toggle index 1, medium and easy both select index 0, and any other
		// difficulty keeps the group's current index.
		if(GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.hard)
			diffGroup.SelectedIndex = 1;
		if(GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.medium)
			diffGroup.SelectedIndex = 0;
		if(GameManager.Instance.currentLevelDifficulty == GameManager.levelDifficulties.easy)
			diffGroup.SelectedIndex = 0;
	}

	void Update(){
		//listens for back key to be pressed on iOS or Android
		if( Input.GetKeyUp( "escape" ) )
			backButtonPressed();
	}

	#region BUTTONS



	void playButtonPressed(){
		// The scene name is the map number padded to two digits: map 3 gives "map_03" and map 12
		// gives "map_12".
		baseScript.currentLevelToLoad = "map_" + GameManager.Instance.currentMapNumber.ToString("00") ;
		// The level name is written before scene activation is allowed.
		GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation = true;
	}

	void leaderboardButtonPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX,false,0,Vector3.zero);
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.swipeSFX,false,0,Vector3.zero);
		// The button can only be pressed after the coroutine shows it, which happens after
		// createLeaderboard, so leaderBoardScript is set by then.
		showLeaderboard();
	}

	void hardButtonPressed(){
		GameManager.Instance.currentLevelDifficulty = GameManager.levelDifficulties.hard;
		tk2dUIToggleButtonGroup diffGroup = baseScript.endlessMenuHardBtn.transform.parent.GetComponent<tk2dUIToggleButtonGroup>();
		// Keeps the toggle group in step with the chosen difficulty, then refreshes the current
		// map so its ranks are fetched again.
		diffGroup.SelectedIndex = 1;
		baseScript.playDifficultySwitch();
		callUpdateMapButton();
	}

	void regularButtonPressed(){
		GameManager.Instance.currentLevelDifficulty = GameManager.levelDifficulties.medium;
		tk2dUIToggleButtonGroup diffGroup = baseScript.endlessMenuHardBtn.transform.parent.GetComponent<tk2dUIToggleButtonGroup>();
		diffGroup.SelectedIndex = 0;
		baseScript.playDifficultySwitch();
		callUpdateMapButton();
	}

	void map1Pressed(){
		updateMapButton(1);
	}
	
	void map2Pressed(){
		updateMapButton(2);
	}

	void map3Pressed(){
		updateMapButton(3);
	}
	
	void map4Pressed(){
		updateMapButton(4);
	}
	
	void map5Pressed(){
		updateMapButton(5);
	}

	
	void backButtonPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.backButtonSFX,false,0,Vector3.zero);
		// The state change waits for the tween: moveOutEndlessMenu hands callGameTypeMenu to the
		// map panel's tween as its completion method.
		moveOutEndlessMenu ("callGameTypeMenu");
	}
	
	void homeButtonPressed(){
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX,false,0,Vector3.zero);
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.portalDoorCloseSFX,false,0,Vector3.zero);
		moveOutEndlessMenu ("callMainMenu");
	}

	#endregion

	void moveOutEndlessMenu(string tweenOnComplete){

		// Only the map panel tween carries the completion method; the difficulty tween gets an
		// empty one, so the named method runs once.
		baseScript.moveMenu(baseScript.EndlessDifficultyObj , new Vector3(0,-1000,baseScript.EndlessDifficultyObj.transform.localPosition.z),0.3f , iTween.EaseType.easeInBack , string.Empty , this.gameObject);
		baseScript.moveMenu(baseScript.EndlessMapMenuObj, new Vector3 (2000, baseScript.EndlessMapMenuObj.transform.localPosition.y, baseScript.EndlessMapMenuObj.transform.localPosition.z) ,baseScript.menuMoveInOutTime ,iTween.EaseType.easeInBack , tweenOnComplete , this.gameObject);
	}

	void callGameTypeMenu(){
		baseScript.fsmScript.changeState<State_mainGUI_showGameTypeMenu>();
	}

	void callMainMenu(){
		baseScript.fsmScript.changeState<State_mainGUI_showEntrancePortal>();
	}

	IEnumerator getScoreOnSteam()
	{
		// Both flags are reset so that this fetch starts out pending and error-free.
		downloadScoreIsDone = false;
		foundError = false;
		// Every rank widget goes to its loading look, and the leaderboard button is hidden until
		// the outcome is known.
		baseScript.endlessLeaderboardLoadingObj.SetActive(true);
		baseScript.endlessLeaderbaordOfflineObj.SetActive(false);
		baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(false);
		baseScript.endlessMenuWorldRankOnObj.SetActive(false);
		baseScript.endlessMenuWorldRankOfflineObj.SetActive(false);
		baseScript.endlessMenuWorldRankLoadingObj.SetActive(true);
		baseScript.endlessMenuFriendRankOnObj.SetActive(false);
		baseScript.endlessMenuFriendRankOfflineObj.SetActive(false);
		baseScript.endlessMenuFriendRankLoadingObj.SetActive(true);


		// The result arrives only through the GPG succeeded or failed events subscribed in
		// onActivate.
		PlayGameServices.loadCurrentPlayerLeaderboardScore(GameManager.Instance.getEndlessLeaderboardAndroidID(), GPGLeaderboardTimeScope.AllTime,false);


		// Polls once per frame; only androidRetrievePlayerScoresSuccess or
		// androidRetrievePlayerScoresFailed sets this flag.
		while(!downloadScoreIsDone)
		{
			yield return new WaitForEndOfFrame();
		}

		// The leaderboard is built on both outcomes, and the coroutine waits for its isLoading to
		// clear before touching any widget.
		createLeaderboard();
		while(leaderBoardScript.isLoading)
		{
			yield return new WaitForEndOfFrame();
		}
		// The error path shows the offline widgets and keeps the leaderboard button hidden;
		// otherwise ranks and the button appear and the rank text is filled in.
		if(foundError)
		{
			baseScript.endlessLeaderboardLoadingObj.SetActive(false);
			baseScript.endlessLeaderbaordOfflineObj.SetActive(true);
			baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(false);
			baseScript.endlessMenuWorldRankOnObj.SetActive(false);
			baseScript.endlessMenuWorldRankOfflineObj.SetActive(true);
			baseScript.endlessMenuWorldRankLoadingObj.SetActive(false);
			baseScript.endlessMenuFriendRankOnObj.SetActive(false);
			baseScript.endlessMenuFriendRankOfflineObj.SetActive(true);
			baseScript.endlessMenuFriendRankLoadingObj.SetActive(false);
		}
		else
		{
			baseScript.endlessLeaderboardLoadingObj.SetActive(false);
			baseScript.endlessLeaderbaordOfflineObj.SetActive(false);
			baseScript.endlessMenuLeaderboardBtn.gameObject.SetActive(true);
			baseScript.endlessMenuWorldRankOnObj.SetActive(true);
			baseScript.endlessMenuWorldRankOfflineObj.SetActive(false);
			baseScript.endlessMenuWorldRankLoadingObj.SetActive(false);
			baseScript.endlessMenuFriendRankOnObj.SetActive(true);
			baseScript.endlessMenuFriendRankOfflineObj.SetActive(false);
			baseScript.endlessMenuFriendRankLoadingObj.SetActive(false);

			updateUserRankText();
		}
		
	}

	void updateUserRankText(){
		int userRankGlobal = 0;
		int userRankFriend = 0;
		// The left list is read as friend ranks and the right list as world ranks; passing true
		// includes inactive children.
		LeaderBoard_rankItem[] leftRankList = leaderBoardScript.leftLeaderBoard.transform.GetComponentsInChildren<LeaderBoard_rankItem>(true);
		LeaderBoard_rankItem[] rightRankList = leaderBoardScript.rightLeaderBoard.transform.GetComponentsInChildren<LeaderBoard_rankItem>(true);
		foreach(LeaderBoard_rankItem r in leftRankList){
			// The row is matched by display name against GameManager's current user name; when no
			// row matches, the rank stays 0.
			if(r.userNameText.text == GameManager.Instance.currentUserName){
				// Dots are stripped before parsing, so "12." becomes 12; int.Parse throws on any
				// other non-digit text.
				userRankFriend = int.Parse(r.rankText.text.Replace("." , string.Empty));
				break;
			}
		}
		foreach(LeaderBoard_rankItem r in rightRankList){
			if(r.userNameText.text == GameManager.Instance.currentUserName){
				userRankGlobal = int.Parse(r.rankText.text.Replace("." , string.Empty));
				break;
			}
		}
		baseScript.endlessMenuFriendRankText.text = userRankFriend.ToString();
		baseScript.endlessMenuWorldRankText.text = userRankGlobal.ToString() ;
	}

	void createLeaderboard(){
		// A new leaderboard object is made for each fetch and parented under the object named
		// middleCenterUIAnchor.
		GameObject LeaderBoardObj = (GameObject) GameObject.Instantiate (baseScript.endlessLeaderboardPrefab);
		leaderBoardScript = LeaderBoardObj.GetComponent<LeaderBoardScores_endless>();
		leaderBoardScript.updateLeaderboards(GameManager.Instance.getEndlessLeaderboardMapName());
		LeaderBoardObj.transform.parent = GameObject.Find("middleCenterUIAnchor").transform;
		LeaderBoardObj.transform.localScale = new Vector3 (0.755f, 0.755f,0.755f);
		// Placed at x 2550 with scale 0.755; showLeaderboard later tweens it to x 0, y 0.
		LeaderBoardObj.transform.localPosition = new Vector3 (2550f, -15, 0f);
	}

	void showLeaderboard(){
		// Hands controller input to the leaderboard: its close selector becomes the current, exit
		// and B selection before activate is called.
		UIControllerManager.Instance.setUIContainer( leaderBoardScript.leaderboardUIContainer );
		UIControllerManager.Instance.currentSelScript = leaderBoardScript.closeSelector;
		UIControllerManager.Instance.currentExitScript = leaderBoardScript.closeSelector;
		UIControllerManager.Instance.currentSelB = leaderBoardScript.closeSelector;
		UIControllerManager.Instance.activate ();
		leaderBoardScript.showWorldLeaderboard();
		leaderBoardScript.vignetteObj.SetActive(true);
		// Sorting order 20 draws the vignette above renderers that have a lower order.
		leaderBoardScript.vignetteObj.GetComponent<Renderer>().sortingOrder = 20;
		leaderBoardScript.gameObject.SetActive(true);
		// The target z is 100 less than this state's own local z.
		ItweenHelpers.moveMenu(leaderBoardScript.gameObject , new Vector3(0, 0, this.transform.localPosition.z - 100 ) , 0.2f , iTween.EaseType.easeOutBack , string.Empty , this.gameObject);

	}


	void androidRetrievePlayerScoresSuccess( GPGScore score )
	{
		// A null score is treated like a failure, so the waiting coroutine still ends and shows
		// the offline widgets.
		if(score == null)
		{
			Debug.Log("[Zalmevel] PlayerScores: Null scores results");
			foundError = true;
			downloadScoreIsDone = true;
			return;
		}
		rankGlobal = (int)score.rank;

		// The done flag is set after rankGlobal, so the coroutine never sees the flag before the
		// rank is written.
		downloadScoreIsDone = true;
		return;


	}
	
	void androidRetrievePlayerScoresFailed(string leaderboard , string error)
	{
		Debug.Log("[Zalmevel] PlayerScores: Failed to download player scores: " + error);
		// The error flag is set before the done flag, so the coroutine already reads the error
		// when its wait ends.
		foundError = true;
		rankGlobal = 1;
		downloadScoreIsDone = true;
	}

}
