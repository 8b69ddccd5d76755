/*
 * Runs the endless-mode end screen. Activation freezes time, stops player weapons and pooled
 * sounds, and switches the pause menu to its win layout. It then fills per-player stats, saves
 * per-map records and starts two coroutines. animateElements reveals the headline, total score,
 * survival time, wave and stat rows on real-time delays, then sets animationIsDone.
 * getAndSetScoreOnSteam runs only for an authenticated player: it chains a leaderboard download, a
 * score submit and leaderboard creation through Prime31 callbacks that set shared done and error
 * flags, then waits for animationIsDone before showing the rank or an offline marker. Subclasses
 * change only the headline through setYouDiedText.
 */
using UnityEngine;
using System.Collections;

public class State_GUI_endless_showingWinEndScreen : FSM_GameState {

	/// <summary>
	/// Looked up by name in Awake and again in onActivate; setYouDiedText overrides read it, so it
	/// must be set before animateElements runs.
	/// </summary>
	[HideInInspector] public UIManager_endless uiScript;

	/// <summary>
	/// Done flags are set by the Prime31 callbacks and polled by getAndSetScoreOnSteam; each is
	/// reset just before its request, so an earlier result cannot end the wait early.
	/// </summary>
	private bool downloadScoreIsDone=false;
	private bool uploadScoreIsDone = false;
	/// <summary>
	/// Set true by any failed or null callback, while uploadScoreSuccess sets it false; the upload
	/// callback arrives after the download one, so the last value written decides whether the rank
	/// or the offline marker is shown.
	/// </summary>
	private bool foundError = false;
	
	private string currentUserID;
	/// <summary>
	/// Rank from the downloaded leaderboard entry, written into rankTextMesh when the rank effect
	/// finishes.
	/// </summary>
	private int currentUserRank = 0;
	/// <summary>
	/// Stored leaderboard value from before this run; it is compared with getTotalScore to decide
	/// on the highscore stamp.
	/// </summary>
	private int oldSteamScore;
	/// <summary>
	/// Larger of oldSteamScore and this run's total; it is shown in the single-player best-score
	/// row.
	/// </summary>
	private int bestAllTimeScore;

	/// <summary>
	/// Set at the end of animateElements; the leaderboard coroutine waits on it so the rank reveal
	/// does not overlap the stat animation.
	/// </summary>
	private bool animationIsDone = false;

	/// <summary>
	/// Assigned only by createLeaderboard. This class shows the leaderboard button only in the rank
	/// reveal, which comes after that assignment, so showLeaderboard has a script to use.
	/// </summary>
	private LeaderBoardScores_endless leaderBoardScript;

	/// <summary>
	/// The same lookup is repeated in onActivate, so the reference is renewed each time the state
	/// is entered.
	/// </summary>
	void Awake() {
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}

	public override void onActivate () {
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);

		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();

		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			uiScript.winEndEndlessStatsContainerMulti.gameObject.SetActive (true);
			uiScript.winEndEndlessStatsContainerSingle.gameObject.SetActive (false);
		} else {
			uiScript.winEndEndlessStatsContainerSingle.gameObject.SetActive (true);
		}

		// The pause menu switches to its win layout: pause-only elements and the back button are
		// hidden, and the base and win elements are shown.
		uiScript.pauseBackButton.gameObject.SetActive(false);

		uiScript.pauseEndlessPauseElements.SetActive(false);
		uiScript.pauseEndlessBaseElements.SetActive(true);
		uiScript.pauseEndlessWinElements.SetActive(true);

		// Freezes gameplay, which is why every timed delay in this state uses
		// CoroutineUtil.WaitForRealSeconds: scaled WaitForSeconds would not advance while
		// timeScale is 0.
		Time.timeScale = 0;
		// For every player, held left/right input is released and the gatling idle sound and rail
		// gun are removed, so nothing keeps firing or looping behind the menu.
		foreach (HarryController script in LevelManager.Instance.allHarryCtrlScripts) 
		{
			script.inputScript.callLeftOrRightReleased();
			script.triggerScript.deleteGatlingIdleSound();
			script.triggerScript.deleteRailGun();
		}
		// The idle sound goes back to the "soundsSFX" pool only if one is currently playing.
		if (uiScript.currentIdleSFX != null) {
			SoundManager.Instance.despawnSound(uiScript.currentIdleSFX, "soundsSFX");
		}
		uiScript.stopAllScreenshakes();
		
		uiScript.uiControllerManager.gameObject.SetActive(true);
		// Controller navigation moves to the end-menu selectors, with currentSelX on retry and
		// currentSelY on home.
		UIControllerManager.Instance.setUIContainer(uiScript.winEndEndlessMenuSelectors);
		
		UIControllerManager.Instance.currentSelX = uiScript.winEndEndlessRetrySelector;
		UIControllerManager.Instance.currentSelY = uiScript.winEndEndlessHomeSelector;
		
		// The pooled SFX object is found by name and may be absent, hence the null check before
		// deactivating it.
		GameObject sfxGameObj = GameObject.Find("poolSoundsSFX");
		
		if (sfxGameObj != null)
		{
			sfxGameObj.gameObject.SetActive(false);
		}
		
		SoundManager.Instance.playSoundUI(UIManager.Instance.popupWindowSFX,false,0,Vector3.zero);

		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);

		// Room name and number come from currentMapNumber, which saveStats also uses, minus one,
		// as a record index.
		uiScript.winEndEndlessRoomText.text = GameManager.Instance.getMapName(GameManager.Instance.currentMapNumber);
		uiScript.winEndEndlessRoomNumberText.text = GameManager.Instance.currentMapNumber.ToString();
		
		uiScript.showPauseMenu("none");

		// The button and MessageMenu handlers attached here are removed again in onDeactivate.
		uiScript.winMenuScript.leaderboardButton.OnRelease += showLeaderboard;

		// The Prime31 result events must be subscribed before getAndSetScoreOnSteam issues its
		// requests, or a result could arrive with no handler and its wait would not end.
		Prime31.GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += androidRetrievePlayerScoresSuccess;
		Prime31.GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent += androidRetrievePlayerScoresFailed;
		
		Prime31.GPGManager.submitScoreSucceededEvent += uploadScoreSuccess;
		Prime31.GPGManager.submitScoreFailedEvent += uploadScoreError;

		currentUserID = _GameCenterManager.Instance.getPlayerUsername();

		// Without authentication no leaderboard request is made, and this class never shows the
		// leaderboard button.
		if (_GameCenterManager.Instance.isPlayerAuthenticated()) {
			StartCoroutine(getAndSetScoreOnSteam());
		} 

		// Stat texts are filled before animateElements slides their rows in; the leaderboard
		// button stays hidden until a rank is revealed.
		setStats();
		
		uiScript.winMenuScript.leaderboardButton.gameObject.SetActive(false);

		StartCoroutine(animateElements());

		// Local records are saved right away, whatever the online leaderboard result.
		saveStats();
		
		MessageMenu.yesPressed += messageConfirmed;
		MessageMenu.noPressed += messageDeclined;
		
		// Dialogue advancing and touch controls are turned off so gameplay input cannot act behind
		// the end screen.
		LevelManager.Instance.activateDialogueAdvancer(false);
		LevelManager.Instance.activateTouchControls(false);

	}

	public override void onDeactivate () {
		// Detaches the handlers that onActivate attached, then hides the controller navigation UI.
		uiScript.winMenuScript.leaderboardButton.OnRelease -= showLeaderboard;

		MessageMenu.yesPressed -= messageConfirmed;
		MessageMenu.noPressed -= messageDeclined;

		uiScript.uiControllerManager.gameObject.SetActive(false);
	}

	/// <summary>
	/// Headline used by animateElements; subclasses override only this to name the way the run
	/// ended.
	/// </summary>
	public virtual void setYouDiedText () {
		uiScript.winMenuScript.youDiedText.text = "YOU DIED";
	}

	//////////////////////////////////////////////ANIMATION ROUTINE////////////////////////////
	IEnumerator animateElements() {
		// Each reveal below follows one pattern: set text, punch-scale, wait 0.15 s of real time,
		// play a sound and shake, then show a tk2d effect.
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.5f));

		//you died
		setYouDiedText();
		uiScript.punchScale(uiScript.winMenuScript.youDiedText.gameObject,new Vector3(5f,5f,5f),0.15f);
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.levelClearedSFX,false,0,Vector3.zero);
		UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
		uiScript.winMenuScript.youDiedEffect.gameObject.SetActive(true);
		// The completion handler hides the effect and then clears itself, so it runs once and does
		// not fire again on a later replay of that animator.
		uiScript.winMenuScript.youDiedEffect.AnimationCompleted = delegate (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			uiScript.winMenuScript.youDiedEffect.gameObject.SetActive(false);
			uiScript.winMenuScript.youDiedEffect.AnimationCompleted = null;
		};
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1.0f));
		// After 1 s the headline is hidden to make room for the total score.
		uiScript.winMenuScript.youDiedText.gameObject.SetActive(false);
		
		//total score
		uiScript.winMenuScript.totalScoreTextMesh.text = getTotalScore().ToString();
		uiScript.punchScale(uiScript.winMenuScript.totalScoreTextMesh.gameObject,new Vector3(5f,5f,5f),0.15f);
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.scoreRevealedSFX,false,0,Vector3.zero);
		UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
		uiScript.winMenuScript.totalScoreEffect.gameObject.SetActive(true);
		uiScript.winMenuScript.totalScoreEffect.AnimationCompleted = delegate (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			uiScript.winMenuScript.totalScoreEffect.gameObject.SetActive(false);
			uiScript.winMenuScript.totalScoreEffect.AnimationCompleted = null;
		};
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.3f));
		
		//dead for
		uiScript.punchScale(uiScript.winMenuScript.deadForScaleObj,new Vector3(5f,5f,5f),0.15f);
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX,false,0,Vector3.zero);
		UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
		uiScript.winMenuScript.deadEffect.gameObject.SetActive(true);
		// Survival time is totalWaveTime passed through getFormatedTimer; the "off" object is then
		// swapped for the "on" one.
		uiScript.winMenuScript.deadTimeTextMesh.text = uiScript.getFormatedTimer(EndlessManager.Instance.waveScript.totalWaveTime);
		uiScript.winMenuScript.deadOffObj.SetActive(false);
		uiScript.winMenuScript.deadOnObj.SetActive(true);
		uiScript.winMenuScript.deadEffect.AnimationCompleted = delegate (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			uiScript.winMenuScript.deadEffect.gameObject.SetActive(false);
			uiScript.winMenuScript.deadEffect.AnimationCompleted = null;
		};
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.3f));
		
		//wave for
		uiScript.punchScale(uiScript.winMenuScript.waveForScaleObj,new Vector3(5f,5f,5f),0.15f);
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX,false,0,Vector3.zero);
		UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
		uiScript.winMenuScript.waveEffect.gameObject.SetActive(true);
		uiScript.winMenuScript.waveTextMesh.text = EndlessManager.Instance.waveScript.waveCounter.ToString();
		uiScript.winMenuScript.waveOffObj.SetActive(false);
		uiScript.winMenuScript.waveOnObj.SetActive(true);
		uiScript.winMenuScript.waveEffect.AnimationCompleted = delegate (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			uiScript.winMenuScript.waveEffect.gameObject.SetActive(false);
			uiScript.winMenuScript.waveEffect.AnimationCompleted = null;
		};
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.3f));
		
		//swoosh post game stats
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);
			uiScript.moveMenu(uiScript.winMenuScript.player0StatsEnemiesKilled.gameObject, new Vector3(0,uiScript.winMenuScript.player0StatsEnemiesKilled.transform.localPosition.y,uiScript.winMenuScript.player0StatsEnemiesKilled.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
			SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);
			uiScript.moveMenu(uiScript.winMenuScript.player0StatsHighestCombo.gameObject, new Vector3(0,uiScript.winMenuScript.player0StatsHighestCombo.transform.localPosition.y,uiScript.winMenuScript.player0StatsHighestCombo.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
			SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);
			uiScript.moveMenu(uiScript.winMenuScript.player0StatsBestAllTimeScore.gameObject, new Vector3(0,uiScript.winMenuScript.player0StatsBestAllTimeScore.transform.localPosition.y,uiScript.winMenuScript.player0StatsBestAllTimeScore.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
		} 
		
		if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer) {
			SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);
			uiScript.moveMenu(uiScript.winMenuScript.player1StatsEnemiesKilled.gameObject, new Vector3(0,uiScript.winMenuScript.player1StatsEnemiesKilled.transform.localPosition.y,uiScript.winMenuScript.player1StatsEnemiesKilled.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
			uiScript.moveMenu(uiScript.winMenuScript.player2StatsEnemiesKilled.gameObject, new Vector3(0,uiScript.winMenuScript.player2StatsEnemiesKilled.transform.localPosition.y,uiScript.winMenuScript.player2StatsEnemiesKilled.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
			SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);
			uiScript.moveMenu(uiScript.winMenuScript.player1StatsHighestCombo.gameObject, new Vector3(0,uiScript.winMenuScript.player1StatsHighestCombo.transform.localPosition.y,uiScript.winMenuScript.player1StatsHighestCombo.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
			uiScript.moveMenu(uiScript.winMenuScript.player2StatsHighestCombo.gameObject, new Vector3(0,uiScript.winMenuScript.player2StatsHighestCombo.transform.localPosition.y,uiScript.winMenuScript.player2StatsHighestCombo.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
			SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0,Vector3.zero);
			uiScript.moveMenu(uiScript.winMenuScript.player1StatsNumberOfRevives.gameObject, new Vector3(0,uiScript.winMenuScript.player1StatsNumberOfRevives.transform.localPosition.y,uiScript.winMenuScript.player1StatsNumberOfRevives.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
			uiScript.moveMenu(uiScript.winMenuScript.player2StatsNumberOfRevives.gameObject, new Vector3(0,uiScript.winMenuScript.player2StatsNumberOfRevives.transform.localPosition.y,uiScript.winMenuScript.player2StatsNumberOfRevives.transform.localPosition.z), 0.2f, iTween.EaseType.easeOutBack, "", gameObject);
		} 

		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.3f));
		
		// Adding up the waits, single- and two-player runs reach this point after about 3.6 s of
		// real time.
		animationIsDone = true;

	}

	/// <summary>
	/// Clears any error left by the download step, so a successful submit lets the rank be shown.
	/// </summary>
	private void uploadScoreSuccess(string leaderboard, System.Collections.Generic.Dictionary<string, object> extras) {
		print ("Score uploading SUCCESS");
		foundError = false;
		uploadScoreIsDone = true;

	}

	/// <summary>
	/// A failed submit still sets the done flag, so the waiting coroutine moves on and shows the
	/// offline state.
	/// </summary>
	private void uploadScoreError(string leaderboard, string error) {
		print ("Score uploading ERROR");
		foundError = true;
		uploadScoreIsDone = true;
	}

	/// <summary>
	/// A null score counts as an error but still completes the download wait; otherwise the value
	/// and rank are cast to int.
	/// </summary>
	private void androidRetrievePlayerScoresSuccess(Prime31.GPGScore score)
	{
		if (score == null)
		{
			Debug.Log("[Zalmevel] PlayerScores: Null scores results");
			foundError=true;
			downloadScoreIsDone=true;
			return;
		}
		
		oldSteamScore = (int) score.value;
        bestAllTimeScore = oldSteamScore;
        // Example: a stored 1200 and a run of 1500 give bestAllTimeScore 1500, while a stored 2000
        // keeps 2000.
        if (oldSteamScore<getTotalScore()) {
            bestAllTimeScore = getTotalScore();
        }

		currentUserRank = (int) score.rank;
		print ("current user Rank is " + currentUserRank);

		downloadScoreIsDone=true;
	}
	
	/// <summary>
	/// Sets completion together with the error, so getAndSetScoreOnSteam stops waiting.
	/// </summary>
	private void androidRetrievePlayerScoresFailed(string leaderboard, string error)
	{
		Debug.Log ("[Zalmevel] Gamecenter Scores failed to load: "+ error);
		downloadScoreIsDone=true;
		foundError = true;

	}
	
	/// <summary>
	/// The steps run in a fixed order: download the stored score (oldSteamScore and rank), submit
	/// this run's total, build the leaderboard, then wait for animateElements before revealing
	/// anything. Each wait polls a flag once per frame with WaitForEndOfFrame, which still advances
	/// while timeScale is 0.
	/// </summary>
	private IEnumerator getAndSetScoreOnSteam() {
		// Reset before the request so the loop below waits for this request's own callback.
		downloadScoreIsDone = false;
        Prime31.PlayGameServices.loadCurrentPlayerLeaderboardScore(GameManager.Instance.getEndlessLeaderboardAndroidID(),Prime31.GPGLeaderboardTimeScope.AllTime,false);
		while(!downloadScoreIsDone)
		{
			yield return new WaitForEndOfFrame();
		}

		uploadScoreIsDone = false;
		Prime31.PlayGameServices.submitScore(GameManager.Instance.getEndlessLeaderboardAndroidID(), getTotalScore());
		while(!uploadScoreIsDone)
		{
			yield return new WaitForEndOfFrame();
		}

		// Runs whatever the outcome, so leaderBoardScript exists before the leaderboard button can
		// be shown.
		createLeaderboard();

		while (!animationIsDone) {
			yield return new WaitForEndOfFrame();
		}

		// On error every other rank object is hidden and only the offline marker shows; the
		// leaderboard button stays hidden.
		if (foundError) {
			uiScript.winMenuScript.rankOnObj.SetActive(false);
			uiScript.winMenuScript.rankOffObj.SetActive(false);
			uiScript.winMenuScript.rankLoadingObj.SetActive(false);
			uiScript.winMenuScript.rankOfflineObj.SetActive(true);
		} else {
			uiScript.punchScale(uiScript.winMenuScript.rankForScaleObj,new Vector3(5f,5f,5f),0.15f);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
			SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX,false,0,Vector3.zero);
			UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
			uiScript.winMenuScript.rankEffect.gameObject.SetActive(true);
			// When the rank effect finishes, the loading and offline objects are replaced by the
			// rank text, and the leaderboard button appears.
			uiScript.winMenuScript.rankEffect.AnimationCompleted = delegate (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
				uiScript.winMenuScript.rankEffect.gameObject.SetActive(false);
				uiScript.winMenuScript.rankOnObj.SetActive(true);
				uiScript.winMenuScript.rankOffObj.SetActive(false);
				uiScript.winMenuScript.rankLoadingObj.SetActive(false);
				uiScript.winMenuScript.rankOfflineObj.SetActive(false);
				uiScript.winMenuScript.rankTextMesh.text = currentUserRank.ToString();
				uiScript.winMenuScript.leaderboardButton.gameObject.SetActive(true);
				uiScript.winMenuScript.rankEffect.AnimationCompleted = null;
			};

            // The best-score text is written at once. The stamp punches in only when this run beat
            // the stored value: stored 900 against a run of 1100 shows it, stored 1100 against 900
            // does not.
            uiScript.winMenuScript.player0StatsBestAllTimeScore.text = bestAllTimeScore.ToString();
            if (oldSteamScore<getTotalScore()) {
                uiScript.punchScale(uiScript.winMenuScript.highscoreStamp,new Vector3(5f,5f,5f),0.15f);
                yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.15f));
                UIManager.Instance.startShake(new Vector3(20, 20, 0), 0.2f);
                SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX,false,0,Vector3.zero);
            }
		}
	}
	//////////////////////////////////////////////ANIMATION ROUTINE////////////////////////////
	
	void showLeaderboard() {
		// Button handler: controller focus moves into the leaderboard container, with the close
		// selector as both current and exit selector. World scores are filled, the vignette is
		// raised to sorting order 20, and the leaderboard slides to x 0 at this object's local z
		// minus 100.
		UIControllerManager.Instance.setUIContainer(leaderBoardScript.leaderboardUIContainer);
		
		UIControllerManager.Instance.currentSelScript = leaderBoardScript.closeSelector;
		UIControllerManager.Instance.currentExitScript = leaderBoardScript.closeSelector;
		UIControllerManager.Instance.activate();
		leaderBoardScript.showWorldLeaderboard();
		leaderBoardScript.vignetteObj.SetActive(true);
		leaderBoardScript.vignetteObj.GetComponent<Renderer>().sortingOrder = 20;
		leaderBoardScript.gameObject.SetActive(true);
		ItweenHelpers.moveMenu(leaderBoardScript.gameObject,new Vector3(0,0.0f,transform.localPosition.z-100), 0.2f, iTween.EaseType.easeOutBack,"",gameObject);
		
	}

	void createLeaderboard() {
		// The prefab copy loads scores for the endless map name. It is then parented under
		// middleCenterUIAnchor, and localScale and localPosition are set after parenting so they
		// apply relative to that anchor. It waits at x 2550 until showLeaderboard moves it.
		GameObject leaderboard = (GameObject) GameObject.Instantiate(uiScript.endlessLeaderboardPrefab);
		leaderBoardScript = leaderboard.GetComponent<LeaderBoardScores_endless>();
		leaderBoardScript.updateLeaderboards(GameManager.Instance.getEndlessLeaderboardMapName());
		
		leaderboard.transform.parent = GameObject.Find("middleCenterUIAnchor").transform;
		leaderboard.transform.localScale = new Vector3(0.755f,0.755f,0.755f);
		leaderboard.transform.localPosition = new Vector3(2550f,-15f,0);
		
	}

	#region save/update user statistics
	
	//confirmation box callback methods
	void messageConfirmed()  {
		//Confirmed Quit
		UIManager.Instance.callLevelReload();
		
	}
	/// <summary>
	/// Declining the confirmation leaves the end screen unchanged, while messageConfirmed above
	/// reloads the level.
	/// </summary>
	void messageDeclined () {
	}	
	
	/// <summary>
	/// Updates the current map's record at index currentMapNumber-1, so map 1 uses index 0. Highest
	/// score, best time and highest wave are each raised only when this run exceeds them, then
	/// settings are saved with argument 1. Example: a stored HighestWave of 7 becomes 9 after
	/// reaching wave 9 and stays 7 after reaching 5.
	/// </summary>
	void saveStats() {
		if (GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber-1].HighestScore<getTotalScore()) {
			GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber-1].HighestScore = getTotalScore();
		}

		if (GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber-1].BestTime<EndlessManager.Instance.waveScript.totalWaveTime) {
			GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber-1].BestTime = EndlessManager.Instance.waveScript.totalWaveTime;
		}
		
		if (GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber-1].HighestWave<EndlessManager.Instance.waveScript.waveCounter) {
			GameManager.Instance.allEndlessAchievements[GameManager.Instance.currentMapNumber-1].HighestWave= EndlessManager.Instance.waveScript.waveCounter;
		}

		GameManager.Instance.saveSettings(1);
	
	}
	
	/// <summary>
	/// Highest combo is displayed as currentHighestCombo minus 1, so 4 shows as 3. Single-player
	/// fills the player0 rows and username; any other mode fills player1 and player2 rows from
	/// harryCtrlScript and harryCtrlScript_2, including score and revives.
	/// </summary>
	void setStats() {
		
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			uiScript.winMenuScript.player0StatsEnemiesKilled.text = LevelManager.Instance.harryCtrlScript.enemiesKilled.ToString();
			uiScript.winMenuScript.player0StatsHighestCombo.text = (LevelManager.Instance.harryCtrlScript.currentHighestCombo - 1).ToString();
			
			uiScript.winMenuScript.player0UserNameText.text = _GameCenterManager.Instance.getPlayerUsername();
			
		} else {
			uiScript.winMenuScript.player1StatsEnemiesKilled.text = LevelManager.Instance.harryCtrlScript.enemiesKilled.ToString();
			uiScript.winMenuScript.player2StatsEnemiesKilled.text = LevelManager.Instance.harryCtrlScript_2.enemiesKilled.ToString();
			uiScript.winMenuScript.player1StatsHighestCombo.text = (LevelManager.Instance.harryCtrlScript.currentHighestCombo - 1).ToString();
			uiScript.winMenuScript.player2StatsHighestCombo.text = (LevelManager.Instance.harryCtrlScript_2.currentHighestCombo - 1).ToString();
			uiScript.winMenuScript.player1StatsScore.text = LevelManager.Instance.harryCtrlScript.currentLevelScore.ToString();
			uiScript.winMenuScript.player2StatsScore.text = LevelManager.Instance.harryCtrlScript_2.currentLevelScore.ToString();	
			uiScript.winMenuScript.player1StatsNumberOfRevives.text = LevelManager.Instance.harryCtrlScript.numberOfRevives.ToString();
			uiScript.winMenuScript.player2StatsNumberOfRevives.text = LevelManager.Instance.harryCtrlScript_2.numberOfRevives.ToString();
		}
	}
	
	/// <summary>
	/// Returns the single player's level score, or in any other mode the sum of both players'
	/// scores, e.g. 800 + 650 = 1450.
	/// </summary>
	private int getTotalScore() {
		if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer) {
			return LevelManager.Instance.harryCtrlScript.currentLevelScore;
		} else {
			return LevelManager.Instance.harryCtrlScript.currentLevelScore+ LevelManager.Instance.harryCtrlScript_2.currentLevelScore;
		}
	}
	#endregion
	
}
