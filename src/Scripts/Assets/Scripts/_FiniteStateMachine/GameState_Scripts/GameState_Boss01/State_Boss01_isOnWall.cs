/*
 * Holds the boss on a wall: activation clears isBouncing to stop movement and plays the wall clip,
 * and after a random delay the bouncing state resumes. Leaving clears isExhausted and restarts its
 * timer, so the boss cannot cling again at once.
 */
using UnityEngine;
using System.Collections;

public class State_Boss01_isOnWall : FSM_GameState  {

	Enemy_BouncingBlob_Boss_01 bossScript;

	void Awake () {
		bossScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Boss_01>();
	}

	public override void onActivate() {
		bossScript.isBouncing = false;
		bossScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isOnWall);
		StartCoroutine(startBouncingAfter());
	}

	public override void onDeactivate() {
		bossScript.isExhausted = false;
		StartCoroutine(bossScript.turnOnExhaustedAfter());
	}

    IEnumerator startBouncingAfter() {

        float randTime = Random.Range(bossScript.releaseFromWallAfterMin, bossScript.releaseFromWallAfterMax);
        yield return new WaitForSeconds(randTime);
		bossScript.isBouncing = true;
		bossScript.fsmManager.changeState<State_Boss01_isBouncing>();
    }
}
