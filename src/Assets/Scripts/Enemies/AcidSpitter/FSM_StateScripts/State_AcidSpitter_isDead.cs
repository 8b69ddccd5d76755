/*
 * Acid spitter death state, whose activation only runs the shared dead-state setup.
 */
using UnityEngine;

public class State_AcidSpitter_isDead : State_GEN_enemyIsDead {
	
	public override void onActivate() {
		base.onActivate();
	}
	
	public override void onDeactivate() {
	}
}
