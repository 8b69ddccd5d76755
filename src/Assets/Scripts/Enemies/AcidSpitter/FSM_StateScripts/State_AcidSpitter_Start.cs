/*
 * Resets an acid spitter when it enters its first state: it shows the normal sprite, clears the
 * dead and shooting flags, refills energy to energyLevel and re-enables the collider, then
 * switches at once to the portal move-in state.
 */
using UnityEngine;

public class State_AcidSpitter_Start : FSM_GameState {
	private EnemyMain_Settings_AcidSpitter  enemyScript;
    private FSM_StateManager fsmManager;
	
	void Awake () {
		enemyScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_AcidSpitter>();
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
	}
	
	public override void onActivate () {
		enemyScript.freezeAnimator.gameObject.SetActive(false);
		enemyScript.animator.gameObject.SetActive(true);
		
		enemyScript.isDead = false;
		enemyScript.isShooting = false;

		// Energy is refilled here because the frozen state halves it.
		enemyScript.currentEnergyLevel = enemyScript.energyLevel;

		enemyScript.colliderObj.SetActive(true);
		enemyScript.colliderObj.GetComponent<Collider>().enabled = true;

        enemyScript.animator.Sprite.color = new Color(0,0,0,1.0f); // show in case it has been frozen
        enemyScript.playIdleAnim();
		fsmManager.changeState<State_AcidSpitter_moveInFromPortal>();
	}

	public override void onDeactivate () {

	}
}
