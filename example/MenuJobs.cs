// The mission map, endless menu, leaderboard and credits parts of the menu scenes.
using System.Collections.Generic;
using UnityEngine;

public static partial class MenuScenes
{
	// The mission map: Down from a level button (or from the tutorial map) reaches the play button below them, Up the first level.
	static void PlayFromLevels(MainMenuBehaviour m)
	{
		// Up from the play button reaches the first level button, so at least one level button has
		// to exist.
		UIControllerSelector play = Kit.Sel(m.playButton);
		play.topSelScript = Kit.Sel(m.allLevelButtonScripts[0]);
		// Down from every level button reaches the same play button.
		foreach (LevelButtonBehavoiur level in m.allLevelButtonScripts) Kit.Sel(level).bottomSelScript = play;
		// Only the first mission button gets Down to play; any other mission buttons keep their
		// Down target.
		Kit.Sel(m.allMissionButtons[0]).bottomSelScript = play;
		// The play button joins the mission map container after its Up and Down targets are set.
		m.allMissionMapUIContainer.Add(play);
		// while a level's performance popup is up its buttons take the map buttons' place in the keys' container: Up reaches them
		m.allMapButtonsUIContainer = m.allMissionButtons.ConvertAll(Kit.Sel);
	}

	// The endless menu's difficulty: Normal and Hard are toggle buttons of one group (the menu reads the group from Hard's parent).
	// Down from a map button or a difficulty button reaches the play button (set after the containers are made, see EndlessPlayKeys).
	static void EndlessParts(MainMenuBehaviour m)
	{
		// Normal and Hard sit under one toggle group below EndlessDifficultyObj.
		m.EndlessDifficultyObj = Kit.Go("EndlessDifficultyObj", m.transform);
		tk2dUIToggleButtonGroup group = Kit.Add<tk2dUIToggleButtonGroup>("endlessDifficultyGroup", m.EndlessDifficultyObj.transform);
		m.endlessMenuNormalBtn = Toggle("endlessMenuNormalBtn", group.transform);
		m.endlessMenuHardBtn = Toggle("endlessMenuHardBtn", group.transform);
		// The play button is made here, so the Down targets below can point at it.
		UIControllerSelector play = Kit.Sel(m.playButton = Kit.Button("playButton", m.transform));
		foreach (MissionButtonBehaviour_Endless map in m.endlessAllMissionBtnScripts) Kit.Sel(map).bottomSelScript = play;
		Kit.Sel(m.endlessMenuNormalBtn).bottomSelScript = play;
		Kit.Sel(m.endlessMenuHardBtn).bottomSelScript = play;
	}

	// A leaderboard's two lists: friends (left) and world (right), each with its top 3 inside it; the tabs, the vignette, the
	// find-friends popup and what the keys reach (close, the friends/world tab, add friends).
	static void BoardParts(LeaderBoard side)
	{
		// The cast throws unless the board passed in is a LeaderBoardScores.
		LeaderBoardScores board = (LeaderBoardScores)side;
		Transform t = board.transform;
		// The performance popup is looked up on the board's parent, so the board has to be placed
		// under it.
		board.performanceScript = t.parent.GetComponent<PerformanceMenu>();
		board.friendsObj = Kit.Go("friendsObj", t);
		board.worldObj = Kit.Go("worldObj", t);
		board.leftLeaderBoard = Side("friendsLeaderBoard", board.friendsObj.transform, board.rankItemPrefab);
		board.rightLeaderBoard = Side("worldLeaderBoard", board.worldObj.transform, board.rankItemPrefab);
		// The top-3 objects are children of the side boards, so the side boards have to be made
		// first.
		board.top3RanksSocial = Kit.Go("top3RanksSocial", board.leftLeaderBoard.transform);
		board.top3RanksGlobal = Kit.Go("top3RanksGlobal", board.rightLeaderBoard.transform);
		board.vignetteObj = Hidden("vignetteObj", t);
		board.vignetteObj.AddComponent<Renderer>();
		board.closeBtn = Kit.Button("closeBtn", t);
		board.friendsWorldToggleBtn = Kit.Button("friendsWorldToggleBtn", t);
		board.addFriendsBtn = Kit.Button("addFriendsBtn", t);
		// These selectors come from the buttons just made and are what the keys move between.
		board.closeSelector = Kit.Sel(board.closeBtn);
		board.tabToggleSelector = Kit.Sel(board.friendsWorldToggleBtn);
		board.addFriendsSelector = Kit.Sel(board.addFriendsBtn);
		board.leaderboardUIContainer = Kit.Row(false, board.closeBtn, board.friendsWorldToggleBtn, board.addFriendsBtn);
		board.findFriendsMenuObj = FindFriendsPrefab(board.rankItemPrefab);
		board.messagePrefab = MessageMenuPrefab();
	}

	/// <summary>
	/// Makes one rank list under the parent and gives it the shared rank item prefab before passing
	/// it to Kit.Fill.
	/// </summary>
	static LeaderBoard Side(string name, Transform parent, GameObject rankItemPrefab)
	{
		LeaderBoard side = Kit.Add<LeaderBoard>(name, parent);
		side.rankItemPrefab = rankItemPrefab;
		return Kit.Fill(side);
	}

	// The find-friends popup: search results on the left, the friends on the right.
	static GameObject FindFriendsPrefab(GameObject rankItemPrefab)
	{
		LeaderBoardAddFriends menu = Kit.Prefab("findFriendsMenu").AddComponent<LeaderBoardAddFriends>();
		Transform t = menu.transform;
		menu.rankItemPrefab = rankItemPrefab;
		menu.leftSideObj = Kit.Go("leftSideObj", t);
		menu.rightSideObj = Kit.Go("rightSideObj", t);
		// The friends side starts hidden, so the popup opens on the search results.
		menu.rightSideObj.SetActive(false);
		menu.leftLeaderBoard = Side("searchLeaderBoard", menu.leftSideObj.transform, rankItemPrefab);
		menu.rightLeaderBoard = Side("friendsLeaderBoard", menu.rightSideObj.transform, rankItemPrefab);
		menu.closeBtn = Kit.Button("closeBtn", t);
		menu.toggleBtn = Kit.Button("toggleBtn", t);
		menu.searchBtn = Kit.Button("searchBtn", t);
		menu.closeSelector = Kit.Sel(menu.closeBtn);
		menu.tabSelector = Kit.Sel(menu.toggleBtn);
		// menuObj is the popup's own root object, the same one that is returned.
		menu.menuObj = menu.gameObject;
		Kit.Fill(menu);
		menu.selUIContainer = Kit.Row(false, menu.closeBtn, menu.toggleBtn, menu.searchBtn);
		return menu.gameObject;
	}

	// The per-level performance popup: what the keys reach (reload in the leaderboard button's place, shown instead of it; friends, world,
	// close); Left from the board's close back to the popup's leaderboard button (a closed board keeps the keys).
	static void PerformanceParts(PerformanceMenu menu)
	{
		// Reload comes before the leaderboard button in the row because it is shown in that
		// button's place.
		menu.performanceUIContainer = Kit.Row(false, menu.reloadButton, menu.leaderboardButton, menu.friendsButton, menu.worldButton, menu.closeButton);
		// The board's closeSelector has to be set already, or the next assignment throws;
		// BoardParts sets it for a LeaderBoardScores board.
		menu.leaderBoardCloseBtnSelector = menu.leaderBoardScript.closeSelector;
		menu.leaderBoardButtonSel = Kit.Sel(menu.leaderboardButton);
		menu.leaderBoardCloseBtnSelector.leftSelScript = menu.leaderBoardButtonSel;
	}
}
