/*
 * Resets a spider for reuse. It restores energy, clears the tongue and scientist links, resets the
 * fall speed and gravity, tags the collider as an enemy and blacks out the sprite.
 */
using UnityEngine;

public class State_Spider_init : FSM_GameState
{
	FSM_StateManager fsmManager;
	EnemyMain_Settings_Spider mainScript;
	EnemyMain_Move_Spider moveScript;


	public State_Spider_init()
	{

	}


	void Awake ()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Spider>();
	}



	public override void onActivate ()
	{
		mainScript.currentEnergyLevel = mainScript.energyLevel;
		mainScript.tongueIsOut = false;
		mainScript.tongueScript = null;
		mainScript.caughtScientist = null;
		moveScript.currentYSpeed = 0;
		moveScript.currentDroppingGravity = mainScript.droppingSpeed;

		mainScript.colliderObj.tag = "enemy";

		mainScript.animator.Sprite.color = new Color(0f, 0f, 0f, 1f);

		// Switching inside onActivate means this state is passed through within a single call.
		fsmManager.changeState<State_Spider_isSpawning>();
	}


	public override void onDeactivate ()
	{

	}
}
