/*
 * Holds the spider idle, or chomping if the tongue is out, for a random time between minStopTime
 * and maxStopTime. It then picks a random direction and walks. It enters the frozen state whenever
 * the freeze flag is on.
 */
using UnityEngine;

public class State_Spider_isStopping : FSM_GameState
{
	FSM_StateManager fsmManager;
	EnemyMain_Settings_Spider mainScript;
	EnemyMain_Move_Spider moveScript;

	float currentStopTime;
	float stopStartTime;



	public State_Spider_isStopping()
	{

	}


	void Awake ()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider>();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Spider>();
	}


	void Update ()
	{
		if(LevelManager.Instance.freezeIsOn == true)
		{
			State_Spider_isStopping me = this;
			mainScript.unFrozenState = me;
			fsmManager.changeState<State_Spider_isFrozen>();
		}

		// Measured from the entry time: entering at 10 s with 1.2 s chosen leaves at 11.2 s.
		if(Time.time < stopStartTime + currentStopTime)
		{
		}
		else
		{
			moveScript.calcRandDirection();
			fsmManager.changeState<State_Spider_isWalking>();
		}
	}
	

	public override void onActivate ()
	{
		if(mainScript.tongueIsOut == true)
		{
			mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isChomping);
		}
		else
		{
			mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isIdle);
		}
		stopStartTime = Time.time;

		currentStopTime = Random.Range(moveScript.minStopTime, moveScript.maxStopTime);
	}


	public override void onDeactivate ()
	{

	}
}
