/*
 * Drives one level button on the level-select map. updateButton gives the button a map-relative
 * number, from which getLevelNumber derives the global level that labels it, names its scene and
 * indexes GameManager.allLevelAchievements to pick the locked or 0–3 star look. On release, an
 * unlocked button clears the selection of every button in
 * MainMenuBehaviour.Instance.allLevelButtonScripts, then marks itself selected. It hands its scene
 * name and global level to MainMenuBehaviour and GameManager before bringing in the info tab and
 * play button. The release handler is attached in OnEnable and removed in OnDisable.
 */
using InControl;
using System;
using UnityEngine;

public class LevelButtonBehavoiur : MonoBehaviour
{
	public enum levelModes
	{
		isLocked,
		star0Unlocked,
		star1Unlocked,
		star2Unlocked,
		star3Unlocked,
		hardUnlocked
	}

	/// <summary>
	/// Map-relative button number; the global level is always derived from it through
	/// getLevelNumber.
	/// </summary>
	public int currentLevelNumber;

	public string levelToLoad;

	public tk2dUIItem levelButton;

	public tk2dTextMesh levelText;

	public tk2dSpriteAnimator levelFrame;

	public tk2dSpriteAnimator star1Full;

	public tk2dSpriteAnimator star2Full;

	public tk2dSpriteAnimator star3Full;

	public GameObject unlockedStateObj;

	public GameObject lockedObj;

	/// <summary>
	/// activateButton checks only for isLocked, so every other mode lets the button be selected.
	/// </summary>
	public LevelButtonBehavoiur.levelModes currentLevelMode;

	private InputDevice inputDevice;

	public LevelButtonBehavoiur()
	{
	}

	private void OnDisable()
	{
		this.levelButton.OnRelease -= new Action(this.activateButton);
	}

	private void OnEnable()
	{
		this.levelButton.OnRelease += new Action(this.activateButton);
	}

	public void activateButton()
	{
		if (this.currentLevelMode != LevelButtonBehavoiur.levelModes.isLocked)
		{
			SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX, false, 0f, default(Vector3));
			// The loop also resets this button and clears its own IsSelected, so marking this
			// level selected has to come after it.
			foreach (LevelButtonBehavoiur current in MainMenuBehaviour.Instance.allLevelButtonScripts)
			{
				current.deActivateButton();
				GameManager.Instance.allLevelAchievements[current.getLevelNumber(current.currentLevelNumber)].IsSelected = false;
			}
			GameManager.Instance.allLevelAchievements[this.getLevelNumber(this.currentLevelNumber)].IsSelected = true;
			this.levelText.color = new Color(1f, 1f, 1f);
			SpriteHelper.playClip(this.levelFrame, "Level_Select_Mission_Selection_Active");
			SpriteHelper.playClip(this.star1Full, "Level_Select_Star_Small_Yellow");
			SpriteHelper.playClip(this.star2Full, "Level_Select_Star_Small_Yellow");
			SpriteHelper.playClip(this.star3Full, "Level_Select_Star_Small_Yellow");
			MainMenuBehaviour.Instance.currentLevelToLoad = this.levelToLoad;
			MainMenuBehaviour.Instance.showLevelInfoButton();
			MainMenuBehaviour.Instance.updateLevelInfoTab(this.getLevelNumber(this.currentLevelNumber));
			GameManager.Instance.currentLevelNumber = this.getLevelNumber(this.currentLevelNumber);
			if (_GameCenterManager.Instance.isPlayerAuthenticated())
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(MainMenuBehaviour.Instance.performanceMenuPrefab);
				// The performance menu spawns off screen at x -1500 and is tweened to x -400 in
				// 0.2 seconds, keeping the depth it spawned with.
				gameObject.transform.position = new Vector3(-1500f, 22f, Camera.main.transform.position.z + 120f);
				MainMenuBehaviour.Instance.moveMenu(gameObject, new Vector3(-400f, 22f, gameObject.transform.position.z), 0.2f, iTween.EaseType.easeOutBack, "none", base.gameObject);
			}
			MainMenuBehaviour.Instance.moveInPlayButton();
			UIControllerManager.Instance.currentSelX = MainMenuBehaviour.Instance.playButtonSel;
			// Scales this button from 1.1 down to 1 over half the overlay scale time, a short pop
			// on selection.
			MainMenuBehaviour.Instance.unhideAndScale(base.gameObject, new Vector3(1.1f, 1.1f, 1.1f), Vector3.one, MainMenuBehaviour.Instance.overlayScaleMenuTime / 2f, iTween.EaseType.linear, "none", base.gameObject);
		}
	}

	/// <summary>
	/// Maps a button number on the current map to a global level, six per map: on map 2, button 3
	/// gives (2 - 1) * 6 + 3 = 9.
	/// </summary>
	public int getLevelNumber(int buttonNumber)
	{
		return (GameManager.Instance.currentMapNumber - 1) * 6 + buttonNumber;
	}

	private void hideVignette()
	{
		MainMenuBehaviour.Instance.vignetteHalfTransparent.SetActive(false);
	}

	/// <summary>
	/// Each setTo* method sets the mode, shows the unlocked container and shows as many star
	/// objects as the name says; setToLocked only swaps the two containers and leaves the star
	/// objects as they were.
	/// </summary>
	private void setTo0Star()
	{
		this.currentLevelMode = LevelButtonBehavoiur.levelModes.star0Unlocked;
		this.lockedObj.SetActive(false);
		this.unlockedStateObj.SetActive(true);
		this.star1Full.gameObject.SetActive(false);
		this.star2Full.gameObject.SetActive(false);
		this.star3Full.gameObject.SetActive(false);
	}

	private void setTo1Star()
	{
		this.currentLevelMode = LevelButtonBehavoiur.levelModes.star1Unlocked;
		this.lockedObj.SetActive(false);
		this.unlockedStateObj.SetActive(true);
		this.star1Full.gameObject.SetActive(true);
		this.star2Full.gameObject.SetActive(false);
		this.star3Full.gameObject.SetActive(false);
	}

	private void setTo2Star()
	{
		this.currentLevelMode = LevelButtonBehavoiur.levelModes.star2Unlocked;
		this.lockedObj.SetActive(false);
		this.unlockedStateObj.SetActive(true);
		this.star1Full.gameObject.SetActive(true);
		this.star2Full.gameObject.SetActive(true);
		this.star3Full.gameObject.SetActive(false);
	}

	private void setTo3Star()
	{
		this.currentLevelMode = LevelButtonBehavoiur.levelModes.star3Unlocked;
		this.lockedObj.SetActive(false);
		this.unlockedStateObj.SetActive(true);
		this.star1Full.gameObject.SetActive(true);
		this.star2Full.gameObject.SetActive(true);
		this.star3Full.gameObject.SetActive(true);
	}

	private void setToHard()
	{
		this.currentLevelMode = LevelButtonBehavoiur.levelModes.hardUnlocked;
		this.lockedObj.SetActive(false);
		this.unlockedStateObj.SetActive(true);
		this.star1Full.gameObject.SetActive(true);
		this.star2Full.gameObject.SetActive(true);
		this.star3Full.gameObject.SetActive(true);
	}

	private void setToLocked()
	{
		this.currentLevelMode = LevelButtonBehavoiur.levelModes.isLocked;
		this.lockedObj.SetActive(true);
		this.unlockedStateObj.SetActive(false);
	}

	/// <summary>
	/// Restores the unselected look, blue stars and the plain frame clip; the text colour is the
	/// same white used when selected.
	/// </summary>
	public void deActivateButton()
	{
		this.levelText.color = new Color(1f, 1f, 1f);
		SpriteHelper.playClip(this.star1Full, "Level_Select_Star_Small_Blue");
		SpriteHelper.playClip(this.star2Full, "Level_Select_Star_Small_Blue");
		SpriteHelper.playClip(this.star3Full, "Level_Select_Star_Small_Blue");
		this.updateBgFrameColor();
	}

	private void updateBgFrameColor()
	{
		SpriteHelper.playClip(this.levelFrame, "Level_Select_Mission_Selection");
	}

	public void updateButton(int levelInputNumber)
	{
		this.currentLevelNumber = levelInputNumber;
		// The "00" format pads to two digits, so global level 9 shows "09" and loads "level_09";
		// 100 or more keeps all its digits.
		this.levelText.text = this.getLevelNumber(this.currentLevelNumber).ToString("00");
		this.levelToLoad = "level_" + this.getLevelNumber(this.currentLevelNumber).ToString("00");
		// Compares GameManager's current level with the map-relative number; only when they differ
		// is the frame reset to the plain clip, otherwise its clip is left unchanged.
		if (GameManager.Instance.currentLevelNumber != this.currentLevelNumber)
		{
			this.updateBgFrameColor();
		}
		if (!GameManager.Instance.allLevelAchievements[this.getLevelNumber(this.currentLevelNumber)].Unlocked)
		{
			this.setToLocked();
		}
		else
		{
			this.unlockStars(this.getLevelNumber(this.currentLevelNumber));
		}
	}

	/// <summary>
	/// Star counts other than 0 to 3 match no case and leave the mode and star objects as they
	/// were.
	/// </summary>
	private void unlockStars(int levelInputNumber)
	{
		int currentLevelStarsAchieved = GameManager.Instance.getCurrentLevelStarsAchieved(levelInputNumber);
		switch (currentLevelStarsAchieved)
		{
		case 0:
			this.setTo0Star();
			break;
		case 1:
			this.setTo1Star();
			break;
		case 2:
			this.setTo2Star();
			break;
		case 3:
			this.setTo3Star();
			break;
		}
	}
}
