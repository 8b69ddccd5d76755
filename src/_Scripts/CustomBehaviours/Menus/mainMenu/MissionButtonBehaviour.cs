/*
 * Handles a mission (map) button whose locked state is simply whether lockIconObj is active.
 * Releasing an unlocked button unselects every button in
 * MainMenuBehaviour.Instance.allMissionButtons and selects this one. It then stores currentIndex
 * as GameManager's map number, resets the current level and shows that map's levels. With
 * canShowLevelMenu true, as on the release path, it also opens the levels menu and moves the
 * controller selector.
 */
using System;
using UnityEngine;

public class MissionButtonBehaviour : MonoBehaviour
{
	public int levelStartAt = 1;

	public int currentIndex;

	public tk2dUIItem missionBtn;

	public GameObject lockIconObj;

	public GameObject missionNumberObj;

	public GameObject activeButtonObj;

	public GameObject inActiveButtonObj;

	public MissionButtonBehaviour()
	{
	}

	private void OnDisable()
	{
		this.missionBtn.OnRelease -= new Action(this.callActivateButton);
	}

	private void OnEnable()
	{
		this.missionBtn.OnRelease += new Action(this.callActivateButton);
	}

	public void activateButton(bool canShowLevelMenu = true)
	{
		if (!this.lockIconObj.activeSelf)
		{
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX, false, 0f, default(Vector3));
			MainMenuBehaviour.Instance.updateSelectedMapButton(this.currentIndex);
			foreach (MissionButtonBehaviour current in MainMenuBehaviour.Instance.allMissionButtons)
			{
				current.unSelectButton();
			}
			this.selectButton();
			// levelStartAt 0 sets the current level to 0; any other value sets it to -1.
			if (this.levelStartAt == 0)
			{
				GameManager.Instance.currentLevelNumber = 0;
			}
			else
			{
				GameManager.Instance.currentLevelNumber = -1;
			}
			GameManager.Instance.currentMapNumber = this.currentIndex;
			MainMenuBehaviour.Instance.showLevelsMap(GameManager.Instance.getMapName(this.currentIndex), this.levelStartAt);
			if (canShowLevelMenu)
			{
				MainMenuBehaviour.Instance.openLevelsMenu();
				// On map 0 the selector goes to the play button; on any other map it goes to the
				// first level button.
				if (GameManager.Instance.currentMapNumber != 0)
				{
					UIControllerSelector component = MainMenuBehaviour.Instance.allLevelButtonScripts[0].GetComponent<UIControllerSelector>();
					UIControllerManager.Instance.setSelectorTo(component, 0);
				}
				else
				{
					UIControllerManager.Instance.currentSelX = MainMenuBehaviour.Instance.playButtonSel;
				}
			}
		}
	}

	private void callActivateButton()
	{
		this.activateButton(true);
	}

	/// <summary>
	/// Unlike unSelectButton, this hides the lock icon unconditionally, so it also turns a locked
	/// button into an unlocked, unselected one.
	/// </summary>
	public void deActivateButton()
	{
		this.lockIconObj.SetActive(false);
		this.missionNumberObj.SetActive(true);
		this.activeButtonObj.SetActive(false);
		this.inActiveButtonObj.SetActive(true);
	}

	public void selectButton()
	{
		this.lockIconObj.SetActive(false);
		this.missionNumberObj.SetActive(true);
		this.activeButtonObj.SetActive(true);
		this.inActiveButtonObj.SetActive(false);
	}

	public void setToLocked()
	{
		this.lockIconObj.SetActive(true);
		this.missionNumberObj.SetActive(false);
		this.activeButtonObj.SetActive(false);
		this.inActiveButtonObj.SetActive(true);
	}

	public void unSelectButton()
	{
		// Locked buttons are skipped, so they keep their lock icon and hidden number.
		if (!this.lockIconObj.activeSelf)
		{
			this.lockIconObj.SetActive(false);
			this.missionNumberObj.SetActive(true);
			this.activeButtonObj.SetActive(false);
			this.inActiveButtonObj.SetActive(true);
		}
	}
}
