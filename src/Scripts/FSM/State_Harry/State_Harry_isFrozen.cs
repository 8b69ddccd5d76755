/*
 * Keeps Harry frozen until he breaks out or the level's freeze ends. While active, the normal
 * animator is hidden behind a freeze sprite. Every release of the fire key or of the device's
 * first action spawns an ice effect and counts toward escaping. On the tenth counted release, or
 * once LevelManager clears freezeIsOn, it returns to idle with aim. Leaving restores the animator,
 * re-enables single shots and sends the fire-release call.
 */
using UnityEngine;
using PathologicalGames;

public class State_Harry_isFrozen : FSM_GameState {
	
	private FSM_StateManager fsmManager;
	
	private HarryController harryCtrlScript;

	int iceShootCounter = 0;
	
	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
	}
	
	void Update () {
		if (!LevelManager.Instance.freezeIsOn) {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
		}

		if (Input.GetKeyUp(harryCtrlScript.inputScript.fire))
		{
			callShootIce();
		}

		// Keyboard and device releases are counted separately, so both in one frame add two.
		if (harryCtrlScript.inputScript.inputDevice != null) {
			if (harryCtrlScript.inputScript.inputDevice.Action1.WasReleased) {
				callShootIce();
			}
		}
	}

	void callShootIce () {
		iceShootCounter ++;
		Vector3 newPos = new Vector3(harryCtrlScript.transform.position.x, harryCtrlScript.transform.position.y + 100, harryCtrlScript.transform.position.z);
		PoolManager.Pools["effects"].Spawn(harryCtrlScript.harryFreezeShootEffect, newPos, Quaternion.identity);

		if (iceShootCounter >= 10f) {
			fsmManager.changeState<State_Harry_isIdleWithAim>();
		}
	}

	public override void onActivate () {
		// Reset on every entry, so releases from an earlier freeze never carry over.
		iceShootCounter = 0;
		harryCtrlScript.currentMainAnimator.gameObject.SetActive(false);
		harryCtrlScript.harryFreezeSprite.gameObject.SetActive(true);

		harryCtrlScript.triggerScript.deleteRailGun();
		harryCtrlScript.triggerScript.deleteGatlingIdleSound();
	}
	
	public override void onDeactivate () {
		harryCtrlScript.triggerScript.canShootSingleBullets = true;

		harryCtrlScript.inputScript.fireIsDown = false;

		harryCtrlScript.currentMainAnimator.gameObject.SetActive(true);
		harryCtrlScript.harryFreezeSprite.gameObject.SetActive(false);
		harryCtrlScript.inputScript.callFireTriggerIsUp();

		Vector3 newPos = new Vector3(harryCtrlScript.transform.position.x, harryCtrlScript.transform.position.y + 100, harryCtrlScript.transform.position.z);
		PoolManager.Pools["effects"].Spawn(harryCtrlScript.harryUnfreezeEffect, newPos, Quaternion.identity);
	}
}
