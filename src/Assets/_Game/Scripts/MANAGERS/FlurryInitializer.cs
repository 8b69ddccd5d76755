/*
 * Keeps a single instance alive across scene loads, destroying later copies, and passes named
 * events with string parameters to the Flurry analytics agent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlurryInitializer : MonoBehaviour {

	public static FlurryInitializer Instance;

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else Destroy(gameObject);
	}

	public void logEvent(string eventName, Dictionary<string, string> eventParams) {
		FlurryAgent.LogEvent(eventName, eventParams);
	}
}
