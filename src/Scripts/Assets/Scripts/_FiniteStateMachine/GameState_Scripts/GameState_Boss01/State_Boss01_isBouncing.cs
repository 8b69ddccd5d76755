/*
 * Boss version of the blob bouncing state: activation restarts the Bounce clip from frame 0, and a
 * freeze records this state for resuming before it switches to the frozen state.
 */
using UnityEngine;

public class State_Boss01_isBouncing : State_Blob_isBouncing {

	Enemy_BouncingBlob_Boss_01 bossScript;

	public override void Awake() {
		base.Awake();
		bossScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Boss_01>();
	}

	public override void setToFreeze() {
		if(LevelManager.Instance.freezeIsOn) {
			bossScript.unFrozenState = this;
			fsmManager.changeState<State_Boss01_isFrozen>();
		}
	}

	public override void onActivate() {
		base.onActivate();
		// play the change state anim and then go on
		bossScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isBouncing);
		bossScript.animator.PlayFromFrame(0);
	}

	public override void onDeactivate () {
		base.onDeactivate();
	}
}
