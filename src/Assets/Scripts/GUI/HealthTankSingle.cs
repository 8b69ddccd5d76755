/*
 * Toggles one health slot between full (turnOn), empty (turnOff), and hidden with both objects off
 * (switchOff).
 */
using UnityEngine;

public class HealthTankSingle : MonoBehaviour {
	public GameObject emptyObj;
	public GameObject fullObj;

	public void turnOn() {
		emptyObj.SetActive(false);
		fullObj.SetActive(true);
	}

	public void turnOff() {
		emptyObj.SetActive(true);
		fullObj.SetActive(false);
	}

	public void switchOff() {
		emptyObj.SetActive(false);
		fullObj.SetActive(false);
	}
}
