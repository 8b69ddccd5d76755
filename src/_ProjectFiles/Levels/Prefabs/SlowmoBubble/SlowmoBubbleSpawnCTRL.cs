/*
 * At a random interval between spawnAfterMinMax.x and spawnAfterMinMax.y seconds, this moves the
 * one bubble to a random x within this collider's bounds, at this object's y and z, and activates
 * it. Because the same transform is reused, a bubble that is still active gets moved, not
 * duplicated.
 */
using UnityEngine;
using System.Collections;

public class SlowmoBubbleSpawnCTRL : MonoBehaviour {
	public Transform spawnBubbleTrans;
	public Vector2 spawnAfterMinMax;
	
	void Start () {
		StartCoroutine(spawnAfter());
	}
	
	IEnumerator spawnAfter()
	{
		yield return new WaitForSeconds(Random.Range(spawnAfterMinMax.x, spawnAfterMinMax.y));
		spawnBubbleTrans.position = new Vector3(Random.Range(GetComponent<Collider>().bounds.min.x,GetComponent<Collider>().bounds.max.x),
			transform.position.y, transform.position.z);
		spawnBubbleTrans.gameObject.SetActive(true);
		StartCoroutine(spawnAfter());
	}
}
