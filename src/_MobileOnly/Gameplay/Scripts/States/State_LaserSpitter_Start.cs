/*
 * Resets a laser spitter when its state machine enters the start state, then moves straight on to
 * flying in from the portal. onActivate restores full energy, clears the dead and shooting flags,
 * swaps the freeze sprite for the normal one, re-enables the collider, starts the looping flying
 * sound and changes state at once.
 */
using UnityEngine;
using System.Collections;

public class State_LaserSpitter_Start : FSM_GameState
{
	
	private EnemyMain_Settings_LaserSpitter enemyScript;
	private FSM_StateManager fsmManager;
	
	//---------- INITIALIZATION ---------------
	
	void Awake ()
	{
		// The state object sits two levels below the enemy root, with the state manager as its
		// parent.
		enemyScript = transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_LaserSpitter>();
		fsmManager = transform.parent.GetComponent<FSM_StateManager> ();
	}

	public override void onActivate(){
		enemyScript.isDead = false;
		enemyScript.isShooting = false;
		enemyScript.currentEnergyLevel = enemyScript.energyLevel;
		enemyScript.freezeAnimator.gameObject.SetActive(false);
		enemyScript.moveScript.hoverAnimClip.enabled=true;
		enemyScript.animator.gameObject.SetActive(true);
		enemyScript.colliderObj.SetActive(true);
		enemyScript.colliderObj.GetComponent<Collider>().enabled=true;
		enemyScript.animator.Sprite.color = new Color(0.0f,0.0f,0.0f,1.0f);
		enemyScript.playIdleAnim ();
		enemyScript.spawnScript.gameObject.SetActive(false);
		enemyScript.currentFlyingSFX = SoundManager.Instance.playSoundSFX(enemyScript.laserFlyingIdleSFX,true,0.0f,enemyScript.transform.position);
		fsmManager.changeState<State_LaserSpitter_moveInFromPortal> ();
	}
	
	IEnumerator moveInFromPortalAfter(){
		yield return new WaitForSeconds(enemyScript.creationCounter*0.5f);
		fsmManager.changeState<State_LaserSpitter_moveInFromPortal> ();
	}

	public override void onDeactivate(){
		//not used
	}
	
	//--------------------------------------------
}
