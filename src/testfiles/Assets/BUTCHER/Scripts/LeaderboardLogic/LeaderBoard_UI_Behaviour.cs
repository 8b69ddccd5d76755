/*
 * Switches a leaderboard panel between a friends tab and an all-players tab, and can clear the
 * rows of either tab. A tab button brings its menu forward to z -10 and pushes the other back to z
 * -5. It also gives the selected frame full alpha and black text, while the other gets 0.4 alpha
 * and white text, and it enables only the matching scroll object. updateLeaderboard destroys every
 * layout under the chosen scroll area's content container except the container itself, then asks
 * the container's sizer to refresh. OnEnable shows the friends scroll object but does not change
 * currentLeaderBoardType or the tab colours.
 */
using UnityEngine;

public class LeaderBoard_UI_Behaviour : MonoBehaviour {

	public enum leaderBoardType
	{
		global = 0,
		social = 1
	}
	public tk2dUIItem friendButton;
	public tk2dUIItem allButton;
	public GameObject allMenuObj;
	public GameObject friendMenuObj;
	public tk2dSpriteAnimator allMenuFrame;
	public tk2dSpriteAnimator friendMenuFrame;
	public tk2dTextMesh allText;
	public tk2dTextMesh friendText;
	public GameObject allScrollObj;
	public GameObject friendScrollObj;
	public tk2dUIScrollableArea friendsScrollbar;
	public tk2dUIScrollableArea allScrollbar;
	public LeaderBoard_rankItem rankItemTemplate;

	/// <summary>
	/// Set only by the tab handlers, social for friends and global for all.
	/// </summary>
	public leaderBoardType currentLeaderBoardType;




	void OnEnable()
	{

		friendButton.OnRelease += showFriendBoard;
		allButton.OnRelease += showAllBoard;

		friendScrollObj.SetActive(true);
		allScrollObj.SetActive(false);
	}

	void OnDisable()
	{
		friendButton.OnRelease -= showFriendBoard;
		allButton.OnRelease -= showAllBoard;
	}

	public void updateLeaderboard(leaderBoardType inputLeaderBoardType)
	{

		tk2dUILayout[] allItems = new tk2dUILayout[20];
		// Chooses which scroll area is cleared and refreshed; global uses allScrollbar and social
		// uses friendsScrollbar.
		tk2dUIScrollableArea previousScrollbar = allScrollbar;

		switch(inputLeaderBoardType)
		{
			case leaderBoardType.global:
				previousScrollbar = allScrollbar;
				allItems = allScrollbar.contentContainer.GetComponentsInChildren<tk2dUILayout>();
				break;
			case leaderBoardType.social:
				previousScrollbar = friendsScrollbar;
				allItems = friendsScrollbar.contentContainer.GetComponentsInChildren<tk2dUILayout>();
				break;
		}


		foreach(tk2dUILayout singleLayout in allItems)
		{
			// GetComponentsInChildren also returns a layout on the content container itself, so
			// that one is skipped and only the rows beneath it are destroyed.
			if(singleLayout.gameObject != previousScrollbar.contentContainer)
			{
				Destroy(singleLayout.gameObject);
			}
		}

		// The sizer on the content container recalculates the container's size after the rows are
		// removed.
		tk2dUILayoutContainerSizer containerSizer = previousScrollbar.contentContainer.GetComponent<tk2dUILayoutContainerSizer>();

		containerSizer.Refresh();
	}

	void showFriendBoard()
	{
		currentLeaderBoardType = leaderBoardType.social;
		friendMenuObj.transform.localPosition = new Vector3(0,0,-10);
		allMenuObj.transform.localPosition = new Vector3(0,0,-5);
		friendMenuFrame.Sprite.color = new Color(0,0,0,1);
		allMenuFrame.Sprite.color = new Color(0,0,0,0.4f);
		friendText.color = new Color(0,0,0,1);
		allText.color = new Color(1,1,1,1);
		friendScrollObj.SetActive(true);
		allScrollObj.SetActive(false);
	}

	void showAllBoard()
	{
		currentLeaderBoardType = leaderBoardType.global;
		friendMenuObj.transform.localPosition = new Vector3(0,0,-5);
		allMenuObj.transform.localPosition = new Vector3(0,0,-10);
		friendMenuFrame.Sprite.color = new Color(0,0,0,0.4f);
		allMenuFrame.Sprite.color = new Color(0,0,0,1);
		friendText.color = new Color(1,1,1,1);
		allText.color = new Color(0,0,0,1);
		friendScrollObj.SetActive(false);
		allScrollObj.SetActive(true);
	}


}
