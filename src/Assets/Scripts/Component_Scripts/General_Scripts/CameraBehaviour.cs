/*
 * Moves the camera each LateUpdate toward a Harry with SmoothDamp while keeping its own z. With no
 * fixed target and a second player present, it aims x at the midpoint between both Harrys.
 */
using UnityEngine;
using System.Collections;

public class CameraBehaviour : MonoBehaviour {

	public HarryController aimForHarryScript; // whom to follow; empty = LevelManager.Instance.harryCtrlScript
	public float smoothTime = 0.3f;

	/// <summary>
	/// SmoothDamp's running speed, carried from frame to frame so the camera eases in and out
	/// instead of jumping.
	/// </summary>
	private Vector3 velocity = Vector3.zero;

	void LateUpdate () {
		HarryController targetHarry = aimForHarryScript;
		if (targetHarry == null) {
			targetHarry = LevelManager.Instance.harryCtrlScript;
		}
		if (targetHarry == null) {
			return;
		}

		Vector3 targetPos = new Vector3(targetHarry.transform.position.x, targetHarry.transform.position.y, transform.position.z);
		if (aimForHarryScript == null && LevelManager.Instance.harryCtrlScript_2 != null) { // two players: both in view, between them
			// For example, Harrys at x -400 and 400 give x 0.
			targetPos.x = (targetHarry.transform.position.x + LevelManager.Instance.harryCtrlScript_2.transform.position.x) / 2f;
		}
		transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
	}
}
