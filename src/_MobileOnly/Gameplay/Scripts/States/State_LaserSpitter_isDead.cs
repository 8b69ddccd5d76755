/*
 * Uses the shared death state, then stops the spline mover following Harry.
 */
using UnityEngine;

public class State_LaserSpitter_isDead : State_GEN_enemyIsDead
{
	
	public override void onActivate(){
		base.onActivate();
		moveScript.splineMover.followHarry = false;
	}



	public override void onDeactivate(){
		//not used
	}


}
