/*
 * Pages a sliding menu left and right. The arrow buttons change activeSliderIndex, and setToIndex
 * tweens slideMenu to minus slidingDist times the index. It also hides the arrow at either end,
 * and the arrow handlers light the matching index button.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeMenuBehaviour : MonoBehaviour 
{
	public int activeSliderIndex;
	public tk2dUIItem leftButton;
	public tk2dUIItem rightButton;
	public GameObject slideMenu;

	public float slidingDist = 1200;
	public List<SlideIndexButtonBehaviour> allIndexButtonScripts;

	void OnEnable() 
	{
		leftButton.OnRelease += leftBtnPressed;
		rightButton.OnRelease += rightBtnPressed;
	}
	
	void OnDisable() 
	{
		leftButton.OnRelease -= leftBtnPressed;
		rightButton.OnRelease -= rightBtnPressed;
	}

	void Start () 
	{
		updateLeftRightButton();
	}

	void leftBtnPressed()
	{
		print("left pressed");
		// The index is decremented before setToIndex, so the tween and the index button both use
		// the new page.
		if(activeSliderIndex > 0)
		{
			// set active index
			activeSliderIndex-- ;
			setToIndex(activeSliderIndex);

			// update index buttons
			allIndexButtonScripts[activeSliderIndex].turnButtonOn();
		}
	}

	void rightBtnPressed()
	{
		print("right pressed");
		if(activeSliderIndex < allIndexButtonScripts.Count)
		{
			// set active index
			activeSliderIndex++ ;
			setToIndex(activeSliderIndex);

			// update index buttons
			allIndexButtonScripts[activeSliderIndex].turnButtonOn();
		}
	}

	void updateLeftRightButton()
	{
		// The left arrow is hidden on the first page. The right arrow is hidden when the index
		// equals the index-button count minus one.
		if(activeSliderIndex == 0)
		{
			leftButton.gameObject.SetActive(false);
		}
		else
		{
			leftButton.gameObject.SetActive(true);
		}

		if(activeSliderIndex == allIndexButtonScripts.Count - 1)
		{
			rightButton.gameObject.SetActive(false);
		}
		else
		{
			rightButton.gameObject.SetActive(true);
		}
	}

	public void setToIndex(int inputIndex)
	{
		activeSliderIndex = inputIndex;
		// Example: index 2 with slidingDist 1200 moves the menu to x -2400, with z fixed at 9.
		Vector3 newPos = new Vector3(- (slidingDist * inputIndex), 0, 9);
		MainMenuBehaviour.Instance.moveMenu(slideMenu, newPos, MainMenuBehaviour.Instance.menuMoveInOutTime, iTween.EaseType.easeInOutBack, string.Empty, this.gameObject);
		updateLeftRightButton();
	}
}
