using UnityEngine;
using System.Collections;

// On Camera.main: follows Harry (or aimForHarryScript when set; with two players, the point between them in x) in x/y, smoothed by smoothTime.
public class CameraBehaviour : MonoBehaviour {

	public HarryController aimForHarryScript; // whom to follow; empty = LevelManager.Instance.harryCtrlScript
	public float smoothTime = 0.3f;
	public Vector3 offset = Vector3.zero; // camera position relative to Harry (z is kept)

	private Vector3 velocity = Vector3.zero;

	void LateUpdate () {
		HarryController targetHarry = aimForHarryScript;
		if (targetHarry == null) {
			targetHarry = LevelManager.Instance.harryCtrlScript;
		}
		if (targetHarry == null) {
			return;
		}

		Vector3 targetPos = new Vector3(targetHarry.transform.position.x + offset.x, targetHarry.transform.position.y + offset.y, transform.position.z);
		if (aimForHarryScript == null && LevelManager.Instance.harryCtrlScript_2 != null) { // two players: both in view, between them
			targetPos.x = (targetHarry.transform.position.x + LevelManager.Instance.harryCtrlScript_2.transform.position.x) / 2f + offset.x;
		}
		transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
	}
}
