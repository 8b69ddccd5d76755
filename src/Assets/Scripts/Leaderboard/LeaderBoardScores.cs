/*
 * Fills a two-panel leaderboard screen, friends on the left and world on the right, from Play
 * Games score callbacks or, offline, from a bundled XML resource, then shows the current user's
 * rank, name and score. updateLeaderboards starts two coroutines: one clears the panels and sends
 * the first score request, the other polls the loading flags each frame. Once the friends, global
 * and global-top-3 flags are all false, the polling coroutine updates the user's rank displays
 * unless hasError is set. The friend request and the global request share one success event, so
 * the handlers swap which of them is subscribed after each response. Every success, empty or
 * failure path has to clear its loading flags, or the polling coroutine keeps waiting.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Derives from LeaderBoard but drives two other LeaderBoard instances, leftLeaderBoard for friends
/// and rightLeaderBoard for the world list; each panel puts ranks 1 to 3 under its top-3 object and
/// the rest in its scroll content.
/// </summary>
public class LeaderBoardScores : LeaderBoard
{
    public tk2dTextMesh levelNumberText;
    public tk2dUIItem closeBtn;
    public GameObject menuObj;
    public GameObject loadingScreenPrefab;
    public GameObject messagePrefab;
    public LeaderBoard leftLeaderBoard;
    public LeaderBoard rightLeaderBoard;
    public tk2dUIItem friendsWorldToggleBtn;
    public tk2dUIItem addFriendsBtn;
    public GameObject findFriendsMenuObj;
    public PerformanceMenu performanceScript;
    public GameObject top3RanksGlobal;
    public GameObject top3RanksSocial;
    public GameObject vignetteObj;
    public GameObject friendsFingerPointObj;
    public GameObject friendsObj;
    public GameObject worldObj;
    public UIControllerSelector addFriendsSelector;
    public UIControllerSelector tabToggleSelector;
    public UIControllerSelector closeSelector;
    public List<UIControllerSelector> leaderboardUIContainer;
    public tk2dTextMesh currentUserSocialRank;
    public tk2dTextMesh currentUserGlobalRank;
    public TextMesh currentUserNameSocial;
    public TextMesh currentUserNameGlobal;
    public tk2dTextMesh currentUserScoreSocial;
    public tk2dTextMesh currentUserScoreGlobal;
    [HideInInspector]
    public bool connectionIsActive;
    private int numLeaderboardsRecieved = 0;
    private bool gotGlobalScores = false;
    private bool receivedSocialScores = false;
    private bool receivedGlobalScores = false;
    private bool loadingLeaderboards = false;
    [HideInInspector]
    public bool isLoading = false;
    [HideInInspector]
    public bool hasError = false;
    [HideInInspector]
    public bool isLoadingFriendsLeaderboard = true;
    [HideInInspector]
    public bool isLoadingGlobalLeaderboard = true;
    [HideInInspector]
    public bool isLoadingUserScore = true;
    [HideInInspector]
    public bool isLoadingGlobalTop3 = true;
    /// <summary>
    /// Snapshot of GameManager.allFriends taken when the friends menu opens; friendsListUpdated
    /// compares only its count with the current list to decide whether to reload.
    /// </summary>
    private List<string> friendsBeforeOpenFriendsMenu = new List<string>();
    /// <summary>
    /// Leaderboard ID of the last request, reused for the follow-up global request;
    /// updateLeaderboardsAfter sends no new request when it equals the name it is asked for.
    /// </summary>
    private string requestedLeaderboard = string.Empty;

    public delegate void BigLeaderBoardEvent();
    /// <summary>
    /// Raised by closeMenu before the close tween starts; being static, every subscriber hears any
    /// instance close.
    /// </summary>
    public static event BigLeaderBoardEvent BigLeaderboardClosed;

    /// <summary>
    /// Subscribes the button and score handlers; the success event starts bound to
    /// androidFriendScoresLoaded because the first response after a request is handled as friend
    /// scores.
    /// </summary>
    public virtual void OnEnable()
    {


        // With two or more objects tagged leaderBoardMenu, only the first one returned is
        // destroyed; with three copies, two would remain.
        GameObject[] go = GameObject.FindGameObjectsWithTag("leaderBoardMenu");
        if (go.Length > 1)
        {
            Destroy(go[0]);
        }

        closeBtn.OnRelease += new System.Action(this.closeMenu);
        addFriendsBtn.OnRelease += new System.Action(this.callFriendsMenu);
        LeaderBoardAddFriends.friendsListUpdated += new LeaderBoardAddFriends.FriendsLeaderboardEvent(this.friendsListUpdated);
        friendsWorldToggleBtn.OnRelease += new System.Action(this.toggleWorldFriends);

        // Refreshes the cached user name, which updateGlobalUserRanking matches against row names.
        GameManager.Instance.currentUserName = _GameCenterManager.Instance.getPlayerUsername();


        // Only the friend handler is subscribed here; androidFriendScoresLoaded swaps in
        // androidGlobalScoresLoaded later.
        Prime31.GPGManager.loadScoresSucceededEvent += new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
        Prime31.GPGManager.loadScoresFailedEvent += new System.Action<string, string>(this.retrieveAndroidScoresFailed);

    }

    /// <summary>
    /// Removes both score handlers because either may be subscribed when the menu is disabled;
    /// removing a delegate that is not subscribed does nothing.
    /// </summary>
    public virtual void OnDisable()
    {
        closeBtn.OnRelease -= new System.Action(this.closeMenu);
        addFriendsBtn.OnRelease -= new System.Action(this.callFriendsMenu);
        LeaderBoardAddFriends.friendsListUpdated -= new LeaderBoardAddFriends.FriendsLeaderboardEvent(this.friendsListUpdated);
        friendsWorldToggleBtn.OnRelease -= new System.Action(this.toggleWorldFriends);
        Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidGlobalScoresLoaded);
        Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
        Prime31.GPGManager.loadScoresFailedEvent -= new System.Action<string, string>(this.retrieveAndroidScoresFailed);
    }


    /// <summary>
    /// Handles the first response of a load: null counts as failure, an empty list just ends friend
    /// loading, and a non-empty list fills the friends panel. It then moves the shared success
    /// event over to the global handler and requests the same leaderboard again with false as the
    /// third argument, so that response lands in androidGlobalScoresLoaded.
    /// </summary>
    public void androidFriendScoresLoaded(List<Prime31.GPGScore> scores)
    {
        if (scores == null)
        {
            isLoadingFriendsLeaderboard = false;
            // retrieveAndroidScoresFailed also resets the subscriptions so the friend handler
            // receives the next response.
            retrieveAndroidScoresFailed("Unknown", "Friend scores empty");
            return;
        }

        if (scores.Count > 0)
        {
            loadSocialLeaderboardAndroid(scores);
        }
        else
        {
            isLoadingFriendsLeaderboard = false;
        }

        // The swap has to happen before the next request, since that response raises the same
        // event.
        Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
        Prime31.GPGManager.loadScoresSucceededEvent += new System.Action<List<Prime31.GPGScore>>(this.androidGlobalScoresLoaded);

        Prime31.PlayGameServices.loadScoresForLeaderboard(requestedLeaderboard, Prime31.GPGLeaderboardTimeScope.AllTime, false, false);
    }

    /// <summary>
    /// Handles the second response: fills the world panel, or on an empty list clears both global
    /// flags so polling can finish. On null it restores the friend handler before reporting
    /// failure; otherwise it swaps back to the friend handler so the next updateLeaderboards cycle
    /// starts at the friend step.
    /// </summary>
    public void androidGlobalScoresLoaded(List<Prime31.GPGScore> scores)
    {
        if (scores == null)
        {
            Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidGlobalScoresLoaded);
            Prime31.GPGManager.loadScoresSucceededEvent += new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
            retrieveAndroidScoresFailed("Unknown", "Global scores empty");
            return;
        }

        if (scores.Count > 0)
        {
            loadGlobalLeaderboardAndroid(scores);
        }
        else
        {
            isLoadingGlobalLeaderboard = false;
            isLoadingGlobalTop3 = false;
        }

        Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidGlobalScoresLoaded);
        Prime31.GPGManager.loadScoresSucceededEvent += new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);

    }

    /// <summary>
    /// Places each score in the friends panel, with the top-3 flag set for rows under
    /// top3RanksSocial. If either target is missing it only sets hasError and returns.
    /// </summary>
    public void loadSocialLeaderboardAndroid(List<Prime31.GPGScore> scores)
    {
        if (leftLeaderBoard == null || top3RanksSocial == null)
        {
            hasError = true;
            return;
        }
        foreach (Prime31.GPGScore s in scores)
        {
            // Ranks 1, 2 and 3 go to the top-3 object; rank 4 and up go to the scrollable list.
            if (s.rank < 4)
            {
                leftLeaderBoard.addRankItem(s.displayName, (int)s.value, (int)s.rank, top3RanksSocial.transform, true);
            }
            else
            {
                leftLeaderBoard.addRankItem(s.displayName, (int)s.value, (int)s.rank, leftLeaderBoard.scrollbar.contentContainer.transform, false);
            }
        }

        isLoadingFriendsLeaderboard = false;
    }

    /// <summary>
    /// Same split as the social version but into the world panel; it clears both global flags
    /// because this one response fills both the top 3 and the list.
    /// </summary>
    public void loadGlobalLeaderboardAndroid(List<Prime31.GPGScore> scores)
    {
        if (rightLeaderBoard == null || top3RanksGlobal == null)
        {
            hasError = true;
            return;
        }

        foreach (Prime31.GPGScore s in scores)
        {
            if (s.rank < 4)
            {
                rightLeaderBoard.addRankItem(s.displayName, (int)s.value, (int)s.rank, top3RanksGlobal.transform, true);
            }
            else
            {
                rightLeaderBoard.addRankItem(s.displayName, (int)s.value, (int)s.rank, rightLeaderBoard.scrollbar.contentContainer.transform, false);
            }
        }

        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
    }

    /// <summary>
    /// Shared failure path: removes both handlers and re-adds only the friend one, so the next load
    /// starts from the friend step. It then clears every polled flag so showLoadingScreen ends, and
    /// puts the performance menu into its retry state.
    /// </summary>
    public void retrieveAndroidScoresFailed(string leaderboardID, string error)
    {
        Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidGlobalScoresLoaded);
        Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
        Prime31.GPGManager.loadScoresSucceededEvent += new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
        performanceScript.setToRetryState();
    }

    /// <summary>
    /// Switches to whichever panel is hidden, using friendsObj's active state as the current mode.
    /// </summary>
    public void toggleWorldFriends()
    {
        if (friendsObj.activeSelf == true)
        {
            showWorldLeaderboard();
        }
        else
        {
            showFriendsLeaderBoard();

        }
    }

    /// <summary>
    /// Error callback: clears the polled flags and sets hasError so the loading coroutine stops
    /// without showing data, then shows the retry state; the three handlers below do the same.
    /// </summary>
    public virtual void OnFoundLeaderboardError()
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
        performanceScript.setToRetryState();
    }

    public virtual void OnSteamScoresDownloadedGlobalError()
    {

        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
        performanceScript.setToRetryState();
    }

    public virtual void OnSteamScoresDownloadedGlobalTop3Error()
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
        performanceScript.setToRetryState();
    }

    public virtual void OnSteamScoresDownloadedFriendsError()
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
        performanceScript.setToRetryState();
    }

    /// <summary>
    /// Enables only the visible panel's scrollbar; showWorldLeaderboard is the mirror image.
    /// </summary>
    public void showFriendsLeaderBoard()
    {
        rightLeaderBoard.scrollBarIsActive = false;
        leftLeaderBoard.scrollBarIsActive = true;
        friendsObj.SetActive(true);
        worldObj.SetActive(false);


    }

    public void showWorldLeaderboard()
    {
        rightLeaderBoard.scrollBarIsActive = true;
        leftLeaderBoard.scrollBarIsActive = false;
        friendsObj.SetActive(false);
        worldObj.SetActive(true);
    }

    void setOnlineConnection()
    {
        GameManager.Instance.currentConnectionType = GameManager.connectionType.online;
        connectionIsActive = true;
    }

    /// <summary>
    /// Marks the game offline for createOfflineLeaderboard.
    /// </summary>
    void setOfflineConnection()
    {
        GameManager.Instance.currentConnectionType = GameManager.connectionType.offline;
        connectionIsActive = false;
    }

    /// <summary>
    /// Raises every loading flag before starting the polling coroutine and the request coroutine,
    /// so the poll cannot see stale false values and finish early. An empty name means the current
    /// level.
    /// </summary>
    public void updateLeaderboards(string leaderBoardName = "")
    {

        isLoadingFriendsLeaderboard = true;
        isLoadingGlobalLeaderboard = true;
        isLoadingUserScore = true;
        isLoadingGlobalTop3 = true;
        isLoading = true;
        StartCoroutine(showLoadingScreen());
        StartCoroutine(updateLeaderboardsAfter(leaderBoardName));
    }

    /// <summary>
    /// Clears both panels, waits frame by frame until each scroll container holds at most one
    /// child, then sends the friend score request. If the player is not authenticated or the ID
    /// check matches, it ends with hasError set instead.
    /// </summary>
    IEnumerator updateLeaderboardsAfter(string leaderBoardName = "")
    {
        rightLeaderBoard.deleteAllRanks();
        leftLeaderBoard.deleteAllRanks();

        // Rows removed by deleteAllRanks may still be children this frame, so new rows are only
        // added once each container is back to one child.
        while (leftLeaderBoard.scrollbar.contentContainer.transform.childCount > 1)
        {
            yield return new WaitForEndOfFrame();
        }
        while (rightLeaderBoard.scrollbar.contentContainer.transform.childCount > 1)
        {
            yield return new WaitForEndOfFrame();
        }

        if (leaderBoardName == string.Empty)
        {
            leaderBoardName = GameManager.Instance.getCurrentLevelName();
        }

        // requestedLeaderboard holds the ID stored by the previous request, so this compares that
        // ID with the name passed in. When they are equal, or the player is not authenticated, no
        // request is made and the else branch ends loading with hasError.
        if (_GameCenterManager.Instance.isPlayerAuthenticated() && requestedLeaderboard != leaderBoardName)
        {

            loadingLeaderboards = true;
            GameManager.Instance.currentUserName = _GameCenterManager.Instance.getPlayerUsername();

            requestedLeaderboard = leaderBoardName;

           
            // The stored value is replaced by the Android leaderboard ID: the current level's ID
            // in arcade mode, the endless ID otherwise.
            if (GameManager.Instance.currentGameMode == GameManager.gameMode.arcade)
            {
                requestedLeaderboard = GameManager.Instance.getCurrentLevelAndroidLeaderboardID();
            }
            else
            {
                requestedLeaderboard = GameManager.Instance.getEndlessLeaderboardAndroidID();
            }

            // The response arrives through the shared success event, which OnEnable and the
            // handlers leave bound to androidFriendScoresLoaded between loads.
            Prime31.PlayGameServices.loadScoresForLeaderboard(requestedLeaderboard, Prime31.GPGLeaderboardTimeScope.AllTime, true, false);

        }
        else
        {
            hasError = true;
            isLoadingFriendsLeaderboard = false;
            isLoadingGlobalLeaderboard = false;
            isLoadingGlobalTop3 = false;
        }
    }

    /// <summary>
    /// Polls the three loading flags each frame and stops once all are false. If no handler set
    /// hasError, it shows the loaded state, turns both scrollbars on and updates the user's world
    /// and friends rows. It then animates the performance icons, or shows them at once when the
    /// menu is not in its animated state.
    /// </summary>
    public virtual IEnumerator showLoadingScreen()
    {
        performanceScript.setToLoadingState();
        isLoading = true;
        hasError = false;
        // The flags are checked before the yield, so the loop ends one frame after the last load
        // flag clears.
        while (isLoading == true)
        {
            if (!isLoadingGlobalLeaderboard && !isLoadingGlobalTop3 && !isLoadingFriendsLeaderboard)
            {
                isLoading = false;
            }
            yield return new WaitForEndOfFrame();
        }
        isLoading = false;

        if (!hasError)
        {
            performanceScript.setToLoadedState();
            rightLeaderBoard.scrollBarIsActive = true;
            leftLeaderBoard.scrollBarIsActive = true;
            updateGlobalUserRanking(top3RanksGlobal, rightLeaderBoard, currentUserGlobalRank, currentUserNameGlobal, currentUserScoreGlobal, performanceScript.worldProgressScaler, performanceScript.worldRankText, true); // global
            updateGlobalUserRanking(top3RanksSocial, leftLeaderBoard, currentUserSocialRank, currentUserNameSocial, currentUserScoreSocial, performanceScript.friendProgressScaler, performanceScript.friendRankText, false); // social

            // animate performance menu
            if (performanceScript.currentAnimState == PerformanceMenu.animState.isAnimated)
            {
                // An already active timeIconObj is taken as the icons having been shown, so the
                // animation is not restarted.
                if (performanceScript.timeIconObj.activeSelf == false)
                {
                    StartCoroutine(performanceScript.animateIcons());
                }
            }
            else
            {
                performanceScript.timeIconObj.SetActive(true);
                performanceScript.comboIconObj.SetActive(true);
                performanceScript.shieldIconWorldObj.SetActive(true);
                performanceScript.shieldIconFriendObj.SetActive(true);
            }
        }


    }

    /// <summary>
    /// Finds the current user among the rows already placed in top3Obj and the panel's scroll
    /// content by exact name match, and copies rank and score into the summary texts and the
    /// performance menu. The progress bar's x-scale is (rank - 1) / (rows - 1), clamped to at least
    /// 0.0001: rank 3 of 11 rows gives 2 / 10 = 0.2, and rank 1 gives 0.0001. A score of 0 or less
    /// sets full scale 1 instead, and with no match the rank and score fields show 0.
    /// </summary>
    public virtual void updateGlobalUserRanking(GameObject top3Obj, LeaderBoard leaderBoard, tk2dTextMesh rankText, TextMesh userNameText, tk2dTextMesh scoreText, Transform progressScaler, tk2dTextMesh performanceRankText, bool updateOutOfText = false)
    {
        LeaderBoard_rankItem[] top3Ranks = top3Obj.GetComponentsInChildren<LeaderBoard_rankItem>(true);
        LeaderBoard_rankItem[] otherRanks = leaderBoard.scrollbar.contentContainer.GetComponentsInChildren<LeaderBoard_rankItem>(true);
        List<LeaderBoard_rankItem> allRanks = new List<LeaderBoard_rankItem>();
        allRanks.AddRange(top3Ranks);
        allRanks.AddRange(otherRanks);
        bool foundMe = false;
        if (allRanks.Count > 0)
        {
            // Score and rank texts must be integer strings, and rank text may carry a dot, as in
            // "12."; int.Parse throws FormatException otherwise, and this first parse runs before
            // any name match.
            int firstScore = int.Parse(allRanks[0].scoreText.text);
            for (int i = 0; i < allRanks.Count; i++)
            {

                LeaderBoard_rankItem ranking = allRanks[i];
                // If several rows carry the user's name, the last one in the list wins, since the
                // loop does not stop at a match.
                if (ranking.userNameText.text == GameManager.Instance.currentUserName)
                {
                    foundMe = true;
                    rankText.text = int.Parse(ranking.rankText.text.Replace(".", string.Empty)).ToString();
                    updateRankTextSize(rankText);
                    userNameText.text = GameManager.Instance.currentUserName;
                    scoreText.text = ranking.scoreText.text;
                    int score = int.Parse(ranking.scoreText.text);
                    int rank = int.Parse(ranking.rankText.text.Replace(".", string.Empty));
                    if (performanceScript != null)
                    {
                        performanceScript.highScoreText.text = ranking.scoreText.text;
                    }

                    // The floor is 0.0001 rather than 0, which also covers the single-row case.
                    float scaleFactor = 0.0001f;
                    if (allRanks.Count > 1)
                    {
                        scaleFactor = (rank - 1) / ((float)allRanks.Count - 1);
                    }

                    if (score > 0)
                    {
                        progressScaler.localScale = new Vector3(Mathf.Clamp(scaleFactor, 0.0001f, 1000), 1, 1);
                    }
                    else
                    {
                        progressScaler.localScale = new Vector3(1, 1, 1);
                    }

                    if (performanceScript != null)
                    {
                        performanceRankText.text = int.Parse(ranking.rankText.text.Replace(".", string.Empty)).ToString();
                    }
                    updateRankTextSize(performanceRankText);

                }
            }
        }

        // With no match, the name still shows while the rank, score and high score texts show 0.
        if (!foundMe)
        {
            rankText.text = "0";
            userNameText.text = GameManager.Instance.currentUserName;
            scoreText.text = "0";
            performanceScript.highScoreText.text = "0";
        }


        updateRankTextSize(rankText);
        updateRankTextSize(performanceRankText);
        updateRankTextSize(performanceScript.friendRankText);
    }

    /// <summary>
    /// Multiplies the current scale on all three axes by 152 divided by the sum of the text's
    /// estimated height and width: a string measuring 40 + 36 = 76 gives a ratio of 2, so the scale
    /// doubles.
    /// </summary>
    void updateRankTextSize(tk2dTextMesh rankText)
    {
        float numSize = rankText.GetEstimatedMeshBoundsForString(rankText.text).size.y + rankText.GetEstimatedMeshBoundsForString(rankText.text).size.x;

        float fixedY = 152;
        float ratio = fixedY / numSize;
        rankText.scale = new Vector3(rankText.scale.x * ratio, rankText.scale.y * ratio, rankText.scale.z * ratio);
    }

    void showNoScoresFoundMenu()
    {

    }

    void showOfflineErrorMenu()
    {
        showMessageMenu("ERROR", "Internet connection problem occured");
    }

    public void showTimeOutMessage()
    {
        showMessageMenu("ERROR!", "Connection Timeout. \nWe are sorry for the invoncinience. There seems to be a connection problem.");
    }

    /// <summary>
    /// Clears isLoading, which ends a running showLoadingScreen loop on its next frame, then spawns
    /// the message prefab 100 units past the main camera on z with the given texts.
    /// </summary>
    public void showMessageMenu(string headLineText, string infoText)
    {
        isLoading = false;
        GameObject go = Instantiate(messagePrefab) as GameObject;
        go.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 100);
        MessageMenu script = go.GetComponent<MessageMenu>();
        script.headlineText.text = headLineText;
        script.infoText.text = infoText;


    }

    /// <summary>
    /// Shows the pointer hint when the user has no friends. It reloads both panels only if the
    /// friend count differs from the snapshot taken in callFriendsMenu, so the same count with
    /// different names does not reload. It also re-enables the scrollbars that callFriendsMenu
    /// turned off.
    /// </summary>
    public void friendsListUpdated()
    {
        if (GameManager.Instance.allFriends.Count == 0)
        {
            friendsFingerPointObj.SetActive(true);
        }
        else
        {
            friendsFingerPointObj.SetActive(false);
        }

        if (friendsBeforeOpenFriendsMenu.Count != GameManager.Instance.allFriends.Count)
        {
            updateLeaderboards(string.Empty);
        }

        rightLeaderBoard.scrollBarIsActive = true;
        leftLeaderBoard.scrollBarIsActive = true;

    }

    /// <summary>
    /// Turns both scrollbars off while the friends menu is open and snapshots the current friend
    /// list for friendsListUpdated. It then spawns the menu under the same parent, at the camera's
    /// x and y and at this menu's z minus 80.
    /// </summary>
    public void callFriendsMenu()
    {
        leftLeaderBoard.scrollBarIsActive = false;
        rightLeaderBoard.scrollBarIsActive = false;
        friendsBeforeOpenFriendsMenu.Clear();
        friendsBeforeOpenFriendsMenu.AddRange(GameManager.Instance.allFriends);

        GameObject go = Instantiate(findFriendsMenuObj) as GameObject;
        go.transform.parent = transform.parent;
        go.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z - 80);

    }

    /// <summary>
    /// Restores the controller selection saved in the performance menu and raises
    /// BigLeaderboardClosed. It then tweens the menu to y 2000 over 0.2 seconds, passing the name
    /// of hideMenu, which deactivates the object.
    /// </summary>
    public void closeMenu()
    {
        if (performanceScript != null)
        {
            UIControllerManager.Instance.currentSelB = performanceScript.oldBSel;
        }
        if(BigLeaderboardClosed!=null)
        {
            BigLeaderboardClosed();

        }

        ItweenHelpers.moveMenu(
            gameObject,
            new Vector3(0, 2000, transform.localPosition.z),
            0.2f,
            iTween.EaseType.easeInBack,
            "hideMenu",
            gameObject);
    }

    public void hideMenu()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the world panel offline from a bundled XML resource named with the two-digit level
    /// number, so level 7 loads "offlineLeaderboard_medium_Level_07"; a missing resource makes the
    /// text access throw. Each Player element needs Highscore and PlayerName attributes. The user's
    /// local high score takes the row at its computed rank in place of that player, and is appended
    /// at the end if it beats no one.
    /// </summary>
    void createOfflineLeaderboard()
    {
        isLoading = false;
        setOfflineConnection();
        TextAsset offlineLeaderBoardXML = Resources.Load(
            "offlineLeaderboard_medium_Level_" + GameManager.Instance.currentLevelNumber.ToString("00")
            ) as TextAsset;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(offlineLeaderBoardXML.text);
        XmlNodeList playersList = xmlDoc.GetElementsByTagName("Player");
        int currentHighScore = GameManager.Instance.getCurrentLevelHighscore(GameManager.Instance.currentLevelNumber);
        int currentUserRanking = getUserRanking(playersList, currentHighScore);
        string currentUserName = GameManager.Instance.currentUserName;
        int currentRank = 1;
        bool foundMe = false;

        // Only the first three entries are placed in the top-3 object; after that currentRank is 4
        // and later entries are skipped. With fewer than three players currentRank ends lower and
        // the second loop starts earlier.
        for (int i = 0; i < playersList.Count; i++)
        {
            int playerScore = getIntXMLAttr("Highscore", playersList[i]);
            string playerName = getStringXMLAttr("PlayerName", playersList[i]);
            if (currentRank == 1 || currentRank == 2 || currentRank == 3)
            {
                if (currentHighScore > playerScore && currentUserRanking == currentRank)
                {
                    foundMe = true;
                    rightLeaderBoard.addRankItem(currentUserName, currentHighScore, currentRank, top3RanksGlobal.transform, true);
                }
                else
                {
                    rightLeaderBoard.addRankItem(playerName, playerScore, currentRank, top3RanksGlobal.transform, true);
                }
                currentRank++;

            }
        }

        // Picks the first rank shown in the scroll list so up to three rows sit above the user:
        // rankings 4, 5 and 6 all start at 4, and ranking 10 starts at 7 (10 - 3). For a ranking
        // of 3 or less, currentRank keeps its value from the loop above.
        if (currentUserRanking > 3)
        {
            switch (currentUserRanking)
            {
                case 4:
                    currentRank = 4;
                    break;
                case 5:
                    currentRank = currentUserRanking - 1;
                    break;
                case 6:
                    currentRank = currentUserRanking - 2;
                    break;
                default:
                    currentRank = currentUserRanking - 3;
                    break;
            }
        }

        // Uses currentRank - 1 as the list index, so rank and entry stay aligned; the user's row
        // again replaces the entry at its own rank.
        for (int i = currentRank - 1; i < playersList.Count; i++)
        {
            int playerScore = getIntXMLAttr("Highscore", playersList[i]);
            string playerName = getStringXMLAttr("PlayerName", playersList[i]);
            if (currentHighScore > playerScore && currentUserRanking == currentRank)
            {
                foundMe = true;
                rightLeaderBoard.addRankItem(currentUserName, currentHighScore, currentRank, rightLeaderBoard.scrollbar.contentContainer.transform, false);
            }
            else
            {
                rightLeaderBoard.addRankItem(playerName, playerScore, currentRank, rightLeaderBoard.scrollbar.contentContainer.transform, false);
            }
            currentRank++;
        }

        // A user who beats no one gets ranking Count + 1 and is added here after the last player.
        if (!foundMe)
        {
            rightLeaderBoard.addRankItem(currentUserName, currentHighScore, currentRank, rightLeaderBoard.scrollbar.contentContainer.transform, false);
        }

        showWorldLeaderboard();
        // The content length is only recalculated when more than two rows exist, and is held
        // between 700 and 10000.
        if (rightLeaderBoard.scrollbar.contentContainer.GetComponentsInChildren<LeaderBoard_rankItem>(true).Length > 2)
        {
            rightLeaderBoard.scrollbar.ContentLength = Mathf.Clamp(rightLeaderBoard.scrollbar.MeasureContentLength(), 700, 10000);
        }

        updateGlobalUserRanking(top3RanksGlobal, rightLeaderBoard, currentUserGlobalRank, currentUserNameGlobal, currentUserScoreGlobal, performanceScript.worldProgressScaler, performanceScript.worldRankText);
    }


    /// <summary>
    /// Returns 1 plus the number of leading players whose score is at least the user's, stopping at
    /// the first lower score. Scores 500, 400, 300 with a user score of 350 give 3, and a tie at
    /// 400 also ranks the user below the tied player. Reaching the end returns Count + 1.
    /// </summary>
    int getUserRanking(XmlNodeList playersList, int currentHighScore)
    {
        int userRanking = 1;
        for (int i = 0; i < playersList.Count; i++)
        {
            int score = getIntXMLAttr("Highscore", playersList[i]);
            if (currentHighScore > score)
            {
                return userRanking;
            }
            else
            {
                userRanking++;
            }
        }

        return userRanking;
    }

    /// <summary>
    /// Throws NullReferenceException when the attribute is missing and FormatException when its
    /// value is not an integer.
    /// </summary>
    int getIntXMLAttr(string attr, XmlNode inputXMLNode)
    {
        return int.Parse(inputXMLNode.Attributes[attr].Value);
    }

    string getStringXMLAttr(string attr, XmlNode inputXMLNode)
    {
        return inputXMLNode.Attributes[attr].Value;
    }



}
