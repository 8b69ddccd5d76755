/*
 * Shows a per-level results panel with the level number, best time and highest combo. It also
 * hosts a LeaderBoardScores panel that it parks off-screen and slides in on demand. On enable in
 * the main menu it first removes an extra performance menu or leaderboard menu found by tag. It
 * then saves the controller manager's selections, takes the map buttons out of the navigable
 * container and adds its own selectors; OnDisable reverses each of these steps. Start fills in the
 * texts and calls callLeaderboardUpdate, which shows the loading state until other code calls
 * setToLoadedState or setToRetryState. Opening the leaderboard swaps in its selector container,
 * and closing scales this panel out and destroys both panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PerformanceMenu : MonoBehaviour {

	public enum animState
	{
		isStatic = 1,
		isAnimated = 2
	}
	public delegate void LeaderBoardEvent();
	/// <summary>
	/// Raised at the start of setToLoadedState, before the panel's loaded view is shown.
	/// </summary>
	public static event LeaderBoardEvent LeaderboardLoadingIsDone;
	/// <summary>
	/// Raised at the start of showLeaderboard, before the selector container is swapped.
	/// </summary>
	public static event LeaderBoardEvent LeaderboardButtonPressed;

	public GameObject innerFrame;

	public tk2dTextMesh loadingText;
	public tk2dTextMesh leaderboardLoadingText;
	public tk2dTextMesh currentLevelNumberText;
	public tk2dTextMesh highScoreText;
	public tk2dTextMesh highestComboText;
	public tk2dTextMesh bestTimeText;
	public tk2dTextMesh friendRankText;
	public tk2dTextMesh worldRankText;
	public Transform friendProgressScaler;
	public Transform worldProgressScaler;

	public tk2dUIItem friendsButton;
	public tk2dUIItem worldButton;
	public tk2dUIItem leaderboardButton;
	public tk2dUIItem closeButton;
	public tk2dUIItem reloadButton;

	public GameObject timeIconObj;
	public GameObject comboIconObj;
	public GameObject shieldIconFriendObj;
	public GameObject shieldIconWorldObj;
	
	public tk2dUISpriteAnimator timeEffect;
	public tk2dUISpriteAnimator comboEffect;
	public tk2dUISpriteAnimator shieldFriendEffect;
	public tk2dUISpriteAnimator shieldWorldEffect;


	public LeaderBoardScores leaderBoardScript;
	public tk2dTextMesh outOfWorldText;
	public tk2dTextMesh outOfFriendsText;

	public UIControllerSelector leaderBoardCloseBtnSelector;
	public UIControllerSelector leaderBoardButtonSel;

	public List<UIControllerSelector> performanceUIContainer = new List<UIControllerSelector>();
	public List<UIControllerSelector> oldUIContainer = new List<UIControllerSelector>();

	public animState currentAnimState;
	[HideInInspector]
	public UIControllerSelector oldBSel;

	private UIControllerSelector oldSel;
	/// <summary>
	/// Holds the controller manager's B selector from before this menu opened, so OnDisable can
	/// restore it even after showLeaderboard has changed oldBSel.
	/// </summary>
	private UIControllerSelector preMenuBSel;

	void OnEnable()
	{
        //check if there is already a group of this type present and destroy it
        if(MainMenuBehaviour.Instance != null)
        {
            GameObject[] allObjects = GameObject.FindGameObjectsWithTag("performanceMenu");

            // With more than one tagged performance menu present, the first one returned is
            // destroyed immediately so that only one claims the controller selectors.
            if(allObjects.Length > 1)
            {
                DestroyImmediate(allObjects[0]);
            }

            GameObject[] allLeaderBoard = GameObject.FindGameObjectsWithTag("leaderBoardMenu");

            if(allLeaderBoard.Length > 1)
            {
                DestroyImmediate(allLeaderBoard[0]);
            }
        }

        // Both fields take the current B selector before it is replaced by the close button's
        // selector.
        oldBSel = UIControllerManager.Instance.currentSelB;
		preMenuBSel = oldBSel;
		oldSel = UIControllerManager.Instance.currentSelScript;

		UIControllerSelector closeSelector = closeButton.GetComponent<UIControllerSelector>();
		UIControllerManager.Instance.currentSelB = closeSelector;
        if(MainMenuBehaviour.Instance != null)
        {
            // Map buttons are removed so controller navigation cannot reach the map behind the
            // panel; OnDisable adds them back.
            foreach(UIControllerSelector singleSel in MainMenuBehaviour.Instance.allMapButtonsUIContainer)
            {
                UIControllerManager.Instance.currentUIContainer.Remove(singleSel);
            }
        }


		foreach(UIControllerSelector singleSel in performanceUIContainer)
		{
			UIControllerManager.Instance.currentUIContainer.Add(singleSel);
		}

		leaderboardButton.OnRelease += showLeaderboardWorld;
		friendsButton.OnRelease += showLeaderboardFriends;
		worldButton.OnRelease += showLeaderboardWorld;

		closeButton.OnRelease += closeMenu;

		reloadButton.OnRelease += callLeaderboardUpdate;


	}

	void OnDisable()
	{
		// Restores the selected script captured in OnEnable.
		UIControllerManager.Instance.currentSelScript = oldSel;

		foreach(UIControllerSelector singleSel in performanceUIContainer)
		{
			UIControllerManager.Instance.currentUIContainer.Remove(singleSel);
		}

	    if(MainMenuBehaviour.Instance != null)
	    {
	    	foreach(UIControllerSelector singleSel in MainMenuBehaviour.Instance.allMapButtonsUIContainer)
	    	{
	    		UIControllerManager.Instance.currentUIContainer.Add(singleSel);
	    	}
	    }

		// Uses preMenuBSel rather than oldBSel because opening the leaderboard overwrites oldBSel.
		UIControllerManager.Instance.currentSelB = preMenuBSel;

		leaderboardButton.OnRelease -= showLeaderboardWorld;
		friendsButton.OnRelease -= showLeaderboardFriends;
		worldButton.OnRelease -= showLeaderboardWorld;

		closeButton.OnRelease -= closeMenu;

		reloadButton.OnRelease -= callLeaderboardUpdate;
	}




	void showLeaderboardWorld()
	{
		showLeaderboard();
		leaderBoardScript.showWorldLeaderboard();	
	}

	void showLeaderboardFriends()
	{
		showLeaderboard();
		leaderBoardScript.showFriendsLeaderBoard();	
	}

	/// <summary>
	/// Shared by the world and friends buttons; the caller then tells the leaderboard which list to
	/// show.
	/// </summary>
	void showLeaderboard()
	{
		if(LeaderboardButtonPressed != null)
		{
			LeaderboardButtonPressed();
		}
		oldBSel = UIControllerManager.Instance.currentSelB;
		oldUIContainer = UIControllerManager.Instance.currentUIContainer;

		// The leaderboard container becomes the navigable set, with no B selector and the
		// leaderboard's close button as both the current and the exit selector.
		UIControllerManager.Instance.setUIContainer(leaderBoardScript.leaderboardUIContainer);
		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelScript = leaderBoardScript.closeSelector;
		UIControllerManager.Instance.currentExitScript = leaderBoardScript.closeSelector;
		UIControllerManager.Instance.activate();

		leaderBoardScript.vignetteObj.SetActive(true);
		// Sorting order 20 draws the vignette above the results panel.
		leaderBoardScript.vignetteObj.GetComponent<Renderer>().sortingOrder = 20;

		leaderBoardScript.gameObject.SetActive(true);

		// Slides the leaderboard from its parked x of 2000 (set in Start) to x 0, keeping it 100
		// units in front of this panel on z.
		ItweenHelpers.moveMenu(leaderBoardScript.gameObject,new Vector3(0,0,
		                                                         transform.localPosition.z-100),
		                0.2f,iTween.EaseType.easeOutBack,string.Empty,gameObject);

	}

	void closeMenu()
	{
		ItweenHelpers.unhideAndScale(gameObject,Vector3.one,Vector3.zero,0.2f,iTween.EaseType.easeInBack,"destroyMenu",
		                      gameObject);
	}

	void destroyMenu()
	{
		// Start parents the leaderboard to this panel's parent, making it a sibling, so destroying
		// this object does not remove it and it is destroyed here explicitly.
		if(leaderBoardScript.gameObject != null)
		{
			Destroy(leaderBoardScript.gameObject);

		}
		Destroy(gameObject);
	}


	void Start()
	{
		// Reparents the panel under the scene object named middleCenterUIAnchor.
		transform.parent = GameObject.Find("middleCenterUIAnchor").transform;

		// The format "00" pads to two digits, so level 7 shows "07"; the combo below uses "000",
		// so 42 shows "042".
		currentLevelNumberText.text = GameManager.Instance.currentLevelNumber.ToString("00");

		bestTimeText.text = getFormatedTimer(getBestTime());

		// Achievements are indexed by the current level number.
		int current_bestCombo = GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].HighestCombo;

		highestComboText.text = current_bestCombo.ToString("000");

		leaderBoardScript.gameObject.SetActive(true);
		leaderBoardScript.transform.parent = transform.parent;
		// Parks the leaderboard off-screen at x 2000, 100 units in front of this panel, until
		// showLeaderboard slides it in.
		leaderBoardScript.transform.localPosition = new Vector3(2000,0,transform.localPosition.z-100);

		callLeaderboardUpdate();
	}

	void callLeaderboardUpdate()
	{
		setToLoadingState();
		// Switches the panel to its loading view, then asks the leaderboard to reload with an
		// empty string argument; the reload button calls this again.
		leaderBoardScript.updateLeaderboards("");
	}



	/// <summary>
	/// Reveals four icons in order: combo, time, friend shield, world shield. Each icon scales from
	/// 3 to 1 over 0.15 s, then plays a sound, a screen shake and its unlock effect. A 0.3 s pause
	/// follows before the next icon.
	/// </summary>
	public IEnumerator animateIcons()
	{
		ItweenHelpers.unhideAndScale(comboIconObj,new Vector3(3,3,3),Vector3.one,0.15f,iTween.EaseType.linear,string.Empty,gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
		UIManager.Instance.startShake(new Vector3(20,20,0),0.2f);
		playUnlockEffect(comboEffect);

		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

		ItweenHelpers.unhideAndScale(timeIconObj,new Vector3(3,3,3),Vector3.one,0.15f,iTween.EaseType.linear,string.Empty,gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
		UIManager.Instance.startShake(new Vector3(20,20,0),0.2f);
		playUnlockEffect(timeEffect);

		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

		ItweenHelpers.unhideAndScale(shieldIconFriendObj,new Vector3(3,3,3),Vector3.one,0.15f,iTween.EaseType.linear,string.Empty,gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
		UIManager.Instance.startShake(new Vector3(20,20,0),0.2f);
		playUnlockEffect(shieldFriendEffect);

		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

		ItweenHelpers.unhideAndScale(shieldIconWorldObj,new Vector3(3,3,3),Vector3.one,0.15f,iTween.EaseType.linear,string.Empty,gameObject);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
		SoundManager.Instance.playSoundUI(UIManager.Instance.starsUnlockedSFX);
		UIManager.Instance.startShake(new Vector3(20,20,0),0.2f);
		playUnlockEffect(shieldWorldEffect);

		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));

	}

	void playUnlockEffect(tk2dUISpriteAnimator inputAnimator)
	{
		inputAnimator.gameObject.SetActive(true);
		inputAnimator.Play();
		// The handler is assigned after Play and clears itself, so the effect object hides once
		// when its animation ends. Because it is assigned rather than added, a new play never
		// stacks handlers.
		inputAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip animation)
		{
			inputAnimator.gameObject.SetActive(false);
			inputAnimator.AnimationCompleted = null;
		};
	}

	/// <summary>
	/// Retry view: shows only the reload button and hides the frame, the loading texts and the
	/// leaderboard button.
	/// </summary>
	public void setToRetryState()
	{
		reloadButton.gameObject.SetActive(true);

		innerFrame.SetActive(false);
		loadingText.gameObject.SetActive(false); 
		leaderboardLoadingText.gameObject.SetActive(false);
		leaderboardButton.gameObject.SetActive(false);

	}

	public void setToLoadingState()
	{
		reloadButton.gameObject.SetActive(false);

		innerFrame.SetActive(false);
		loadingText.gameObject.SetActive(true); 
		leaderboardLoadingText.gameObject.SetActive(true);
		leaderboardButton.gameObject.SetActive(false);

	}

	/// <summary>
	/// Loaded view: leaves the reload button as the loading view set it (hidden) and shows the
	/// frame and the leaderboard button.
	/// </summary>
	public void setToLoadedState()
	{
		if(LeaderboardLoadingIsDone != null)
		{
			LeaderboardLoadingIsDone();
		}

		innerFrame.SetActive(true);
		loadingText.gameObject.SetActive(false); 
		leaderboardLoadingText.gameObject.SetActive(false);
		leaderboardButton.gameObject.SetActive(true);
	}

	private float getBestTime()
	{
		// A best time of zero or less means none is recorded, so the level's time limit is shown
		// instead, truncated to whole seconds (90.5 becomes 90).
		if(GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].BestTime <= 0)
		{
			return (int)GameManager.Instance.allLevelSettings[GameManager.Instance.currentLevelNumber].levelTime;
		}
		else
		{
			return GameManager.Instance.allLevelAchievements[GameManager.Instance.currentLevelNumber].BestTime;
		}
	}

	public string getFormatedTimer(float inputTime)
	{
		// Only the Minutes and Seconds parts are formatted: 125 s gives "02:05", and 3700 s gives
		// "01:40" because the hour part is not shown.
		TimeSpan t = TimeSpan.FromSeconds( inputTime );
		
		// Store fomartted time values as strings
		string timeString  = string.Format("{0:D2}:{1:D2}",
		                                   t.Minutes, 
		                                   t.Seconds);

		return timeString;
	}

}
