/*
 * Repeats a hazard cycle forever: wait offFor seconds, show the anticipation objects for
 * anticipateFor seconds, then turn on the walls and splashes for holdIdleFor seconds and turn them
 * off again. With the default values, one cycle lasts 9.5 s.
 */
using UnityEngine;
using System.Collections;

public class AcidWallBehaviour : MonoBehaviour {
	public GameObject[] allIdleSplash, allAcidWalls, allAnticipations;
	public float holdIdleFor = 3f, offFor = 5f, anticipateFor = 1.5f;
	
	void Start(){
		StartCoroutine(acidSequence());
	}
	
	IEnumerator acidSequence(){
		yield return new WaitForSeconds(offFor);
		
		//anticipation
		foreach(GameObject anObj in allAnticipations){
			anObj.SetActive(true);
		}
		yield return new WaitForSeconds(anticipateFor);
		foreach(GameObject anObj in allAnticipations){
			anObj.SetActive(false);
		}
		
		foreach(GameObject anObj in allIdleSplash){
			anObj.SetActive(true);
		}
		foreach(GameObject anObj in allAcidWalls){
			anObj.SetActive(true);
		}
		yield return new WaitForSeconds(holdIdleFor);
		
		foreach(GameObject anObj in allAcidWalls){
			anObj.SetActive(false);
		}
		foreach(GameObject anObj in allIdleSplash){
			anObj.SetActive(false);
		}
		
		// Each cycle starts a new coroutine as the current one ends.
		StartCoroutine(acidSequence());
	}
}
