/*
 * Placeholder scientist state whose hooks are all empty.
 */
using UnityEngine;




public class State_Scientist_isAcidDude : FSM_GameState {

	void Awake(){

	}

	public override void onActivate (){
		
	}
	
	public override void onDeactivate (){
		
	}
}
