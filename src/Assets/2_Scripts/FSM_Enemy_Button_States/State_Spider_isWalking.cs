/*
 * Walks the spider each frame by calling animateAlongPath. When freezing is on it hands off to the
 * frozen state, first recording itself as the state to return to.
 */
using UnityEngine;
using System.Collections;

public class State_Spider_isWalking : FSM_GameState
{
	FSM_StateManager fsmManager;
	EnemyMain_Settings_Spider mainScript;
	EnemyMain_Move_Spider moveScript;

	bool canFreeze;


	public State_Spider_isWalking()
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
		if(LevelManager.Instance.freezeIsOn == true && canFreeze == true)
		{
			State_Spider_isWalking me = this;
			mainScript.unFrozenState = me;
			fsmManager.changeState<State_Spider_isFrozen>();
		}

		moveScript.animateAlongPath();
	}

	/// <summary>
	/// Makes the state ignore the freeze flag for a random 0 to 1 second after each entry, so
	/// spiders that enter walking together freeze at staggered times.
	/// </summary>
	IEnumerator canFreezeAfter()
	{
		canFreeze = false;

		yield return new WaitForSeconds(Random.Range(0.0f, 1.0f));

		canFreeze = true;
	}
	
	
	public override void onActivate ()
	{
		StartCoroutine(canFreezeAfter());


		if(mainScript.tongueIsOut == true)
		{
			mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isWalkChomping);
		}
		else
		{
			mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isWalking);
		}
		mainScript.colliderObj.SetActive(true);

		// Finds the curve param nearest the spider's current position and stores the leftover
		// offset. Walking then resumes from where the spider stands instead of snapping onto the
		// curve.
		moveScript.currentParam = moveScript.mainCurve.GetClosestPointParam(moveScript.transform.position, 10, 0, 1, 0.01f);

		Vector3 splinePoint = moveScript.mainCurve.GetPositionOnSpline(moveScript.currentParam);
		moveScript.offsetToCurve = moveScript.transform.position - splinePoint;
	}


	public override void onDeactivate ()
	{

	}
}
