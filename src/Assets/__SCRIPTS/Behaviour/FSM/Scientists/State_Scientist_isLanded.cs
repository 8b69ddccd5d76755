/*
 * Scientist state that turns the shadow back on and plays the landed animation.
 */
using UnityEngine;

public class State_Scientist_isLanded : FSM_GameState {
	
	private Scientist_Base baseScript;
	
	void Awake(){
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
	}
	
	public override void onActivate (){
		baseScript.shadowObj.SetActive(true);
		baseScript.setAnimState(Scientist_Base.animStates.isLanded);
	}
	
	public override void onDeactivate (){
		
	}
}
