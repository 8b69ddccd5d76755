/*
 * Controls the weapon info popup. Enabling it saves the controller selectors, focuses this menu's
 * selector for selection and exit, and hooks the close button; disabling restores the selectors
 * and unhooks the button. Closing shrinks the menu through MainMenuBehaviour.scaleMenu, passing
 * hideMenu by name, which only deactivates the object and raises no event.
 */
using UnityEngine;

public class WeaponInfoMenuBehaviour : MonoBehaviour {

	public tk2dUIItem closeButton;
	public UIControllerSelector selectorScript;

	void OnEnable() {
		UIControllerManager.Instance.saveOldSelectors();

		UIControllerManager.Instance.currentSelScript = selectorScript;
		UIControllerManager.Instance.currentExitScript = selectorScript;
		UIControllerManager.Instance.activate();

		closeButton.OnRelease += closeMenu;
	}
	
	void OnDisable() {
		UIControllerManager.Instance.switchToOldSelectors();

		closeButton.OnRelease -= closeMenu;
	}

	private void closeMenu() {
		MainMenuBehaviour.Instance.scaleMenu(gameObject, Vector3.zero, 0.2f, iTween.EaseType.easeInBack, "hideMenu", gameObject);
	}

	private void hideMenu() {
		gameObject.SetActive(false);
	}
}
