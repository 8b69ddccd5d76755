/*
 * Ends a dying spider's fall: on touching floor or platform during the dropping state, it snaps
 * onto the surface, takes that surface's parent and switches to squashed.
 */
using UnityEngine;

public class EnemyMain_CollForDrop_Spider : MonoBehaviour {
		
	 
	public EnemyMain_Settings_Spider mainScript;

	void OnTriggerEnter(Collider coll)
	{	
		if (coll.tag == "floor" || coll.tag == "platform") {
			if(mainScript.fsmManagerScript.currentState.GetType() == typeof(State_Spider_isDropping)){
				string[] layersToHit = {"platform","floor"};
				// Casting down from 100 units above finds the surface under the spider even if it
				// has already sunk into it; adding the sphere radius then rests the spider on top.
				RaycastHit rayHit = RayHelper.getClosestRayHit(new Vector3(transform.position.x,transform.position.y+100.0f,transform.position.z),Vector3.down,layersToHit);
				SphereCollider col = GetComponent<SphereCollider>();
				mainScript.transform.position = new Vector3(rayHit.point.x,rayHit.point.y+col.radius,rayHit.point.z);
				mainScript.transform.parent = coll.transform.parent;
				mainScript.fsmManagerScript.changeState<State_Spider_isSquashed>();
				SoundManager.Instance.playSoundSFX(mainScript.audioSquashed, false, 0.0f, mainScript.transform.position);
			}
		}
		
	}
}
