/*
 * Sets the owning Harry's isHelping flag while this trigger overlaps another character's
 * reviveColl trigger. The flag depends on whether that character's state machine is waiting to be
 * revived.
 */
using UnityEngine;

public class HarryReviveColl : MonoBehaviour {

	public HarryController harryCtrlScript;

	private HarryController otherHarryCtrlScript;

	void OnTriggerEnter (Collider coll) {
		
		if(coll.tag == "reviveColl"){			
			// The other controller is found on the parent of the touched collider. It is cached so
			// OnTriggerStay can reuse it.
			otherHarryCtrlScript = getOtherHarryCtrlScript(coll);			
			if (otherHarryCtrlScript.fsmManager.currentState.GetType() == typeof(State_Harry_isWaitingToBeRevived)) {
				harryCtrlScript.isHelping = true;
			}			
		}
		
	}

	void OnTriggerStay (Collider coll) {

		if (coll.tag == "reviveColl") {

						if (otherHarryCtrlScript == null) {			
								otherHarryCtrlScript = getOtherHarryCtrlScript (coll);			
						}

						if (otherHarryCtrlScript.fsmManager.currentState.GetType () == typeof(State_Harry_isWaitingToBeRevived)) {
								harryCtrlScript.isHelping = true;
						} else if(!harryCtrlScript.currentMainAnimator.IsPlaying("Kick")) {
								harryCtrlScript.isHelping = false;
						}
				}

	}

	HarryController getOtherHarryCtrlScript(Collider coll){
		return coll.transform.parent.GetComponent<HarryController> ();
	}

	void OnTriggerExit (Collider coll) {	
		
		if(coll.tag == "reviveColl"){
			harryCtrlScript.isHelping = false;
		}
		
	}
}
