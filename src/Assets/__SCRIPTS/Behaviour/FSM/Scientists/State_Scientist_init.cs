/*
 * Starting state for a scientist: in foreground spawn mode it claims a free target and moves on to
 * running toward it. In any other mode, or when no target is free, it stays here.
 */
using UnityEngine;

public class State_Scientist_init : FSM_GameState {

	private Scientist_Base baseScript;
	private FSM_StateManager fsmManager;

	void Awake(){
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
	}
		
	public override void onActivate (){

		if(baseScript.currentSpawnMode == Scientist_Base.spawnModes.foreground){

			ScientistTarget tongueTargetScript = baseScript.getEmptyTarget();
			if(tongueTargetScript != null){
				// Before running, the target is flagged as found by a scientist.
				tongueTargetScript.targetFoundByScientist = true;
				fsmManager.changeState<State_Scientist_isRunningToTarget>();
			}
		}
	}
	
	public override void onDeactivate (){
		
	}
}
