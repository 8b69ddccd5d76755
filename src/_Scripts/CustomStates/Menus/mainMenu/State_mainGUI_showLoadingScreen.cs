/*
 * FSM state for the move from the main menu into a level. onActivate shows "0%", hides the menu
 * buttons, stops the menu music and closes the two portal halves. Each moveMenu or scaleMenu call
 * passes the name of a method in this state, giving the chain closeMainPortal, showProTipMenu,
 * callLoadLevel, which starts loading the chosen level and re-enables the pro tip's collider.
 * Closing the tip runs hideVignette and openMainPortal, which ends in startLevel; the enter button
 * calls startLevel directly. Meanwhile OnGUI shows the load progress.
 */
using System;
using UnityEngine;

public class State_mainGUI_showLoadingScreen : FSM_GameState
{
	private MainMenuBehaviour baseScript;

	public State_mainGUI_showLoadingScreen()
	{
	}

	private void Awake()
	{
		// The MainMenuBehaviour must sit on this object's grandparent; every handler here depends
		// on it.
		this.baseScript = base.transform.parent.parent.GetComponent<MainMenuBehaviour>();
	}

	private void OnEnable()
	{
		this.baseScript.proTipInfoMenuBtn.OnRelease += new Action(this.proTipClosePressed);
		this.baseScript.mainEnterButton.OnRelease += new Action(this.mainEnterButtonPressed);
	}

	private void OnDisable()
	{
		this.baseScript.proTipInfoMenuBtn.OnRelease -= new Action(this.proTipClosePressed);
		this.baseScript.mainEnterButton.OnRelease -= new Action(this.mainEnterButtonPressed);
	}

	private void OnGUI()
	{
		if (GameManager.Instance.asyncLevelLoading != null)
		{
			// Progress is truncated, so 0.457 reads "45%".
			this.baseScript.welcomeUserNameText.text = string.Concat(new string[]
			{
				((int)(GameManager.Instance.asyncLevelLoading.progress * 100f)).ToString(),
				"%"
			});
		}
	}

	public override void onActivate()
	{
		this.baseScript.welcomeUserNameText.text = "0%";
		// The collider stays off until callLoadLevel, so the tip cannot be closed before loading
		// has started.
		this.baseScript.proTipInfoMenuBtn.gameObject.GetComponent<Collider>().enabled = false;
		this.baseScript.portalTopObj.transform.parent.gameObject.SetActive(true);
		this.baseScript.portalBottomObj.transform.parent.gameObject.SetActive(true);
		this.baseScript.vignetteHalfTransparent.SetActive(true);
		this.baseScript.vignetteSolid.SetActive(true);
		// Integer Random.Range excludes the maximum, so any tip index from 0 to Count - 1 can be
		// picked.
		this.baseScript.proTipAllTextObjs[UnityEngine.Random.Range(0, this.baseScript.proTipAllTextObjs.Count)].SetActive(true);
		this.baseScript.soundSFXOnOffButton.gameObject.SetActive(false);
		this.baseScript.musicOnOffButton.gameObject.SetActive(false);
		this.baseScript.loadSaveButton.gameObject.SetActive(false);
		this.baseScript.ctrlsButton.gameObject.SetActive(false);
		this.baseScript.fbButton.gameObject.SetActive(false);
		this.baseScript.twitterButton.gameObject.SetActive(false);
		this.baseScript.moveOutPlayButton();
		this.baseScript.moveOutBackButton();
		this.closeMainPortal();
		if (MainMenuBehaviour.Instance.bgMusic != null)
		{
			SoundManager.Instance.despawnSound(MainMenuBehaviour.Instance.currentBGMusic, "soundsMusic");
			MainMenuBehaviour.Instance.bgMusic = null;
		}
	}

	public override void onDeactivate()
	{
		this.baseScript.portalTopObj.transform.parent.gameObject.SetActive(false);
		this.baseScript.portalBottomObj.transform.parent.gameObject.SetActive(false);
		this.baseScript.vignetteHalfTransparent.SetActive(false);
	}

	public void closeMainPortal()
	{
		// Only the top half's tween continues the chain; the bottom half passes "none".
		this.baseScript.moveMenu(this.baseScript.portalTopObj, Vector3.zero, this.baseScript.menuMoveInOutTime, iTween.EaseType.easeOutBounce, "showProTipMenu", base.gameObject);
		this.baseScript.moveMenu(this.baseScript.portalBottomObj, Vector3.zero, this.baseScript.menuMoveInOutTime, iTween.EaseType.easeOutBounce, "none", base.gameObject);
	}

	public void openMainPortal()
	{
		this.baseScript.moveMenu(this.baseScript.portalTopObj, new Vector3(0f, 1300f, 0f), this.baseScript.menuMoveInOutTime, iTween.EaseType.easeInBack, "startLevel", base.gameObject);
		this.baseScript.moveMenu(this.baseScript.portalBottomObj, new Vector3(0f, -1300f, 0f), this.baseScript.menuMoveInOutTime, iTween.EaseType.easeInBack, "none", base.gameObject);
	}

	private void showProTipMenu()
	{
		this.baseScript.unhideAndScale(this.baseScript.proTipInfoMenuBtn.gameObject, new Vector3(0.5f, 0.5f, 0.5f), Vector3.one, this.baseScript.overlayScaleMenuTime, iTween.EaseType.easeOutBack, "callLoadLevel", base.gameObject);
	}

	private void startLevel()
	{
		if (GameManager.Instance.asyncLevelLoading != null)
		{
			// Unity holds async progress at 0.9 while allowSceneActivation is false, so 0.9 means
			// loaded and waiting; below it the call does nothing and a later call has to retry.
			if (GameManager.Instance.asyncLevelLoading.progress >= 0.9f)
			{
				GameManager.Instance.asyncLevelLoading.allowSceneActivation = true;
				// Clearing the reference stops OnGUI's percentage updates and makes further
				// startLevel calls do nothing.
				GameManager.Instance.asyncLevelLoading = null;
			}
		}
	}

	private void callLoadLevel()
	{
		GameManager.Instance.loadLevel(MainMenuBehaviour.Instance.currentLevelToLoad, true, false);
		this.baseScript.proTipInfoMenuBtn.gameObject.GetComponent<Collider>().enabled = true;
	}

	private void proTipClosePressed()
	{
		this.baseScript.scaleMenu(this.baseScript.proTipInfoMenuBtn.gameObject, Vector3.zero, this.baseScript.overlayScaleMenuTime, iTween.EaseType.easeInBack, "hideVignette", base.gameObject);
	}

	private void mainEnterButtonPressed()
	{
		this.startLevel();
	}

	private void hideVignette()
	{
		this.baseScript.vignetteHalfTransparent.SetActive(false);
		this.baseScript.proTipInfoMenuBtn.gameObject.SetActive(false);
		this.openMainPortal();
	}
}
