/*
 * Loops the scientist's disk throwing while this state is active. Each round waits a random
 * interval, plays the throw animation and sound, and spawns a disc from the "bullets" pool above
 * him. After half that interval he returns to waiting and the next round starts. onDeactivate
 * stops both coroutines, ending the loop.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class State_Scientist_isThrowingDisks : FSM_GameState
{
	//private
	private Scientist_Base 							baseScript;

	void Awake () 
	{
			baseScript 								= transform.parent.parent.GetComponent<Scientist_Base>();
	}
	
	public override void onActivate()
	{
		baseScript.setAnimState(Scientist_Base.animStates.isWaiting);


		//start throwing disks
		StartCoroutine(startThrowingDisks());
	}
	
	public override void onDeactivate()
	{
		StopAllCoroutines();
	}

	IEnumerator startThrowingDisks()
	{
		//wait a certain amout of time
		float waitingTime 											= Random.Range(baseScript.diskThrowRateMin, baseScript.diskThrowRateMax);

		//HANDLE SPEED-UP POWERUP
		if(LevelManager.Instance.harryCtrlScript.speedUpPowerupIsOn == true)
		{
			// With the speed-up power-up, a 2-second draw becomes 0.5 seconds, and the return to
			// waiting below shrinks with it.
			waitingTime /= 4f;
		}

		yield return new WaitForSeconds(waitingTime);


		baseScript.setAnimState(Scientist_Base.animStates.isThrowing);

		//play SFX
		SoundManager.Instance.playSoundSFX(baseScript.cupThrowSFX);


		//spawn bullet
		Transform   											bulletPrefab   		= PoolManager.Pools["bullets"].prefabs["bullet_Disc"];
		DiscBehavioiur                  						bulletScript	= PoolManager.Pools["bullets"].Spawn(bulletPrefab, new Vector3(transform.position.x, transform.position.y + 20f, transform.position.z),
			                                                      															Quaternion.identity).GetComponent<DiscBehavioiur>();
		
		// Pooled discs are reused, so each spawned disc is initialized again.
		bulletScript.initialize();

		// For example, a 2-second wait gives a throw at 2 s and the waiting clip at 3 s, before
		// the next random draw begins.
		StartCoroutine(returnToWaitingClipAfter(waitingTime/ 2f));
	}

	IEnumerator returnToWaitingClipAfter(float waitingTime)
	{
		yield return new WaitForSeconds(waitingTime);

		baseScript.setAnimState(Scientist_Base.animStates.isWaiting);

		StartCoroutine(startThrowingDisks());

	}
}
