/*
 * Finishes a spider by playing the explode clip, whose completion despawns it, and marks it dead.
 * A scientist still caught is returned to its original parent and set dropping before the tongue
 * is removed; the spider is then turned to a fixed rotation and its collider object deactivated.
 */
using UnityEngine;

public class State_Spider_isSquashed : FSM_GameState
{
	private EnemyMain_Settings_Spider mainScript;
	private EnemyMain_Move_Spider moveScript;
	
	//---------- INITIALIZATION ---------------
	
	void Awake ()
	{
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider> ();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Spider> ();
	}

	public override void onActivate(){
		mainScript.setAnimState (EnemyMain_Settings_Spider.animStates.isSquashed);
		mainScript.isDead = true;
		if (mainScript.caughtScientist != null) {
			mainScript.caughtScientist.transform.parent = mainScript.caughtScientist.origParentTrans;
			mainScript.caughtScientist.fsmManager.changeState<State_Scientist_isDropping>();
			mainScript.deleteTongue ();
		}
		moveScript.transform.rotation = Quaternion.Euler(new Vector3(0,90,0));
		mainScript.colliderObj.SetActive (false);
	}
	
	public override void onDeactivate(){
		//not used
	}

	//--------------------------------------------
}
