/*
 * While fire is held and a direction key is down, it moves Harry and keeps firing each frame. When
 * both direction keys are released it hands off to the shooting state; when fire is released it
 * releases the trigger and hands off to the walking state.
 */
using UnityEngine;
using PathologicalGames;

public class State_Harry_isShootingAndRunning : FSM_GameState {
	
	private FSM_StateManager fsmManager;
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
    private TriggerAmmo triggerScript;

	void Awake() {
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		harryCtrlScript = transform.parent.parent.GetComponent<HarryController>();
		harryMoveScript = transform.parent.parent.GetComponent<HarryMovement>();
        triggerScript = harryCtrlScript.transform.GetComponentInChildren<TriggerAmmo>();
	}

    void callWalkingState() {
        // The trigger is released only on this exit; the switch to shooting keeps it held.
        triggerScript.releaseFireInit();
        fsmManager.changeState<State_Harry_isWalking>();
    }

	void callShootingState() {
		fsmManager.changeState<State_Harry_isShooting>();
	}

	void callIdleState() {
		fsmManager.changeState<State_Harry_isIdle>();
	}

    void Update()
    {

        // Right is checked after left, so with both keys down Harry ends up moving and facing
        // right.
        if (harryCtrlScript.inputScript.leftKeyIsDown)
        {
            harryMoveScript.moveDirection = new Vector3(-1, 0, 0);
            harryCtrlScript.setSpriteDirection(-1);
        }

        if (harryCtrlScript.inputScript.rightKeyIsDown)
        {
            harryMoveScript.moveDirection = new Vector3(1, 0, 0);
            harryCtrlScript.setSpriteDirection(1);
        }

        if (!harryCtrlScript.inputScript.leftKeyIsDown && !harryCtrlScript.inputScript.rightKeyIsDown)
        {
            // The state change is requested, but the rest of this frame still runs, so Harry moves
            // and fires once more.
            callShootingState();
        }

        harryMoveScript.moveCharacter(1);
        triggerScript.fireInit();

        // If the keys and fire are released in the same frame, shooting and then walking are both
        // requested, with walking last.
        if (harryCtrlScript.inputScript.fireIsDown == false)
        {
            callWalkingState();
        }

        

    }

    public override void onActivate()
    {
        // Horizontal speed is taken from the walking speed when the state starts.
        harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
        harryCtrlScript.playMove();
        harryCtrlScript.harryIsMoving = true;
        harryCtrlScript.harryIsAnimated = false;
    }

    public override void onDeactivate()
    {
        harryCtrlScript.harryIsMoving = false;
        harryCtrlScript.harryIsFiring = false;
    }
}
