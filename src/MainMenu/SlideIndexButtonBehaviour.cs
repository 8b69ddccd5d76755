/*
 * Drives one of a row of page index toggles for a SlideBoxMover. Each button finds its siblings in
 * Awake and lights itself on enable if its index matches the mover's active index. On release it
 * turns every sibling off, turns itself on, and tells the mover to slide to its index.
 */
using UnityEngine;

public class SlideIndexButtonBehaviour : MonoBehaviour 
{
	public int currentIndex;
	public tk2dUIItem button;
	public GameObject onState;
	public GameObject offState;
	public SlideBoxMover slideBoxMoverScript;

	private SlideIndexButtonBehaviour[] allIndexButtonScripts;


	void Awake()
	{
		// The result includes this button, since every sibling script under the parent is
		// returned.
		allIndexButtonScripts = this.transform.parent.GetComponentsInChildren<SlideIndexButtonBehaviour>();
	}

	void OnEnable() 
	{
		if(currentIndex == slideBoxMoverScript.activeSliderIndex)
		{
			turnButtonOn();
		}
		button.OnRelease += btnPressed;
	}
	
	void OnDisable() 
	{
		button.OnRelease -= btnPressed;
	}

	public void turnAllButtonsOff()
	{
		foreach(SlideIndexButtonBehaviour singleScript in allIndexButtonScripts)
		{
			singleScript.turnButtonOff();
		}
	}

	public void turnButtonOn()
	{
		tk2dUIToggleButton toggleButton = button.GetComponent<tk2dUIToggleButton>();
		turnAllButtonsOff();
		toggleButton.IsOn = true;
	}

	public void turnButtonOff()
	{
		tk2dUIToggleButton toggleButton = button.GetComponent<tk2dUIToggleButton>();
		toggleButton.IsOn = false;
	}

	public void btnPressed()
	{
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
		turnAllButtonsOff();
		turnButtonOn();
		slideBoxMoverScript.setToIndex(currentIndex);
	}


}
