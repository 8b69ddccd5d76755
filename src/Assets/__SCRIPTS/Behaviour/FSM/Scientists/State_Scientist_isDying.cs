/*
 * Scientist state that sets the scientist's animation to dying when it becomes active.
 */
using UnityEngine;

public class State_Scientist_isDying : FSM_GameState {
	
	private Scientist_Base baseScript;
	
	void Awake(){
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();

	}
	
	public override void onActivate (){
		baseScript.setAnimState(Scientist_Base.animStates.isDying);
	}
	
	public override void onDeactivate (){
		
	}
}
