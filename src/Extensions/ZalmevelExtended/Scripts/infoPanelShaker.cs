/*
 * Jitters this object's local Y to a random value between shakeMin and shakeMax every 0.02 to
 * 0.035 seconds, forever, with X and Z held at 0.
 */
using UnityEngine;
using System.Collections;

public class infoPanelShaker : MonoBehaviour
{
	public float 										shakeMin		= 5f;
	public float 										shakeMax		= 30f;

	void Start () 
	{
		StartCoroutine(startShaking());	
	}
	
	void Update () 
	{
	}

	IEnumerator startShaking()
	{
		//wait a bit
		float randTime 			= Random.Range(0.02f, 0.035f);

		yield return new WaitForSeconds(randTime);

		float rand 				= Random.Range(shakeMin, shakeMax);

		transform.localPosition = new Vector3(0f, 0f +rand ,0f);

		StartCoroutine(startShaking());
	}
}
