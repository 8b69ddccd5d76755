/*
 * Runs the credits scene: it starts the background music on Start and, when Escape is released,
 * pauses time and opens a MessageMenu with localized congratulation text. The static menuClosed
 * and noPressed events are subscribed in OnEnable and removed in OnDisable. Closing the menu saves
 * the active slot and loads the main UI with level select shown; answering no resumes time.
 */
using UnityEngine;
using System.Collections;

public class CreditRoll : MonoBehaviour {
	public GameObject messageMenuObj;
	public AudioSource bgMusic;
	public float rollSpeed = 500.0f;
	public float maxHeight = 2000.0f;
	bool messageMenuIsActive;
	bool endReached;
	
	void OnEnable() {
		// Each subscription is paired with a removal in OnDisable, so the static events drop these
		// handlers when the object is disabled.
		MessageMenu.menuClosed += loadMainMenu;
		MessageMenu.noPressed += hideMessageMenu;
	}

	void OnDisable() {
		MessageMenu.menuClosed -= loadMainMenu;
		MessageMenu.noPressed -= hideMessageMenu;
	}

	void Start() {
		SoundManager.Instance.playSoundMusic(bgMusic, 2.5f, false, false);
	}

	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// The flag keeps repeated Escape presses from stacking menus while one is open.
			if (!messageMenuIsActive) {
				print("now calling message menu");
				showMessageMenu();
			}
		}
	}

	void loadMainMenu() {
		print("pressed yes button");
		// Saves the active slot first, then restores timeScale from the 0 set by showMessageMenu
		// and clears the settings pause before the scene load.
		GameManager.Instance.saveSettings((int)GameManager.Instance.currentActivatedSaveSlot);
		Time.timeScale = 1.0f;
		SettingsManager.Instance.pauseIsOn = false;
		GameManager.Instance.showLevelSelectOnStart = true;
		GameManager.Instance.loadLevel("mainUI", false, false);
	}

	void hideMessageMenu() {
		messageMenuIsActive = false;
		// Resets the flag so Escape can open the menu again, and restores normal time.
		Time.timeScale = 1.0f;
	}

	IEnumerator showMessageMenuAfter() {
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3.0f));
		if (!messageMenuIsActive) {
			showMessageMenu();
		}
	}

	public void showMessageMenu() {
		// A timeScale of 0 stops scaled time for the whole game while the menu is open.
		Time.timeScale = 0;
		messageMenuIsActive = true;
		GameObject newMessageMenuInstance = (GameObject)Instantiate(messageMenuObj);
		// The menu is placed at x 0, at the main camera's height and 50 units in front of it in z.
		// It is then parented next to the object named middleCenterUIAnchor, which must exist in
		// the scene.
		newMessageMenuInstance.transform.position = new Vector3(0.0f, Camera.main.transform.position.y, Camera.main.transform.position.z+50.0f);
		GameObject nguiAnchor = GameObject.Find("middleCenterUIAnchor");
		newMessageMenuInstance.transform.parent = nguiAnchor.transform.parent;
		MessageMenu newMessageMenu = newMessageMenuInstance.GetComponent<MessageMenu>();
		newMessageMenu.gameObject.SetActive(true);
		newMessageMenu.headlineText.text = I2.Loc.LocalizationManager.GetTermTranslation("MessageMenu/CreditsCongratulation", false);
		newMessageMenu.infoText.text = I2.Loc.LocalizationManager.GetTermTranslation("MessageMenu/CreditsEndText", false);
		// The menu is set to the info-message type before updateButtonVisibility is called, so the
		// buttons match that type.
		newMessageMenu.currentMessageType = MessageMenu.messageType.infoMessage;
		newMessageMenu.updateButtonVisibility();
		// Clears UIControllerManager's current exit script while the menu is up.
		UIControllerManager.Instance.currentExitScript = null;
	}
}
