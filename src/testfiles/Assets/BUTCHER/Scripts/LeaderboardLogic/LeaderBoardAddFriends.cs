/*
 * Runs a friend-search popup with two leaderboard panes: the left pane holds search results and
 * the right pane lists the game manager's current friends. On enable it scales itself in and
 * remembers the controller manager's selector container. It then installs its own container, which
 * OnDisable hands back. A search clears the left pane and starts a coroutine that keeps a loading
 * screen up until setToLoaded, showUsersNotFoundMessage or showOfflineMessage clears isLoading.
 * The toggle button flips the panes and either rebuilds the right pane or marks non-friends in the
 * left pane as addable. Closing raises friendsListUpdated before the menu scales out and is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using BestHTTP;

public class LeaderBoardAddFriends : LeaderBoard
{

	public delegate void FriendsLeaderboardEvent();
	/// <summary>
	/// Static, so handlers are attached to the class rather than to one popup; it is raised only
	/// from closeMenu, just before the close animation starts.
	/// </summary>
	public static event FriendsLeaderboardEvent friendsListUpdated;
	public tk2dUIItem closeBtn;
	public tk2dUIItem searchBtn;
	public tk2dUITextInput textInput;
	public LeaderBoard leftLeaderBoard;
	public LeaderBoard rightLeaderBoard;
	public GameObject loadingScreenPrefab;
	public GameObject messagePrefab;
	public GameObject menuObj;
	public GameObject vignetteObj;

	public GameObject leftSideObj;
	public GameObject rightSideObj;
	public tk2dUIItem toggleBtn;
	public UIControllerSelector closeSelector;
	public UIControllerSelector tabSelector;

	/// <summary>
	/// Selectors navigable while the popup is open; setToLoaded and the right-pane rebuild append
	/// rank-item selectors to whatever container the manager currently holds.
	/// </summary>
	public List<UIControllerSelector> selUIContainer = new List<UIControllerSelector>();
	[HideInInspector]
	public List<UIControllerSelector> oldSelUIContainer = new List<UIControllerSelector>();

	/// <summary>
	/// Polled every frame by showLoadingScreen; any of setToLoaded, showUsersNotFoundMessage or
	/// showOfflineMessage ends that wait.
	/// </summary>
	private bool isLoading;
	void OnEnable()
	{

		closeBtn.OnRelease += closeMenu;
		searchBtn.OnRelease += searchBtnPressed;

		toggleBtn.OnRelease += updateLeaderboard;

		ItweenHelpers.unhideAndScale(gameObject,Vector3.zero,Vector3.one,0.2f,iTween.EaseType.easeOutBack,"none",gameObject);
		vignetteObj.SetActive(true);

		// Captured before setUIContainer replaces it, so OnDisable can restore the container that
		// was active before the popup opened.
		oldSelUIContainer = UIControllerManager.Instance.currentUIContainer;

		UIControllerManager.Instance.saveOldSelectors();

		UIControllerManager.Instance.setUIContainer(selUIContainer);
		UIControllerManager.Instance.currentExitScript = closeSelector;
		UIControllerManager.Instance.activate();

		// updateLeaderboard toggles, so the pane shown after opening is the opposite of whichever
		// side was active when the object was enabled.
		updateLeaderboard();
		leftLeaderBoard.scrollBarIsActive = true;
		rightLeaderBoard.scrollBarIsActive = true;
	}

	void OnDisable()
	{
		closeBtn.OnRelease -= closeMenu;
		searchBtn.OnRelease -= searchBtnPressed;

		toggleBtn.OnRelease -= updateLeaderboard;

		UIControllerManager.Instance.setUIContainer(oldSelUIContainer);

		leftLeaderBoard.scrollBarIsActive = false;
		rightLeaderBoard.scrollBarIsActive = false;
	}

	public override void Update()
	{
		base.Update();

		// Return submits only when the input label is visible and non-empty and no message menu is
		// up; MessageMenuDemo sets that flag, so Return cannot resubmit while an error message is
		// showing.
		if(Input.GetKeyUp(KeyCode.Return) && 
			textInput.inputLabel.gameObject.activeSelf &&
			textInput.inputLabel.text != string.Empty &&
			!GameManager.Instance.isShowingMessageMenu)
		{
			searchBtnPressed();
			textInput.Text = string.Empty;
			textInput.SetFocus(false);
		}

	}

	void closeMenu()
	{
		if(friendsListUpdated != null)
		{
			friendsListUpdated();
		}
		// Shrinks menuObj from full size to zero in 0.2 s; the "hideMenu" callback on this object
		// then destroys the whole popup.
		ItweenHelpers.unhideAndScale(menuObj,Vector3.one,Vector3.zero,0.2f,iTween.EaseType.easeInBack,"hideMenu",gameObject);

	}

	void hideMenu()
	{
		Destroy(gameObject);
	}


	void searchBtnPressed()
	{
		print ("input Text is "+textInput.Text);
		leftLeaderBoard.deleteAllRanks();
		// Resets the scroll position to the top so new results start in view.
		leftLeaderBoard.scrollbar.scrollBar.Value = 0;
		StartCoroutine(showLoadingScreen());

	}


	IEnumerator showLoadingScreen()
	{
		// The loading screen is placed 20 units along z from the main camera, in line with its x
		// and y.
		GameObject newLoadingScreen = (GameObject)Instantiate(loadingScreenPrefab);
		newLoadingScreen.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,
		                                                  Camera.main.transform.position.z+20);

		isLoading = true;

		// There is no timeout; the screen stays until one of the three public methods clears
		// isLoading.
		while(isLoading)
		{
			yield return new WaitForEndOfFrame();
		}

		isLoading = false;

		// Content length is measured after results arrive and clamped to 350..10000, so a measured
		// 120 becomes 350 and a measured 12000 becomes 10000.
		leftLeaderBoard.scrollbar.ContentLength = Mathf.Clamp(leftLeaderBoard.scrollbar.MeasureContentLength(),350,10000);

		Destroy(newLoadingScreen);
	}


	/// <summary>
	/// Called when results have been loaded: ends the loading wait and registers the new left-pane
	/// rows for controller navigation.
	/// </summary>
	public void setToLoaded()
	{
		isLoading = false;

		addUIControllerSelectors(leftLeaderBoard);

	}

	void addUIControllerSelectors(LeaderBoard inputLeaderboard)
	{
		// The true argument includes inactive children, so rows whose buttons are currently hidden
		// are registered too.
		UIControllerSelector[] allSel = inputLeaderboard.scrollbar.contentContainer.GetComponentsInChildren<UIControllerSelector>(true);

		foreach(UIControllerSelector singleSel in allSel)
		{
			UIControllerManager.Instance.currentUIContainer.Add(singleSel);
		}
	}

	/// <summary>
	/// Clears isLoading so the loading coroutine exits and removes its screen, then shows a message
	/// parented to this popup at local z -110.
	/// </summary>
	public void showUsersNotFoundMessage()
	{
		isLoading = false;
		GameObject newLoadingScreen = (GameObject)Instantiate(messagePrefab);
		newLoadingScreen.transform.parent = transform;
		newLoadingScreen.transform.localPosition = new Vector3(0,0,-110);
		MessageMenu messageScript = newLoadingScreen.GetComponent<MessageMenu>();
		
		messageScript.headlineText.text = "NOT FOUND";
		messageScript.infoText.text = "Could not find entered usersname.";
	}

	public void showOfflineMessage()
	{
		isLoading = false;
		GameObject newLoadingScreen = (GameObject)Instantiate(messagePrefab);
		newLoadingScreen.transform.parent = transform;
		newLoadingScreen.transform.localPosition = new Vector3(0,0,-110);
		MessageMenu messageScript = newLoadingScreen.GetComponent<MessageMenu>();
		
		messageScript.headlineText.text = "ERROR";
		messageScript.infoText.text = "You need to be online in order to find users";
	}

	/// <summary>
	/// Swaps which side is active; the branch below then acts on whichever board is visible after
	/// the swap.
	/// </summary>
	void updateLeaderboard()
	{
		if(leftSideObj.activeSelf)
		{
			leftSideObj.SetActive(false);
			rightSideObj.SetActive(true);

		}
		else
		{
			leftSideObj.SetActive(true);
			rightSideObj.SetActive(false);


		}

		if(rightLeaderBoard.gameObject.activeInHierarchy)
		{
			rightLeaderBoard.deleteAllRanks();
			StartCoroutine(addToLeaderBoardAfterDeleteComplete());
		}
		else
		{
			// Without the includeInactive flag only active rank items are returned; each one whose
			// name is not in the friend list shows its add button in place of its active button.
			LeaderBoard_rankItem[] allRankItems = leftLeaderBoard.scrollbar.contentContainer.GetComponentsInChildren<LeaderBoard_rankItem>();

			foreach(LeaderBoard_rankItem leaderRank in allRankItems)
			{
				if(!GameManager.Instance.friendExists(leaderRank.userNameText.text))
				{
					leaderRank.activeButton.gameObject.SetActive(false);
					leaderRank.addButton.gameObject.SetActive(true);

				}
			}
		}
	}

	IEnumerator addToLeaderBoardAfterDeleteComplete() 
	{
		// Waits until the container holds one child or fewer, so the removal started by
		// deleteAllRanks is finished before new rows are added.
		while(rightLeaderBoard.scrollbar.contentContainer.transform.childCount > 1)
		{
			yield return new WaitForEndOfFrame();
		}

		for(int i = 0;i<GameManager.Instance.allFriends.Count;i++)
		{
			// Ranks are 1-based (i + 1) and every friend row gets a score of -1.
			rightLeaderBoard.addRankItem(GameManager.Instance.allFriends[i],-1,i+1,rightLeaderBoard.scrollbar.contentContainer.transform,false);
		}


		addUIControllerSelectors(rightLeaderBoard);


	}

}
