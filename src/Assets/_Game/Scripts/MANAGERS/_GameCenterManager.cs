/*
 * Keeps one persistent instance that reports the Play Games player name through Prime31. The
 * sign-in state is a local flag that signInGooglePlay and signOutGooglePlay set and
 * isPlayerAuthenticated reads.
 */
using UnityEngine;
using System.Collections;

public class _GameCenterManager : MonoBehaviour {

	public static _GameCenterManager Instance;

	private bool isSignedIn = false;

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else Destroy(gameObject);
	}

	public string getPlayerUsername() {
		return Prime31.PlayGameServices.playerName;
	}

	public bool isPlayerAuthenticated() {
		return isSignedIn;
	}

	public void signInGooglePlay() {
		isSignedIn = true;
	}

	public void signOutGooglePlay() {
		isSignedIn = false;
	}
}
