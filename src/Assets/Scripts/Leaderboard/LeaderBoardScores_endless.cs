/*
 * Endless-mode leaderboard screen that reuses the parent's request and score-handler chain but
 * leaves the performance menu out of its loading and error overrides. It saves the controller
 * selectors when enabled and restores them when disabled, and it sets the difficulty icon. After
 * loading, it only writes the user's rank, name and score into the summary texts. Its error
 * overrides clear the polled flags and set hasError without the retry state.
 */
using UnityEngine;
using System.Collections;
using System.Xml.XPath;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class LeaderBoardScores_endless : LeaderBoardScores
{
    public tk2dUISpriteAnimator difficultyIcon;

    /// <summary>
    /// Replaces the base OnEnable without calling it, so it repeats the duplicate-menu cleanup and
    /// subscriptions itself. It sets the name texts from GameManager.currentUserName without
    /// refreshing that value first.
    /// </summary>
    public override void OnEnable()
    {
        if (EndlessManager.Instance !=null)
        {
            UIControllerManager.Instance.saveOldSelectors();
        }
        else
        {
            UIControllerManager.Instance.saveOldSelectors();
        }


        setDifficultyIcon();
        GameObject[] go = GameObject.FindGameObjectsWithTag("leaderBoardMenu");
        if (go.Length > 1)
        {
            Destroy(go[0]);
        }

        closeBtn.OnRelease += new System.Action(this.closeMenu);
        addFriendsBtn.OnRelease += new System.Action(this.callFriendsMenu);
        LeaderBoardAddFriends.friendsListUpdated += new LeaderBoardAddFriends.FriendsLeaderboardEvent(this.friendsListUpdated);
        friendsWorldToggleBtn.OnRelease += new System.Action(this.toggleWorldFriends);

        // The level text is written twice; the map number written below is the value that stays.
        levelNumberText.text = GameManager.Instance.currentLevelNumber.ToString("00");
        currentUserNameSocial.text = GameManager.Instance.currentUserName;
        currentUserNameGlobal.text = GameManager.Instance.currentUserName;
        levelNumberText.text = GameManager.Instance.currentMapNumber.ToString("00");
        Prime31.GPGManager.loadScoresSucceededEvent += new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
        Prime31.GPGManager.loadScoresFailedEvent += new System.Action<string, string>(this.retrieveAndroidScoresFailed);
    }

    private void scoresFailedLoading(string error)
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
    }

    /// <summary>
    /// Restores the selectors saved in OnEnable before removing the handlers.
    /// </summary>
    public override void OnDisable()
    {
        UIControllerManager.Instance.switchToOldSelectors();
        closeBtn.OnRelease -= new System.Action(this.closeMenu);
        addFriendsBtn.OnRelease -= new System.Action(this.callFriendsMenu);
        LeaderBoardAddFriends.friendsListUpdated -= new LeaderBoardAddFriends.FriendsLeaderboardEvent(this.friendsListUpdated);
        friendsWorldToggleBtn.OnRelease -= new System.Action(this.toggleWorldFriends);
        Prime31.GPGManager.loadScoresSucceededEvent -= new System.Action<List<Prime31.GPGScore>>(this.androidFriendScoresLoaded);
        Prime31.GPGManager.loadScoresFailedEvent -= new System.Action<string, string>(this.retrieveAndroidScoresFailed);

      
    }

    /// <summary>
    /// Plays the matching active clip for medium or hard; any other difficulty leaves the animator
    /// as it is.
    /// </summary>
    void setDifficultyIcon()
    {
        switch(GameManager.Instance.currentLevelDifficulty)
        {
            case GameManager.levelDifficulties.medium:
                difficultyIcon.Play("Difficulty_Medium_Active");
                break;
            case GameManager.levelDifficulties.hard:
                difficultyIcon.Play("Difficulty_Hard_Active");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same flag clearing as the base handler but without the retry state, so the polling coroutine
    /// stops and skips the rank update; the three handlers below do the same.
    /// </summary>
    public override void OnFoundLeaderboardError()
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
    }

    public override void OnSteamScoresDownloadedGlobalError()
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
    }

    public override void OnSteamScoresDownloadedGlobalTop3Error()
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
    }

    public override void OnSteamScoresDownloadedFriendsError()
    {
        hasError = true;
        isLoadingFriendsLeaderboard = false;
        isLoadingGlobalLeaderboard = false;
        isLoadingGlobalTop3 = false;
    }

    /// <summary>
    /// Same polling as the base version, but without the performance menu's loading and loaded
    /// states and without the icon animation.
    /// </summary>
    public override IEnumerator showLoadingScreen()
    {
        isLoading = true;
        hasError = false;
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
            rightLeaderBoard.scrollBarIsActive = true;
            leftLeaderBoard.scrollBarIsActive = true;
            updateGlobalUserRankingEndless(top3RanksGlobal, rightLeaderBoard, currentUserGlobalRank, currentUserNameGlobal, currentUserScoreGlobal, true); // global
            updateGlobalUserRankingEndless(top3RanksSocial, leftLeaderBoard, currentUserSocialRank, currentUserNameSocial, currentUserScoreSocial, false); // social
        }

    }

    /// <summary>
    /// Like the base ranking update but only copies the matched rank, name and score, with the dot
    /// removed so "12." becomes 12; there is no progress bar or text resizing. Rank and score texts
    /// must parse as integers, and with no match the rank and score show 0.
    /// </summary>
    void updateGlobalUserRankingEndless(GameObject top3Obj, LeaderBoard leaderBoard, tk2dTextMesh rankText, TextMesh userNameText, tk2dTextMesh scoreText, bool updateOutOfText = false)
    {

        LeaderBoard_rankItem[] top3Ranks = top3Obj.GetComponentsInChildren<LeaderBoard_rankItem>(true);
        LeaderBoard_rankItem[] otherRanks = leaderBoard.scrollbar.contentContainer.GetComponentsInChildren<LeaderBoard_rankItem>(true);
        List<LeaderBoard_rankItem> allRanks = new List<LeaderBoard_rankItem>();
        allRanks.AddRange(top3Ranks);
        allRanks.AddRange(otherRanks);
        bool foundMe = false;
        if (allRanks.Count > 0)
        {
            int firstScore = int.Parse(allRanks[0].scoreText.text);
            for (int i = 0; i < allRanks.Count; i++)
            {

                LeaderBoard_rankItem ranking = allRanks[i];
                if (ranking.userNameText.text == GameManager.Instance.currentUserName)
                {
                    foundMe = true;
                    rankText.text = int.Parse(ranking.rankText.text.Replace(".", string.Empty)).ToString();
                    userNameText.text = GameManager.Instance.currentUserName;
                    scoreText.text = ranking.scoreText.text;
                }
            }

        }

        if (!foundMe)
        {
            rankText.text = "0";
            userNameText.text = GameManager.Instance.currentUserName;
            scoreText.text = "0";
        }

    }

}
