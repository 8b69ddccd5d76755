/*
 * Each time it is enabled, waits waitingTime seconds, then deactivates its own object and
 * activates nextObj; objects pointing at each other this way cycle.
 */
using UnityEngine;
using System.Collections;

public class SwapObjectsEveryNth : MonoBehaviour {

	public GameObject nextObj;
	public float waitingTime = 1.3f;

	private void OnEnable()
	{
		StartCoroutine(callNextObjAfter());
	}

	private IEnumerator callNextObjAfter()
	{
		yield return new WaitForSeconds(waitingTime);
		gameObject.SetActive(false);
		nextObj.SetActive(true);
	}
}
