/*
 * Shows a popup with either a close button or a yes/no pair, takes over controller selection while
 * open, and reports the user's choice through static events. OnEnable saves the previous
 * selectors, installs this menu's own, hooks the button releases and raises GameManager's message
 * flag. A button or Escape raises its event and then starts the shrink-out in hideMenu.
 * destroyMenu clears the flag and destroys the object, and OnDisable unhooks the buttons and
 * restores the saved selectors.
 */
using UnityEngine;
using System.Collections;

public class MessageMenu : MonoBehaviour {
	
	#region delegates
	public delegate void MessageMenuEvent();
	/// <summary>
	/// Static, so listeners subscribe without a reference to the popup; each event fires before the
	/// menu starts hiding.
	/// </summary>
	public static event MessageMenuEvent menuClosed;
	public static event MessageMenuEvent yesPressed;
	public static event MessageMenuEvent noPressed;
	#endregion
	
	#region variables
	public TextMesh headlineText;
	public TextMesh infoText;
	
	public tk2dUIItem closeBtn;
	public tk2dUIItem yesBtn;
	public tk2dUIItem noBtn;
	
	
	public UIControllerSelector yesSel;
	public UIControllerSelector noSel;
	public UIControllerSelector closeSel;	
	
	public System.Collections.Generic.List<UIControllerSelector> allMessageMenuUISelectors;
	
	public enum messageType
	{
		infoMessage,
		confirmMessage,
		none
	}
	
	/// <summary>
	/// Only read by updateButtonVisibility, so a change takes effect when that method runs again.
	/// </summary>
	public messageType currentMessageType;
	
	
	public bool messageVisible;
	
	#endregion
	
	#region initialization
	
	// set up some values if the object is initialized
	void OnEnable () 
	{
		// The old selectors must be saved before the container is replaced, or OnDisable would
		// have nothing to switch back to.
		UIControllerManager.Instance.saveOldSelectors();
		UIControllerManager.Instance.setUIContainer(allMessageMenuUISelectors);
		
		// Clear the currently selected popup selectors
		UIControllerManager.Instance.currentSelB = null;
		UIControllerManager.Instance.currentSelY = null;
		UIControllerManager.Instance.currentSelX = null;
		UIControllerManager.Instance.currentSelTriggerLeft = null;
		UIControllerManager.Instance.currentSelTriggerRight = null;
		
		// add button events
		closeBtn.OnRelease += closeBtnPressed;
		yesBtn.OnRelease += yesBtnPressed;
		noBtn.OnRelease += noBtnPressed;
		
		// this variable tells the input controller that we are currently showing the message menu
		GameManager.Instance.isShowingMessageMenu = true;
		
		// show/hide buttons
		updateButtonVisibility();
	}
	void OnDisable()
	{
		// remove button events
		closeBtn.OnRelease 	-= closeBtnPressed;
		yesBtn.OnRelease 	-= yesBtnPressed;
		noBtn.OnRelease 	-= noBtnPressed;
		
		
		UIControllerManager.Instance.switchToOldSelectors();
	}
	
	private void Update () 
	{
		// press escape to close
		if(Input.GetKeyUp("escape"))
		{
			// Escape raises noPressed for every message type, including an info message.
			noBtnPressed();
		}
	}
	#endregion
	
	public void updateButtonVisibility()
	{
		switch(currentMessageType)
		{
			case messageType.infoMessage:
				UIControllerManager.Instance.currentSelScript = closeSel;
				UIControllerManager.Instance.currentExitScript = closeSel;
				
				
				closeBtn.gameObject.SetActive(true);
				yesBtn.gameObject.SetActive(false);
				noBtn.gameObject.SetActive(false);
				messageVisible = true;
				break;
			case messageType.confirmMessage:
				// The no button becomes the default selection only after a 0.25 second wait
				// counted by CoroutineUtil.WaitForRealSeconds.
				StartCoroutine(setExitSelAfter());
				
				closeBtn.gameObject.SetActive(false);
				yesBtn.gameObject.SetActive(true);
				noBtn.gameObject.SetActive(true);
				messageVisible = true;
				break;
			// Hides all buttons but leaves messageVisible as it was.
			case messageType.none:
				closeBtn.gameObject.SetActive(false);
				yesBtn.gameObject.SetActive(false);
				noBtn.gameObject.SetActive(false);
				break;
		}
		
		UIControllerManager.Instance.activate();
	}
	
	private IEnumerator setExitSelAfter()
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25f));
		
		UIControllerManager.Instance.setSelectorTo(noSel, 0);
		UIControllerManager.Instance.currentSelScript = noSel;
		UIControllerManager.Instance.currentExitScript = noSel;

		
	}
	
	private void yesBtnPressed()
	{
		if(yesPressed != null)
			yesPressed();
		
		hideMenu();
	}
	
	private void noBtnPressed()
	{
		if(noPressed != null)
			noPressed();
		
		hideMenu();
	}
	
	private void closeBtnPressed()
	{
		if(menuClosed != null)
			menuClosed();
		
		hideMenu();
	}
	
	
	#region hide / destroy
	private void hideMenu()
	{
		messageVisible = false;
		// Scales from half size to zero over 0.2 s, and hands the tween helper the name
		// destroyMenu with this object as target.
		ItweenHelpers.unhideAndScale(this.gameObject, new Vector3(0.5f,0.5f,0.5f), Vector3.zero , 0.2f, iTween.EaseType.easeInBack, "destroyMenu", this.gameObject);
		
		// A loading popup found by tag is removed as well; if none exists nothing happens.
		GameObject loader = GameObject.FindGameObjectWithTag("smallLoadingMenu");					
		if(loader!= null)
		{
			Destroy (loader);
		}
	}
	
	private void destroyMenu()
	{
		
		GameManager.Instance.isShowingMessageMenu = false;
		Destroy(this.gameObject);
	}
	#endregion
	
}
