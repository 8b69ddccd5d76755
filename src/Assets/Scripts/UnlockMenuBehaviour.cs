/*
 * Controls the unlock popup. On enable it saves the current controller selectors, sets its own
 * selector for both selection and exit, and hooks the close button. On disable it restores the
 * saved selectors and unhooks the button. Closing scales the menu to zero over 0.2 seconds with
 * easeInBack, passing hideMenu by name with this object. hideMenu raises the static menuClosed
 * event and hides the unlock objects.
 */
using UnityEngine;

public class UnlockMenuBehaviour : MonoBehaviour {

	public tk2dUIItem closeButton;
	public UIControllerSelector selectorScript;

	#region EVENT (MenuClosed)
	public delegate void UnlockMenuEvent();
	/// <summary>
	/// Static, so every instance raises the same event and listeners stay subscribed until they
	/// remove themselves.
	/// </summary>
	public static event UnlockMenuEvent menuClosed;
	#endregion


	void OnEnable() {
		// The old selectors are saved before focus moves here, so that OnDisable can switch back
		// to them.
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
		UIManager.Instance.scaleMenu(gameObject, Vector3.zero, 0.2f, iTween.EaseType.easeInBack, "hideMenu", gameObject);
	}
	
	private void hideMenu() {
		
		print("UNLOCK: now trying to call event menuClosed");
		// The null check skips the call when no listener is subscribed.
		if (menuClosed != null) {
			print("\tUNLOCK: now calling event menuClosed");
			menuClosed();
		}

		UIManager.Instance.unlockBaseMenuObj.SetActive(false);
		UIManager.Instance.levelScoreMenuBGEffectWeaponAnim.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	
}
