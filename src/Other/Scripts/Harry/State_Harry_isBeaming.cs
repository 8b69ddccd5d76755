/*
 * Holds Harry in a beaming state. harryIsBeaming is set for exactly as long as the state is
 * active, and each frame moveCharacter is called with whatever the move methods last set. The call
 * methods start or stop horizontal movement and release the fire trigger, and none of them change
 * state.
 */
using UnityEngine;

public class State_Harry_isBeaming : FSM_GameState {

	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
    private TriggerAmmo triggerScript;

    void Awake()
	{
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
        triggerScript = harryCtrlScript.transform.GetComponentInChildren<TriggerAmmo>();
	}
	
	void Update() {
		harryMoveScript.moveCharacter(1);
		
	}

	/// <summary>
	/// Stopping zeroes the speed but keeps the last direction, and switches to the charge clip.
	/// </summary>
	void callMoveStop() {
		harryCtrlScript.harryIsMoving = false;
		harryMoveScript.currentXSpeed = 0;
		harryCtrlScript.playChargeClip();
	}

	void callFireIsUp() {
		triggerScript.releaseFireInit();
	}

	/// <summary>
	/// Left and right differ only in the direction sign, which also sets which way the sprite
	/// faces.
	/// </summary>
	void callMoveLeft() {
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryCtrlScript.harryIsMoving = true;
		harryMoveScript.moveDirection = new Vector3(-1, 0, 0);
		harryCtrlScript.playMove();
		harryCtrlScript.setSpriteDirection(-1);
	}

	void callMoveRight() {
		harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
		harryCtrlScript.harryIsMoving = true;
		harryMoveScript.moveDirection = new Vector3(1, 0, 0);
		harryCtrlScript.playMove();
		harryCtrlScript.setSpriteDirection(1);
	}

	public override void onActivate() {
		harryCtrlScript.harryIsBeaming = true;
	}
	
	public override void onDeactivate() {
		harryCtrlScript.harryIsBeaming = false;
	}
}
