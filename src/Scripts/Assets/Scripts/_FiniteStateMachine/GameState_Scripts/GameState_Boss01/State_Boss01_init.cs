/*
 * Starting boss state built on the blob init state: activation picks a new attack bounce target,
 * hides the vomit sprites, resets the bounce counter and plays Bounce, and a freeze stores the
 * vertical speed and gravity.
 */
using UnityEngine;

public class State_Boss01_init : State_Blob_init {

	Enemy_BouncingBlob_Boss_01 bossScript;

	public override void Awake() {
		base.Awake();
		bossScript = transform.parent.parent.GetComponent<Enemy_BouncingBlob_Boss_01>();
	}

	public override void setToFreeze() {
		if(LevelManager.Instance.freezeIsOn) {
			bossScript.hadBeenFrozen = true;
			frozenAtCurrentYSpeed = bossScript.currentYSpeed;
			frozenAtCurrentGravity = bossScript.currentGravity;
			bossScript.unFrozenState = this;
			fsmManager.changeState<State_Boss01_isFrozen>();
		}
	}

	public override void onActivate() {
		base.onActivate();
		// get a new amount of attack bounces
		bossScript.attackAfterNBounces = Random.Range(bossScript.attackAfterNBouncesMin, bossScript.attackAfterNBouncesMax);
		// reset all attack and anim states
        bossScript.vomitBeam.gameObject.SetActive(false);
		bossScript.vomitContact.gameObject.SetActive(false);
		bossScript.bounceCounter = 0;
		bossScript.setAnimState(Enemy_BouncingBlob_Boss_01.animStates.isBouncing);
	}

	public override void onDeactivate () {

	}
}
