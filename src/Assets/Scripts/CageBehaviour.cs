/*
 * Runs a timed cage punishment. Each time the object is enabled it starts its countdown, moves
 * itself sideways so its collider stays between an outer wall and the stage centre, and spawns a
 * pooled effect where it ends up. When the countdown ends, it tells every listed platform to
 * destroy itself, waits two more seconds and then destroys its own game object.
 */
using UnityEngine;
using System.Collections;

public class CageBehaviour : MonoBehaviour {
	public Transform cageSpawnEffect;
	public FloatingPlatformBehaviour[] allPlatformScripts;
	public float destroyAfter = 5f;

	void OnEnable(){
		StartCoroutine (destroyCageAfter ());
		// This runs before the effect spawns, so the effect appears at the corrected position
		// rather than at the requested one.
		correctPosition ();
		PathologicalGames.PoolManager.Pools ["effects"].Spawn(cageSpawnEffect, this.transform.position, Quaternion.identity);
	}

	void correctPosition(){
		GameObject leftWall = GameObject.Find ("leftWall");
		GameObject rightWall = GameObject.Find ("rightWall");
		
		if (this.transform.position.x < 0) {
			if (this.GetComponent<Collider>().bounds.min.x < leftWall.transform.position.x){
				this.transform.position = new Vector3(leftWall.transform.position.x+this.GetComponent<Collider>().bounds.extents.x, this.transform.position.y, this.transform.position.z);
			}
			// The wall check runs first and the centre check second, so if the cage overlaps both,
			// the centre placement is the one that stays.
			if (this.GetComponent<Collider>().bounds.max.x > 0){
				// The cage is moved so its centre sits extents.x plus 100 left of zero. For
				// example, an extent of 150 places it at x = -250.
				this.transform.position = new Vector3(-this.GetComponent<Collider>().bounds.extents.x-100, this.transform.position.y, this.transform.position.z);
			}
		}
		
		if (this.transform.position.x > 0) {
			if (this.GetComponent<Collider>().bounds.min.x < 0){
				this.transform.position = new Vector3(this.GetComponent<Collider>().bounds.extents.x+100, this.transform.position.y, this.transform.position.z);
			}
			if (this.GetComponent<Collider>().bounds.max.x > rightWall.transform.position.x){
				this.transform.position = new Vector3(rightWall.transform.position.x-this.GetComponent<Collider>().bounds.extents.x, this.transform.position.y, this.transform.position.z);
			}
		}
	}

	IEnumerator destroyCageAfter(){
		yield return new WaitForSeconds(destroyAfter);
		// Every entry in allPlatformScripts must be set. Each platform is told to destroy itself
		// before the final two-second wait.
		foreach (FloatingPlatformBehaviour floaters in allPlatformScripts) {
			floaters.destroyPlatform();
		}

		yield return new WaitForSeconds(2.0f);
		Destroy (this.gameObject);
	}

}
