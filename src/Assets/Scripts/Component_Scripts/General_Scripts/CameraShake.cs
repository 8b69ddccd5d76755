/*
 * Keeps one static shaker and shakes this object's position with iTween on unscaled time, so a
 * shake still runs while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {

	public static CameraShake Instance;

	void Awake () {

		if(Instance != null && Instance != this) { Destroy(gameObject); return; }

		Instance = this;
	}

	public void startShake(Vector3 shakeAmount, float shakeTime) {
		iTween.ShakePosition(gameObject, iTween.Hash("amount", shakeAmount, "time", shakeTime, "ignoretimescale", true));
	}

	public void stopShake() {
		iTween.Stop(gameObject);
	}
}
