/*
 * Deactivates the bubble despawnAfter seconds after each time it is enabled, so every reactivation
 * restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class SlowmoBubbleBehaviour : MonoBehaviour {
	public float despawnAfter = 5;
	
	void OnEnable()
	{
		StartCoroutine(despawn());
	}
	
	IEnumerator despawn()
	{
		yield return new WaitForSeconds(despawnAfter);
		gameObject.SetActive(false);
	}
}
