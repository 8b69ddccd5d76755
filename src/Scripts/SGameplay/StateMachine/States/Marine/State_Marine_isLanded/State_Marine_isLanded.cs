/*
 * On entry it only switches the marine to the landed clip; there is no update logic and nothing
 * happens on exit.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_Marine_isLanded : FSM_GameState {
	private Marine_Base baseScript;
	
	private void Awake(){
		baseScript = transform.parent.parent.GetComponent<Marine_Base>();
	}

	public override void onActivate(){
		baseScript.setAnimState(Marine_Base.animStates.isLanded);
	}
	
	public override void onDeactivate(){
		
	}
} //End of class
