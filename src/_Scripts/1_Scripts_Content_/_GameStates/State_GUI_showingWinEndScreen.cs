/*Script:State_GUI_showingWinEndScreen*/
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the end screen after a level is won: it logs analytics and stats, works out the time bonus
/// and final score, submits the score and stores unlocks and achievements. It then runs two
/// coroutines side by side. animateElements plays the staged score, star and stats animation, then
/// opens either a weapon or powerup unlock menu or the leaderboard. callUIControlls waits for the
/// leaderboard before it enables the navigation buttons. The leaderboardIsVisible and
/// leaderboardIsLoaded flags link the two coroutines. Handlers subscribed in onActivate are removed
/// in OnDisable; closing an unlock menu leads on to callLeaderboard, and the next button moves to
/// the following level or to the credits.
/// </summary>
public class State_GUI_showingWinEndScreen : FSM_GameState
{
	/// <summary>
	/// Count of star thresholds reached; reset at the start of animateElements and raised by each
	/// successful animateStars call.
	/// </summary>
	private int starsUnlocked;
	/// <summary>
	/// Clone of the leaderboard menu template made by createLeaderboard; null until callLeaderboard
	/// first runs, and callUIControlls checks boardScript for that reason.
	/// </summary>
	private GameObject newLeaderboard;
	private PerformanceMenu boardScript;
	/// <summary>
	/// Set to true by callLeaderboard or the PerformanceMenu loading event and never reset here;
	/// callUIControlls polls both every frame.
	/// </summary>
	private bool leaderboardIsLoaded;
	private bool leaderboardIsVisible;
	/// <summary>
	/// Time left multiplied by the bonus multiplier, truncated to an int; computed in onActivate
	/// and again in animateElements.
	/// </summary>
	private int bonusScore;
	/// <summary>
	/// Level score plus bonusScore; this value is submitted, shown and used for star checks.
	/// </summary>
	private int highScoreTotal;
	/// <summary>
	/// Best score held before this win, used to decide whether the new-highscore badge appears.
	/// </summary>
	private int originalHighscore;
	private int coinsCollected;
	/// <summary>
	/// Unlock earned by this level, read before setNextLevelData runs; animateElements switches on
	/// it to pick the unlock menu.
	/// </summary>
	private GameManager.upgradeables currentUnLock;
	public State_GUI_showingWinEndScreen ()
	{
	}
	
	/* LIFECYCLE */
	
	public override void onActivate ()
	{
		#region steam achievement
		// Counts the win in the Steam stats before any UI work starts.
		evaluateAchievements ();
		#endregion
		// Stops any camera shake tween still running from gameplay so the menus open on a still
		// camera.
		iTween.Stop(CameraShake.Instance.gameObject);
		// Keeps the player from taking damage while the end screen is up.
		LevelManager.Instance.harryCtrlScript.harryIsInvincible=true;
		// The int cast drops the fraction before storing as float, e.g. 90.7 becomes 90.
		float totalLevelTime =(int)GameManager.Instance.allLevelSettings[LevelManager.Instance.currentLevelNumber].levelTime;
		// Algebraically this equals currentLevelTime: with 90 total and 35 current, 90 - (90 - 35)
		// = 35.
		float playerCompleteTime =totalLevelTime -(totalLevelTime - LevelManager.Instance.currentLevelTime);
		Dictionary<string, string> flurryParams = new Dictionary<string, string> ();
		flurryParams.Add ("DurationPlayed", playerCompleteTime.ToString ());
		flurryParams.Add ("Retries", GameManager.Instance.currentLevelTries.ToString ());
		flurryParams.Add ("CoinsCollected", LevelManager.Instance.harryCtrlScript.currentLevelMoney.ToString ());

		FlurryInitializer.Instance.logEvent ("PlayerWon", flurryParams);


		
		// These handlers are removed in OnDisable, not in onDeactivate, so they stay attached
		// while the component is enabled.
		UnlockMenuBehaviour.menuClosed += setLevelUnlockAndCallLeaderboard;
		UIManager.Instance.nextButton.OnRelease+=nextButtonPressed;
		PerformanceMenu.LeaderboardLoadingIsDone+=setLeaderboardLoadingToDone;
		MessageMenu.yesPressed+=messageConfirmed;
		UIManager.Instance.changeLevelScoreMenuBorder ("yellow",GameManager.Instance.currentLevelNumber.ToString("00"),new Color(0F,0F,0F,1F),GameManager.Instance.allMapSettings[GameManager.Instance.currentMapNumber].mapName.ToString(),new Color(0F,0F,0F,1F),"none",new Color(0F,0F,0F,0F));
		// Read before setNextLevelData and setLevelAchievements run, so it holds the stored best
		// from before this win.
		originalHighscore=GameManager.Instance.getCurrentLevelHighscore(GameManager.Instance.currentLevelNumber);
		// Example: 42.6 seconds left with a multiplier of 10 gives (int)426.0 = 426.
		bonusScore=(int)(LevelManager.Instance.currentLevelTimeLeft * GameManager.Instance.timeBonusMultiplier);
		// Example: a level score of 1500 plus a bonus of 426 gives 1926.
		highScoreTotal=LevelManager.Instance.harryCtrlScript.currentLevelScore + bonusScore;
		// Must be read before setNextLevelData and setCurrentLevelUnlock change the level data.
		currentUnLock=GameManager.Instance.getCurrentLevelUnlock();
		GameManager.Instance.setNextLevelData();
		Debug.Log("[Zalmevel] reporting score: "+highScoreTotal +" to leaderboard "+ GameManager.Instance.getCurrentLevelAndroidLeaderboardID());
		// Submits the total including the time bonus to the Google Play Games leaderboard for this
		// level.
		Prime31.PlayGameServices.submitScore(GameManager.Instance.getCurrentLevelAndroidLeaderboardID(),highScoreTotal, string.Empty);
		GameManager.Instance.setCurrentLevelUnlock();
		GameManager.Instance.setLevelAchievements(highScoreTotal);
		// Turns off the pooled gameplay sound effect objects while the UI sounds play.
		UIManager.Instance.getPoolObj("poolSoundsSFX").SetActive(false);

		SoundManager.Instance.playSoundUI(UIManager.Instance.popupWindowSFX);
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
		// Refreshes every star display before the animation reveals them.
		foreach (StarAchievementsBehaviour i in UIManager.Instance.allStarAchievementScripts){
			i.updateStar();
		}

		UIManager.Instance.hideAllEndPauseMenuContents();
		UIManager.Instance.levelScoreMenuObj.SetActive(true);
		UIManager.Instance.leaderBoardMenuObj.SetActive(true);
		UIManager.Instance.tabletLeftHand.gameObject.SetActive(true);
		UIManager.Instance.tabletRightHand.gameObject.SetActive(true);
		UIManager.Instance.levelScoreMenuBGEffectScript.gameObject.SetActive(true);
		// The template leaderboard is placed off-screen at x 1500; callLeaderboard shows a clone,
		// not this object.
		UIManager.Instance.leaderBoardMenuObj.transform.localPosition=new Vector3(1500F,0F,-5F);
		UIManager.Instance.levelScoreMenuObj.transform.localPosition=new Vector3(0F,-25F,-5F);
		UIManager.Instance.endPauseScoreText.text=LevelManager.Instance.harryCtrlScript.currentLevelScore.ToString();
		UIManager.Instance.levelScoreMenuCoinText.text=LevelManager.Instance.harryCtrlScript.currentLevelMoney.ToString("N0");
		int currentlevelbonus = (int)GameManager.Instance.getLevelCompletionBonus (GameManager.Instance.currentLevelNumber);
		UIManager.Instance.levelBonusCoinsText.text="$"+(currentlevelbonus).ToString();
		UIManager.Instance.showPauseMenu("none");
		// Clears the Y, B and X shortcuts so none can fire until callUIControlls assigns them.
		UIControllerManager.Instance.currentSelY=null;
		UIControllerManager.Instance.currentSelB=null;
		UIControllerManager.Instance.currentSelX=null;
		// Both coroutines start together: the animation runs while callUIControlls may still be
		// waiting on the leaderboard flags.
		StartCoroutine(callUIControlls());
		StartCoroutine(animateElements(
		));
		LevelManager.Instance.activateTouchControls(false);
	}
	
	/// <summary>
	/// Handler for the message menu's yes button, for example after the end-of-beta message;
	/// reloads the level.
	/// </summary>
	private void messageConfirmed ()
	{
		UIManager.Instance.callLevelReload();
	}

	public override void onDeactivate ()
	{
		// Only the face-button shortcuts are cleared here; event subscriptions are left to
		// OnDisable.
		UIControllerManager.Instance.currentSelY=null;
		UIControllerManager.Instance.currentSelB=null;
		UIControllerManager.Instance.currentSelX=null;
	}
	
	void OnEnable ()
	{
	}
	
	void OnDisable ()
	{
		// The PerformanceMenu, UnlockMenuBehaviour and MessageMenu events are accessed through
		// their type names, so they are static; without these removals they would keep calling
		// this object's handlers.
		UIManager.Instance.nextButton.OnRelease-=nextButtonPressed;
		PerformanceMenu.LeaderboardLoadingIsDone-=setLeaderboardLoadingToDone;
		UnlockMenuBehaviour.menuClosed-=setLevelUnlockAndCallLeaderboard;
		MessageMenu.yesPressed-=messageConfirmed;
	}
	
	/* INTERNAL */
	
	IEnumerator animateElements ()
	{
		starsUnlocked=0;
		UIManager.Instance.levelScoreMenuBGEffectScript.rotSpeed=-70F;                       
		// Waits in real time so the sequence runs whatever Time.timeScale is; nextButtonPressed
		// sets the time scale back to 1.
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25F));

		UIManager.Instance.unhideAndScale(UIManager.Instance.levelClearedTextAnim.gameObject, new Vector3(3F,3F,3F), Vector3.one, 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15F));
		SoundManager.Instance.playSoundUI(UIManager.Instance.levelClearedSFX);
		UIManager.Instance.startShake(new Vector3(20F,20F,0F),0.2F);
		UIManager.Instance.playEffectAnim(UIManager.Instance.levelClearedEffectAnim);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.0F));
		SoundManager.Instance.playSoundUI(UIManager.Instance.scoreRevealedSFX);
		UIManager.Instance.levelClearedTextAnim.gameObject.SetActive(false);
		UIManager.Instance.playEffectAnim(UIManager.Instance.highscoreBoomEffectAnim);
		UIManager.Instance.unhideAndScale(UIManager.Instance.endPauseScoreObj.gameObject, Vector3.zero, Vector3.one, 0.20F, iTween.EaseType.easeOutBack, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25F));
		// Recomputed from the same inputs as in onActivate just before it is displayed.
		bonusScore=(int)(LevelManager.Instance.currentLevelTimeLeft * GameManager.Instance.timeBonusMultiplier);
		UIManager.Instance.timeBonusScoreText.text=bonusScore.ToString();
		UIManager.Instance.moveMenu(UIManager.Instance.timeBonusMoverObj, new Vector3(-118F,-220F,-50F), 0.2F, iTween.EaseType.easeOutBack, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15F));

		SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
		UIManager.Instance.startShake(new Vector3(20F,20F,0F),0.2F);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5F));
		// The score counts up to the total while the bonus counts down to 0. The level score is
		// set to the total at once, so animateStars compares the thresholds against the score
		// including the bonus.
		StartCoroutine(countDownScore(LevelManager.Instance.harryCtrlScript.currentLevelScore,highScoreTotal,UIManager.Instance.endPauseScoreText));
		StartCoroutine(countDownScore(bonusScore,0,UIManager.Instance.timeBonusScoreText));
		LevelManager.Instance.harryCtrlScript.currentLevelScore=highScoreTotal;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1F));
		UIManager.Instance.moveMenu(UIManager.Instance.timeBonusMoverObj, new Vector3(-118F,-300F,-50F), 0.2F, iTween.EaseType.easeOutBack, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25F));
		// Each star is checked on its own, and the background spins faster per star. Example:
		// targets 1000/2000/3000 with a total of 2500 animate stars 0 and 1, while star 2 returns
		// at once.
		yield return StartCoroutine(animateStars(0,-90F));
		yield return StartCoroutine(animateStars(1,-110F));
		yield return StartCoroutine(animateStars(2,-130F));
		// combo achievement
	    int lvl = GameManager.Instance.currentLevelNumber;
	    // The combo star is index 3. The Steam floor combo counter for the current map only goes
	    // up when this level's CombosAchieved entry is non-zero.
	    if (LevelManager.Instance.harryCtrlScript.currentHighestCombo >= GameManager.Instance.getComboTarget (lvl)) {
			if (GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].CombosAchieved != 0) {
				print ("WIN END SCREEN: now adding comgo to floor "+GameManager.Instance.currentMapNumber);
				SteamStats.Instance.floor_combos[GameManager.Instance.currentMapNumber]++;
				SteamStats.Instance.evaluateAchievements (false, false);
			}
			UIManager.Instance.levelScoreMenuBGEffectScript.rotSpeed=-150F;
			UIManager.Instance.allStarAchievementScripts [3].animateStar ();
		}
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15F));
		// Compares against the best score captured before this win's achievements were stored.
		if(highScoreTotal>originalHighscore){
			UIManager.Instance.unhideAndScale(UIManager.Instance.newHighScoreObj, new Vector3(2F,2F,2F), Vector3.one, 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15F));

			SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
			UIManager.Instance.startShake(new Vector3(20F,20F,0F),0.2F);
		}
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5F));
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX,false,0.0F,default(Vector3));
		// Drops every star coin label to y -90 with a bounce.
		foreach(GameObject starText in UIManager.Instance.allStarCoinTextObjs){
			UIManager.Instance.moveMenu(starText, new Vector3(starText.transform.localPosition.x, -90F, 0F), 0.15F, iTween.EaseType.easeOutBounce, "none", this.gameObject);
		}
		UIManager.Instance.moveMenu(UIManager.Instance.verticalStarsDividerObj, new Vector3(-380F, -70F, 0F), 0.15F, iTween.EaseType.easeOutBounce, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1F));
		UIManager.Instance.statsTimeBonusScoreText.text=bonusScore.ToString();
		// The clear time row shows the time left, formatted by getFormatedTimer.
		UIManager.Instance.statsClearTimeScoreText.text=UIManager.Instance.getFormatedTimer(LevelManager.Instance.currentLevelTimeLeft);
		UIManager.Instance.statsHighestComboScoreText.text=LevelManager.Instance.harryCtrlScript.currentHighestCombo.ToString();
		UIManager.Instance.finalStatsMoverObj.SetActive(true);
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
		UIManager.Instance.moveMenu(UIManager.Instance.statsClearTimeObj, new Vector3(-30F, UIManager.Instance.statsClearTimeObj.transform.localPosition.y, 0F), 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
		// Each stats row slides its label to x -30 and its value to x 30, keeping their current y.
		UIManager.Instance.moveMenu(UIManager.Instance.statsClearTimeScoreText.gameObject, new Vector3(30F, UIManager.Instance.statsClearTimeScoreText.transform.localPosition.y, 0F), 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1F));
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
		UIManager.Instance.moveMenu(UIManager.Instance.statsTimeBonusObj, new Vector3(-30F, UIManager.Instance.statsTimeBonusObj.transform.localPosition.y, 0F), 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
		UIManager.Instance.moveMenu(UIManager.Instance.statsTimeBonusScoreText.gameObject, new Vector3(30F, UIManager.Instance.statsTimeBonusScoreText.transform.localPosition.y, 0F), 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1F));
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
		UIManager.Instance.moveMenu(UIManager.Instance.statsHighestComboObj, new Vector3(-30F,UIManager.Instance.statsHighestComboObj.transform.localPosition.y,0F), 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
		UIManager.Instance.moveMenu(UIManager.Instance.statsHighestComboScoreText.gameObject, new Vector3(30F, UIManager.Instance.statsHighestComboScoreText.transform.localPosition.y, 0F), 0.15F, iTween.EaseType.easeOutQuad, "none", this.gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25F));
		// The masks are hidden only after all three stats rows have slid in.
		UIManager.Instance.statsMaskLeft.SetActive(false);
		UIManager.Instance.statsMaskRight.SetActive(false);

		// With an unlock, the flow continues when the unlock menu closes, through
		// setLevelUnlockAndCallLeaderboard. Without one, the leaderboard appears only for an
		// authenticated player.
		if(currentUnLock!=GameManager.upgradeables.none){
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.85F));
		// Each listed upgrade shows its own menu on the shared base. Any other value shows
		// nothing, and callLeaderboard is not started from here.
		switch(currentUnLock){
			case GameManager.upgradeables.railGun:
				activateUnlockBase();
				showUnlockMenu(UIManager.Instance.unlockRailGunMenuObj);
					
				break;
			case GameManager.upgradeables.rocketLauncher:
				activateUnlockBase();
				showUnlockMenu(UIManager.Instance.unlockRocketLauncherMenuObj);
					
				break;
			case GameManager.upgradeables.lightningGun:
				activateUnlockBase();
				showUnlockMenu(UIManager.Instance.unlockLightningGunMenuObj);
					
				break;
			case GameManager.upgradeables.gatlingGun:
				activateUnlockBase();
				showUnlockMenu(UIManager.Instance.unlockGatlingGunMenuObj);
					
				break;	
			case GameManager.upgradeables.freezePowerup:
				activateUnlockBase();
				showUnlockMenu(UIManager.Instance.unlockFreezeMenuObj);
				break;
			case GameManager.upgradeables.rocketsPowerup:
				activateUnlockBase();
				showUnlockMenu(UIManager.Instance.unlockRocketsMenuObj);
				break;
			case GameManager.upgradeables.bossFight:
				activateUnlockBase();
				showUnlockMenu(UIManager.Instance.unlockBossMenuObj);
				break;
			}
		}else{
			if(_GameCenterManager.Instance.isPlayerAuthenticated()){
				StartCoroutine(callLeaderboard());
			}
		}
	}
	
	/// <summary>
	/// Shows the parts every unlock menu shares: base panel, effect and weapon background
	/// animation.
	/// </summary>
	private void activateUnlockBase(){
		UIManager.Instance.unlockBaseMenuObj.SetActive(true);
		UIManager.Instance.playEffectAnim(UIManager.Instance.unlockMenuEffect);
		UIManager.Instance.levelScoreMenuBGEffectWeaponAnim.gameObject.SetActive(true);
	}

	/// <summary>
	/// Gives the menu's own selector both focus and the exit role, so a controller can close the
	/// menu and raise menuClosed.
	/// </summary>
	private void showUnlockMenu(GameObject menuObj){
		UnlockMenuBehaviour selScript=menuObj.GetComponent<UnlockMenuBehaviour>();
		UIManager.Instance.unhideAndScale(menuObj, Vector3.zero,Vector3.one, 0.15F, iTween.EaseType.easeOutBack, "none", this.gameObject);
		UIManager.Instance.uiControllerManager.currentSelScript=selScript.selectorScript;
		UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
		UIManager.Instance.uiControllerManager.currentExitScript=selScript.selectorScript;
		SoundManager.Instance.playSoundUI(UIManager.Instance.weaponUnlockedSFX);
		SoundManager.Instance.playSoundUI(UIManager.Instance.weaponUnlockedHolySFX);
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
	}
	
	/// <summary>
	/// Compares the current level score, already raised to the total, with the threshold at
	/// starIndex; on failure it yields break with no delay.
	/// </summary>
	IEnumerator animateStars(int starIndex,float bgSpeed){
		if(LevelManager.Instance.harryCtrlScript.currentLevelScore>=GameManager.Instance.getStarScoreTargets(GameManager.Instance.currentLevelNumber)[starIndex]){
				starsUnlocked++;
				UIManager.Instance.levelScoreMenuBGEffectScript.rotSpeed=bgSpeed;
				UIManager.Instance.allStarAchievementScripts[starIndex].animateStar();
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15F));
			}else{
				yield break;
			}
	}

	/// <summary>
	/// Runs when an unlock menu closes. It calls setCurrentLevelUnlock again, hides the weapon
	/// background and brings in the leaderboard.
	/// </summary>
	private void setLevelUnlockAndCallLeaderboard(){
		GameManager.Instance.setCurrentLevelUnlock();
		UIManager.Instance.levelScoreMenuBGEffectWeaponAnim.gameObject.SetActive(false);
		StartCoroutine(callLeaderboard());
	}

	/// <summary>
	/// Sets both flags directly, so callUIControlls ends its wait on its next frame check even if
	/// the PerformanceMenu event never fires.
	/// </summary>
	IEnumerator callLeaderboard(){
		setLeaderboardToVisible();
		setLeaderboardLoadingToDone();
		UIManager.Instance.uiControllerManager.currentSelScript=UIManager.Instance.nextSelector;
		UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
		UIManager.Instance.levelScoreMenuBGEffectScript.gameObject.SetActive(false);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5F));
		SoundManager.Instance.playSoundUI(UIManager.Instance.coinSoundSFX,false,0.0F,default(Vector3));
		UIManager.Instance.unhideAndScale(UIManager.Instance.totalCoinObj.gameObject, new Vector3(2F,2F,2F), Vector3.one, 0.15F, iTween.EaseType.easeOutQuad, string.Empty, this.gameObject);
		Dictionary<string, string> flurryParams = new Dictionary<string, string> ();
		flurryParams.Add ("Level", GameManager.Instance.getCurrentLevelName());
		// The commas that "N0" added are stripped before the coin count is logged.
		flurryParams.Add ("CoinBonusCollected", UIManager.Instance.levelScoreMenuCoinText.text.Replace(",",string.Empty));
		FlurryInitializer.Instance.logEvent ("PlayerCoindBonusCollected", flurryParams);
		
		// AllowThousands parses the "N0" text, e.g. "1,250" becomes 1250. Both the parse and the
		// "N0" format use the current culture.
		coinsCollected=GameManager.Instance.totalCoinsCollected+int.Parse(UIManager.Instance.levelScoreMenuCoinText.text,System.Globalization.NumberStyles.AllowThousands);
		StartCoroutine(countDownCoins(GameManager.Instance.totalCoinsCollected,coinsCollected,UIManager.Instance.totalCoinsText));
		// The stored total changes at once; the counting on screen is only visual.
		GameManager.Instance.totalCoinsCollected=coinsCollected;
		UIManager.Instance.unhideAndScale(UIManager.Instance.levelScoreMenuCoinText.gameObject, new Vector3(2F,2F,2F), Vector3.one, 0.15F, iTween.EaseType.easeOutQuad, string.Empty, this.gameObject);
		// The text is parsed before countDownCoins starts overwriting it, so the countdown starts
		// from the full level coin count.
		StartCoroutine(countDownCoins(int.Parse(UIManager.Instance.levelScoreMenuCoinText.text,System.Globalization.NumberStyles.AllowThousands),0,UIManager.Instance.levelScoreMenuCoinText));
		UIManager.Instance.levelScoreMenuObj.transform.localPosition=new Vector3(0F,0F,0F);
		SoundManager.Instance.playSoundUI(UIManager.Instance.menuSwipeSFX);
		UIManager.Instance.moveMenu(UIManager.Instance.levelScoreMenuObj,new Vector3(-270F,-25F,0F), 0.3F, iTween.EaseType.easeOutBack, "none", this.gameObject);
		
		// The clone is made once and reused if callLeaderboard runs again.
		if(newLeaderboard==null){
			createLeaderboard();
			}	
		

		// Slides the clone from its parked x 2550 to x 440. The completion argument names
		// setLeaderboardToVisible, but the flag was already set at the start of this coroutine.
		UIManager.Instance.moveMenu(newLeaderboard,new Vector3(440F,-15F,0F), 0.3F, iTween.EaseType.easeOutBack, "setLeaderboardToVisible", this.gameObject);
		int highestComboInt=GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].HighestCombo;
		// "D3" pads to three digits, e.g. 7 shows as "007".
		boardScript.highestComboText.text = highestComboInt.ToString("D3");
		boardScript.bestTimeText.text =UIManager.Instance.getFormatedTimer(GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].BestTime);
		// Adds the leaderboard button to the navigable container; callUIControlls may also add it
		// once the wait ends.
		UIManager.Instance.inGameUIContainer.Add(boardScript.leaderBoardButtonSel);
	}
	private void createLeaderboard(){
		// Clones the template, then sets it static, hides its close button, parents it to the
		// anchor found by name, scales it to 0.755 and parks it off-screen at x 2550.
		newLeaderboard=Instantiate (UIManager.Instance.leaderBoardMenuObj) as GameObject;
		boardScript=newLeaderboard.GetComponent<PerformanceMenu>();
		boardScript.currentAnimState=PerformanceMenu.animState.isStatic;
		boardScript.closeButton.gameObject.SetActive(false);
		newLeaderboard.transform.parent=GameObject.Find("middleCenterUIAnchor").transform;
		newLeaderboard.transform.localScale=new Vector3(0.755F,0.755F,0.755F);
		newLeaderboard.transform.localPosition=new Vector3(2550F,-15F,0F);
	}
	
	private void setLeaderboardToVisible(){
		leaderboardIsVisible=true;
	}
	private void setLeaderboardLoadingToDone(){
		leaderboardIsLoaded=true;
	}
	
	/// <summary>
	/// For an authenticated player this polls once per frame until the leaderboard is both visible
	/// and loaded; with an unlock pending, that lasts until the unlock menu closes. Unauthenticated
	/// players skip the wait.
	/// </summary>
	IEnumerator callUIControlls(){
		bool isLoadedAndVisible=false;
		Debug.Log("[Zalmevel] inside UI controlls");
		if(_GameCenterManager.Instance.isPlayerAuthenticated()){
			while(!isLoadedAndVisible){
				if(leaderboardIsVisible&&leaderboardIsLoaded){
					isLoadedAndVisible=true;
				}
				yield return new WaitForEndOfFrame();
			}
		}else{
			Debug.Log("[Zalmevel] PLAYER NOT AUTHENTICATED");
		}
		Debug.Log("[Zalmevel] DONE WAITING FOR UI CONTROLLSS!");
		UIManager.Instance.homeButton.gameObject.SetActive(true);
		UIManager.Instance.reloadButton.gameObject.SetActive(true);
		if(_GameCenterManager.Instance.isPlayerAuthenticated()){
			if(boardScript!=null){
				UIManager.Instance.inGameUIContainer.Add(boardScript.leaderBoardButtonSel);
			}
		}
		// End of demo message
		if (GameManager.Instance.currentLevelNumber == GameManager.Instance.lastBetaLevel && GameManager.Instance.currentLevelNumber == 6) {
			UIManager.Instance.uiControllerManager.gameObject.SetActive (true);
			UIControllerManager.Instance.setUIContainer (UIManager.Instance.inGameUIContainer);
			UIControllerManager.Instance.currentSelScript = UIManager.Instance.retrySelector;
			UIControllerManager.Instance.activate ();
			UIManager.Instance.showDemoMessageMenu ();
		} else if (GameManager.Instance.currentLevelNumber == GameManager.Instance.lastBetaLevel) {
			UIManager.Instance.uiControllerManager.gameObject.SetActive (true);
			UIControllerManager.Instance.setUIContainer (UIManager.Instance.inGameUIContainer);
			UIControllerManager.Instance.currentSelScript = UIManager.Instance.retrySelector;
			UIControllerManager.Instance.activate ();
			UIManager.Instance.showMessageMenu(I2.Loc.LocalizationManager.GetTermTranslation ("MessageMenu/EndOfBeta", false), I2.Loc.LocalizationManager.GetTermTranslation ("MessageMenu/ThisIsTheEndOfBeta", false),MessageMenu.messageType.infoMessage);
		}else{
			UIManager.Instance.nextButton.gameObject.SetActive(true);
			UIManager.Instance.uiControllerManager.gameObject.SetActive(true);
			UIControllerManager.Instance.setUIContainer(UIManager.Instance.inGameUIContainer);
			UIControllerManager.Instance.currentSelScript=UIManager.Instance.nextSelector;
			UIManager.Instance.retrySelector.deActivate();
			UIControllerManager.Instance.activate ();	
			UIControllerManager.Instance.currentSelY=UIManager.Instance.homeSelector;
			UIControllerManager.Instance.currentSelB=UIManager.Instance.retrySelector;
			UIControllerManager.Instance.currentSelX=UIManager.Instance.nextSelector;
		}
		UIManager.Instance.soundSFXButton.gameObject.SetActive(false);
		yield return null;
	}
	IEnumerator countDownCoins(int sourceScore,int targetScore,tk2dTextMesh inputTextMesh){
		// lerpValue grows by unscaled frame time, so the count lasts about one real second.
		// Mathf.Lerp clamps t at 1, so the final frame shows the target. Example: 0 to 500 shows
		// 250 at t 0.5.
		float lerpValue=0F;
		while(lerpValue<=1){
			lerpValue+=Time.unscaledDeltaTime;
			float newValue=Mathf.Lerp(sourceScore,targetScore,lerpValue);
			inputTextMesh.text=(((int)(newValue))).ToString("N0");
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Same one-second count as countDownCoins, but with no thousands separators.
	/// </summary>
	IEnumerator countDownScore(int sourceScore,int targetScore,tk2dTextMesh inputTextMesh){
		float lerpValue=0F;
		while(lerpValue<=1){
			lerpValue+=Time.unscaledDeltaTime;
			float newValue=Mathf.Lerp(sourceScore,targetScore,lerpValue);
			inputTextMesh.text=(((int)(newValue))).ToString();
			yield return new WaitForEndOfFrame();
		}
	}
	// Set the map number when entering the first level of a map
	private void setMapNumber() {
		// Levels 1, 7, 13, 19 and 25 map to maps 1 to 5, six levels per map; any other level
		// leaves the map number unchanged.
		if (GameManager.Instance.currentLevelNumber == 1) {
			GameManager.Instance.currentMapNumber = 1;
		}
		if (GameManager.Instance.currentLevelNumber == 7) {
			GameManager.Instance.currentMapNumber = 2;
		}
		if (GameManager.Instance.currentLevelNumber == 13) {	
			GameManager.Instance.currentMapNumber = 3;
		}
		if (GameManager.Instance.currentLevelNumber == 19) {
			GameManager.Instance.currentMapNumber = 4;
		}
		if (GameManager.Instance.currentLevelNumber == 25) {
			GameManager.Instance.currentMapNumber = 5;
		}
	}
	
	private void nextButtonPressed(){
		GameManager.Instance.currentLevelTries = -1;// reset the tries for the next level
		// The level number rises before setMapNumber runs, so the map switches on the first level
		// of a new map.
		GameManager.Instance.currentLevelNumber ++;
		setMapNumber ();
		// Restores normal time and clears the pause flag before saving and loading.
		Time.timeScale = 1;
		SettingsManager.Instance.pauseIsOn=false;
		GameManager.Instance.currentLevelShowIntro=true;
		GameManager.Instance.saveSettings((int)GameManager.Instance.currentActivatedSaveSlot);
		// Past level 30 the credits scene loads; otherwise the loading scene loads and its async
		// load is allowed to activate.
		if(GameManager.Instance.currentLevelNumber>30){
			GameManager.Instance.loadLevel("credits", false, false);
		}else{
			GameManager.Instance.loadLevel("loadingUI",true,true);
			GameManager.Instance.asyncLevelLoaderScene.allowSceneActivation=true;
		}
			
	}
	/// <summary>
	/// Counts one more win in the Steam stats and re-evaluates achievements with the flags shown.
	/// </summary>
	private void evaluateAchievements(){
		SteamStats.Instance.totalNumWins++;
		SteamStats.Instance.evaluateAchievements(true, false);
	}
}
/*Script:State_GUI_showingWinEndScreen*/
