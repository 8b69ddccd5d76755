/*
 * Opens and closes an info panel. The info button plays two sounds and scales the panel up from
 * zero. The close button scales it back to zero, and the tween's completion then calls
 * hideVignetteAndMenu to deactivate it.
 */
using UnityEngine;

public class upgradeInfoButtonBehaviour : MonoBehaviour 
{
	public tk2dUIItem infoButton;
	public tk2dUIItem closeButton;
	public GameObject infoMenuObj;
	public GameObject vignetteObj;

	void OnEnable() 
	{
		infoButton.OnRelease += infoButtonPressed;
		closeButton.OnRelease += closeButtonPressed;
	}
	
	void OnDisable() 
	{
		infoButton.OnRelease -= infoButtonPressed;
		closeButton.OnRelease -= closeButtonPressed;
	}

	void infoButtonPressed()
	{
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.selectButtonSFX);
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.swipeSFX);
		MainMenuBehaviour.Instance.unhideAndScale(infoMenuObj, Vector3.zero, Vector3.one, .35f, iTween.EaseType.easeOutBack, "none", this.gameObject);
	}

	void closeButtonPressed()
	{
		// scale off the menu Obj, then hide it
		SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.backButtonSFX);
		// The completion callback is passed by name as a string on this object, so renaming
		// hideVignetteAndMenu breaks closing.
		MainMenuBehaviour.Instance.scaleMenu(infoMenuObj, Vector3.zero, .35f, iTween.EaseType.easeInBack, "hideVignetteAndMenu" , this.gameObject);
	}

	void hideVignetteAndMenu()
	{
		infoMenuObj.SetActive(false);
	}
}
