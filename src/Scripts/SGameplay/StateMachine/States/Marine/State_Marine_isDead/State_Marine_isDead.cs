/*
 * On entry it chooses the squashed death clip if the last collision was on top, and the normal
 * death clip otherwise.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_Marine_isDead : FSM_GameState {
	private Marine_Base baseScript;

	private void Awake(){
		// The marine's root is two levels up: the state's parent holds the state manager, and that
		// object's parent holds Marine_Base.
		baseScript = transform.parent.parent.GetComponent<Marine_Base>();
	}

	public override void onActivate(){
		if (baseScript.charCollScript.currentCollState == CheckCharacterCollisions.charCollStates.touchedTop){
			baseScript.setAnimState(Marine_Base.animStates.isSquashed);
		} else {
			baseScript.setAnimState(Marine_Base.animStates.isDead);
		}
	}

	public override void onDeactivate(){

	}
} //End of class
