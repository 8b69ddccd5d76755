/*
 * Skips the base Awake; a bullet bounce at zero energy triggers the player's acid death.
 */
using UnityEngine;

public class SwingEnemy : EnemyMain_Settings_Base {

	public override void Awake(){

	}

	public override void bounceOffBullet(Collider coll){

		if(currentEnergyLevel <= 0){
			LevelManager.Instance.harryCtrlScript.callAcidDeath();
		}
	}
}
