/*
 * Controls a message popup with a close button, a purchase button and three social-media buttons,
 * each of which opens an external page through Application.OpenURL. On enable it saves the
 * controller manager's selectors, installs its own list and sets GameManager.isShowingMessageMenu.
 * LeaderBoardAddFriends reads that flag to ignore the Return key. On disable it restores the saved
 * selectors. Closing shrinks the popup, destroys any object tagged smallLoadingMenu, and clears
 * the flag only when the shrink finishes and the popup is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageMenuDemo : MonoBehaviour {

	public tk2dUIItem closeBtn;
	public tk2dUIItem purchaseBtn;
	public tk2dUIItem ytBtn;
	public tk2dUIItem twitterBtn;
	public tk2dUIItem fbBtn;


	public List<UIControllerSelector> allMessageMenuUISelectors = new List<UIControllerSelector>(); 

	void OnEnable()
	{
		UIControllerManager.Instance.saveOldSelectors();

		UIControllerManager.Instance.setUIContainer(allMessageMenuUISelectors);

		closeBtn.OnRelease += closeBtnPressed;
        purchaseBtn.OnRelease += purchaseBtnPressed;
       	ytBtn.OnRelease += ytBtnPressed;
        twitterBtn.OnRelease += twitterBtnPressed;
        fbBtn.OnRelease += fbBtnPressed;

		GameManager.Instance.isShowingMessageMenu = true;
	}

	void OnDisable()
	{

		closeBtn.OnRelease -= closeBtnPressed;
        purchaseBtn.OnRelease -= purchaseBtnPressed;
        ytBtn.OnRelease -= ytBtnPressed;
        twitterBtn.OnRelease -= twitterBtnPressed;
        fbBtn.OnRelease -= fbBtnPressed;

		UIControllerManager.Instance.switchToOldSelectors();


	}

   
    void ytBtnPressed()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    void twitterBtnPressed()
    {
        Application.OpenURL("https://twitter.com/example_studio");
    }

    void fbBtnPressed()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    void purchaseBtnPressed()
    {
        Application.OpenURL("https://store.example/purchase");
    }

	void closeBtnPressed()
	{
		hideMenu();

	}

	void hideMenu()
	{

		// Starts from half scale and shrinks to zero over 0.2 s, then calls destroyMenu on this
		// object.
		ItweenHelpers.unhideAndScale(gameObject,new Vector3(0.5f,0.5f,0.5f),Vector3.zero,0.2f,iTween.EaseType.easeInBack,"destroyMenu",
		                      gameObject);
		// A loading screen tagged smallLoadingMenu may still be open behind the message; if one
		// exists it is destroyed with the popup.
		GameObject messageMenu = GameObject.FindGameObjectWithTag("smallLoadingMenu");
		
		if(messageMenu != null)
		{
			Destroy(messageMenu);
		}
	}

	void destroyMenu()
	{
		// Cleared only here, after the animation, so Return stays blocked during the 0.2 s shrink.
		GameManager.Instance.isShowingMessageMenu = false;
		Destroy(gameObject);
	}

}
