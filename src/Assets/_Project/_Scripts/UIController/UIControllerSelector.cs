/*
 * Marks one UI element that controller input can select, holding its neighbours in four
 * directions, a highlight object and a selection range. activate shows the highlight, pops the
 * element's scale, plays an up-state sprite animation and a UI sound. deActivate hides the
 * highlight and stops that animation. callEvents triggers the element's tk2dUIItem as if it were
 * clicked and focuses a text input if one is present. Trigger contacts with tk2dUIMask colliders
 * switch isVisible off and on.
 */
using UnityEngine;

public class UIControllerSelector : MonoBehaviour 
{
	
	#region variables
	// select on left side
	public UIControllerSelector leftSelScript;
	public UIControllerSelector rightSelScript;
	
	public UIControllerSelector topSelScript;
	public UIControllerSelector bottomSelScript;
	
	public GameObject highlightObj;
	/// <summary>
	/// When false, activate overwrites the highlight's SpriteColorFader speed with the manager's
	/// unlockFlashSpeed.
	/// </summary>
	public bool takeLocalHighlightSpeedSettings;	
	
	public bool canHideHighlightObj = true;
	public bool canScaleUIElement = true;
	
	// this is the X and Y area around the center
	public float selectionRangeX = 0.325f*2.0f*1000.0f; 
	public float selectionRangeY = 0.325f*2.0f*1000.0f; 	
	
	public bool isVisible = true;
	#endregion
	
	public bool canPlaySound = true;
	
	#region methods
	public virtual void activate()
	{
		// Without a highlight object, activate skips everything, including scale, animation and
		// sound.
		if(highlightObj != null)
		{
			
			if(!takeLocalHighlightSpeedSettings)
			{
				SpriteColorFader colFade = highlightObj.GetComponent<SpriteColorFader>();
				if(colFade != null)
					colFade.fadingSpeed = UIControllerManager.Instance.unlockFlashSpeed;
			}
			
			
			Vector3 oldScale = this.transform.localScale;
			if(canScaleUIElement)
				ItweenHelpers.unhideAndScale(this.gameObject, new Vector3(1.2f,1.2f,1.2f), oldScale, 0.13f, iTween.EaseType.linear, string.Empty, this.gameObject);
			
			highlightObj.SetActive(true);
			animateButton();
			
			
			// Sound needs both a MainMenuBehaviour and a UIManager instance to exist.
			if(canPlaySound && MainMenuBehaviour.Instance != null && UIManager.Instance != null)
			{		
				if(MainMenuBehaviour.Instance != null)
					SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX);
				else	
					SoundManager.Instance.playSoundUI(UIManager.Instance.clickSFX);
			}
		}
	}
	
	public virtual void deActivate()
	{
		if(highlightObj != null)
		{
			highlightObj.SetActive(false);
		}
		stopButtonAnim();
	}
	
	
	public void callEvents()
	{
		// Inactive objects ignore the call entirely.
		if(this.gameObject.activeInHierarchy)
		{
			tk2dUIItem uiItem =(tk2dUIItem) this.gameObject.GetComponent(typeof(tk2dUIItem));
			if(uiItemExists())
			{	
				// The highlight is turned off before the release is triggered.
				if(canHideHighlightObj)
				{
					deActivate();
				}
				uiItem.Release();
				
				
				// fix for UI text input field - puts the cursor into the text box
				tk2dUITextInput textinput= (tk2dUITextInput) this.gameObject.GetComponent(typeof(tk2dUITextInput));
				if(textinput != null)
				{
					textinput.SetFocus(true);
				}		
			}
		}
	}
	
	public bool uiItemExists()
	{
		tk2dUIItem uiItem =(tk2dUIItem) gameObject.GetComponent(typeof(tk2dUIItem));
		if(uiItem != null)
		{
			return true;
		}
		return false;
	}
	
	public bool toggleButtonExists()
	{
		// Logs the outcome whether or not the toggle is found.
		tk2dUIToggleButton uiItem =(tk2dUIToggleButton) gameObject.GetComponent(typeof(tk2dUIToggleButton));
		if(uiItem != null)
		{
			print ("TOGGLE EXISTS ON OBJ "+gameObject.name);
			return true;
		}
		else
		{
			print ("TOGGLE DOESN'T EXIST ON OBJ "+gameObject.name);
			
		}
		return false;
	}
	
	#region button anim stuff
	private void animateButton()
	{
		tk2dSpriteAnimator anim = getButtonAnimator();
		if(anim != null)
			anim.Play();
		
	}
	
	private void stopButtonAnim()
	{
		tk2dUISpriteAnimator anim = getButtonAnimator();
		if(anim != null)
			anim.Stop();
	}
	
	// if the UI item has a sprite animation, do this check
	private tk2dUISpriteAnimator getButtonAnimator()
	{	
		// our returned animation component
		tk2dUISpriteAnimator uiAnim = null;
		// check if this game object has a UI-item component
		tk2dUIItem uiItem =(tk2dUIItem) gameObject.GetComponent(typeof(tk2dUIItem));
		if(uiItem != null)
		{
			
			tk2dUIUpDownButton upDownButton = (tk2dUIUpDownButton) gameObject.GetComponent(typeof(tk2dUIUpDownButton));
			if(upDownButton != null)
			{
				if(upDownButton.upStateGO != null)
				{
					// does the UP state have an sprite animation?	
					tk2dUISpriteAnimator upAnim =(tk2dUISpriteAnimator) upDownButton.upStateGO.GetComponent(typeof(tk2dUISpriteAnimator));		
					if(upAnim != null)
						uiAnim = upAnim;
				}
			}
		
		}
		return uiAnim;
	}
	#endregion
	
	#region colliders
	
	void OnTriggerEnter (Collider coll) 
	{
		// check for masks
		tk2dUIMask mask =(tk2dUIMask)coll.GetComponent(typeof(tk2dUIMask));
		if(mask!=null)
		{
			Debug.Log("MASK: gameobject "+this.gameObject.name +" entered a mask");
			isVisible=false;
		}
	}
	
	void OnTriggerExit (Collider coll) 
	{
		// check for masks
		tk2dUIMask mask =(tk2dUIMask)coll.GetComponent(typeof(tk2dUIMask));
		if(mask!=null)
		{
			Debug.Log("MASK: gameobject "+this.gameObject.name +" exited a mask");
			isVisible=true;
		}	
	}
	#endregion
	#endregion
}
