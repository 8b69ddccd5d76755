/*
 * Slides a side panel in with a text and, for weapons, an icon, then slides it back out after a
 * delay. Every public show method sets the icon's visibility and calls showNotification, which
 * restarts the hide timer. A notification that arrives while another is shown therefore keeps the
 * panel in and pushes the hide back.
 */
using UnityEngine;
using System.Collections;

public class SideNotificationEndless : MonoBehaviour {
	public HarryController harryCtrlScript;
	public GameObject notificationMover;
	public tk2dTextMesh notificationText;
	public tk2dSpriteAnimator notificationIcon;
	public Vector3 localPosShown = new Vector3(-440, -150, 25);
	public Vector3 localPosHidden = new Vector3(150, -150, 25);
	public float showNotificationFor = 1.5f;

	public void showComboNotification(string inputText) {
		notificationIcon.gameObject.SetActive(false);
		showNotification(inputText);
	}

	public void showFirerateNotification() {
		notificationIcon.gameObject.SetActive(false);
		showNotification("Fire Rate");
	}

	public void showDamageNotification() {
		notificationIcon.gameObject.SetActive(false);
		showNotification("Damage");
	}

	/// <summary>
	/// Stores the given controller, then picks the icon clip and label from its current weapon
	/// type. A weapon type not listed here only turns the icon on and shows no text.
	/// </summary>
	public void showWeaponNotification(HarryController inputHarryCtrlScript) {
		harryCtrlScript = inputHarryCtrlScript;
		notificationIcon.gameObject.SetActive(true);

		switch (harryCtrlScript.currentWeaponType) {
		case HarryController.weaponTypes.railGun:
			SpriteHelper.playClip(notificationIcon, "Icon_RailGun");
			showNotification("Laser Beam");
			break;
		case HarryController.weaponTypes.gatlingGun:
			SpriteHelper.playClip(notificationIcon, "Icon_GatlingGun");
			showNotification("Gatling Gun");
			break;
		case HarryController.weaponTypes.lightningGun:
			SpriteHelper.playClip(notificationIcon, "Icon_ChainLightning");
			showNotification("Lightning");
			break;
		case HarryController.weaponTypes.rocketLauncher:
			SpriteHelper.playClip(notificationIcon, "Icon_Rockts");
			showNotification("Rockets");
			break;
		}
	}

	void showNotification(string inputText) {
		notificationText.text = inputText;
		notificationText.gameObject.SetActive(true);

		// Cancels a pending hide from an earlier notification so it cannot slide this one out
		// early.
		StopAllCoroutines();
		UIManager.Instance.showSideNotification(notificationMover, localPosShown, UIManager.Instance.sideBarMoveInMoveOutTime, "none");
		// Example: a move time of 0.3 s with the default 1.5 s starts the slide-out 1.8 s after
		// the slide-in began.
		StartCoroutine(hideNotificationAfter(UIManager.Instance.sideBarMoveInMoveOutTime + showNotificationFor));
	}

	IEnumerator hideNotificationAfter(float waitingTime) {
		yield return new WaitForSeconds(waitingTime);
		UIManager.Instance.hideSideNotification(notificationMover, localPosHidden, UIManager.Instance.sideBarMoveInMoveOutTime, "none");
	}
}
