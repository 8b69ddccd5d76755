/*
 * Clears the scientist's isDropping flag when this collider touches the floor, but only while the
 * scientist's state machine is in State_Scientist_isDropping.
 */
using UnityEngine;

public class Scientist_Collider : MonoBehaviour {

	public Scientist_Base baseScript;
	
	void OnTriggerEnter(Collider coll){
		if(coll.tag == "floor"){
			if(baseScript.fsmManager.currentState.GetType() == typeof(State_Scientist_isDropping)){
				baseScript.isDropping = false;
			}
		}
	}
	
}
