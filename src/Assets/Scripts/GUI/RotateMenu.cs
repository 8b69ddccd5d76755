/*
 * Turns the object about its z axis by rotSpeed degrees per real second, ignoring Time.timeScale.
 */
using UnityEngine;

public class RotateMenu : MonoBehaviour {
	public float rotSpeed = -70f;

	void Update() {
		transform.Rotate(new Vector3(0, 0, rotSpeed * Time.unscaledDeltaTime));
	}
}
