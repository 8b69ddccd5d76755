/*
 * Pages a sliding menu sideways: page i sits at local x -slidingDist * i. The left and right
 * buttons step activeSliderIndex within 0 to allIndexButtonScripts.Count - 1, play sounds, tween
 * the menu and turn on the matching index button. The arrow at either end is hidden. Disabling the
 * component unhooks the buttons and returns to page 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SlideBoxMover : MonoBehaviour
{
	public float slidingDist = 1200f;

	public int activeSliderIndex;

	[HideInInspector]
	public bool canMove = true;

	public tk2dUIItem leftButton;

	public tk2dUIItem rightButton;

	public GameObject slideMenu;

	public List<SlideIndexButtonBehaviour> allIndexButtonScripts;

	public SlideBoxMover()
	{
	}

	private void leftBtnPressed()
	{
		if (this.activeSliderIndex > 0)
		{
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX, false, 0f, default(Vector3));
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.swipeSFX, false, 0f, default(Vector3));
			this.activeSliderIndex--;
			this.setToIndex(this.activeSliderIndex);
			this.allIndexButtonScripts[this.activeSliderIndex].turnButtonOn();
		}
	}

	private void OnDisable()
	{
		this.leftButton.OnRelease -= new Action(this.leftBtnPressed);
		this.rightButton.OnRelease -= new Action(this.rightBtnPressed);
		this.activeSliderIndex = 0;
		// If the object itself is inactive by now, setToIndex places the menu directly instead of
		// tweening.
		this.setToIndex(this.activeSliderIndex);
	}

	private void OnEnable()
	{
		this.leftButton.OnRelease += new Action(this.leftBtnPressed);
		this.rightButton.OnRelease += new Action(this.rightBtnPressed);
	}

	private void rightBtnPressed()
	{
		if (this.activeSliderIndex < this.allIndexButtonScripts.Count - 1)
		{
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX, false, 0f, default(Vector3));
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.swipeSFX, false, 0f, default(Vector3));
			this.activeSliderIndex++;
			this.setToIndex(this.activeSliderIndex);
			this.allIndexButtonScripts[this.activeSliderIndex].turnButtonOn();
		}
	}

	private void Start()
	{
		this.updateLeftRightButton();
	}

	public void setToIndex(int inputIndex)
	{
		// No range check here; callers other than the arrow handlers must pass an index within the
		// page list.
		this.activeSliderIndex = inputIndex;
		// With the default slidingDist of 1200, page 2 gives x = -2400; z stays fixed at 9.
		Vector3 localPosition = new Vector3(-(this.slidingDist * (float)inputIndex), 0f, 9f);
		// A tween is started only on an active object; otherwise the position is set at once.
		if (base.gameObject.activeSelf)
		{
			MainMenuBehaviour.Instance.moveMenu(this.slideMenu, localPosition, MainMenuBehaviour.Instance.menuMoveInOutTime, iTween.EaseType.easeInOutBack, string.Empty, base.gameObject);
		}
		else
		{
			this.slideMenu.transform.localPosition = localPosition;
		}
		this.updateLeftRightButton();
	}

	/// <summary>
	/// With a single page both checks match index 0, so both arrows are hidden.
	/// </summary>
	private void updateLeftRightButton()
	{
		if (this.activeSliderIndex == 0)
		{
			this.leftButton.gameObject.SetActive(false);
		}
		else
		{
			this.leftButton.gameObject.SetActive(true);
		}
		if (this.activeSliderIndex == this.allIndexButtonScripts.Count - 1)
		{
			this.rightButton.gameObject.SetActive(false);
		}
		else
		{
			this.rightButton.gameObject.SetActive(true);
		}
	}

	private void Update()
	{
	}
}
