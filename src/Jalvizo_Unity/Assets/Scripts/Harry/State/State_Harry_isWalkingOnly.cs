/*
 * FSM state for plain walking. Each frame it first leaves for idle when the game is paused. It
 * then either switches to the against-wall state or applies the held direction and moves the
 * player. When no direction key is held, it requests idle-with-gun-down. On entry it sets the
 * walking speed, sets the vertical speed to gravity, starts the move animation and sets the moving
 * flag. On exit it clears the moving flag.
 */
using UnityEngine;

public class State_Harry_isWalkingOnly: FSM_GameState
{
    private FSM_StateManager fsmManager;
    private HarryController harryCtrlScript;
    private HarryMovement harryMoveScript;

    //=================================================================================================================
    void Awake()
    {
        // The state manager is on the parent, and the controller and movement scripts are on the
        // grandparent.
        fsmManager = base.transform.parent.GetComponent<FSM_StateManager>();
        harryCtrlScript = base.transform.parent.parent.GetComponent<HarryController>();
        harryMoveScript = base.transform.parent.parent.GetComponent<HarryMovement>();
    }

    //=================================================================================================================
    void Update()
    {
        //check pause
        if (SettingsManager.Instance.pauseIsOn)
        {
            // The direction is zeroed so idle does not inherit a walking direction. There is no
            // return, so the wall check and a moveCharacter call with zero direction still run in
            // the same frame.
            harryMoveScript.moveDirection = Vector3.zero;
            fsmManager.changeState<State_Harry_isIdle>();
        }

        //check wall
        if (harryMoveScript.isAgainstWallBool)
        {
            fsmManager.changeState<State_Harry_isAgainstWall>();
        }
        else
        {
            //check walk status
            if (harryCtrlScript.inputScript.leftKeyIsDown)
            {
                harryMoveScript.moveDirection = new Vector3(-1f, 0f, 0f);
                harryCtrlScript.setSpriteDirection(-1f);
            }
            // This check comes after the left one, so holding both keys leaves the player facing
            // and moving right.
            if (harryCtrlScript.inputScript.rightKeyIsDown)
            {
                harryMoveScript.moveDirection = new Vector3(1f, 0f, 0f);
                harryCtrlScript.setSpriteDirection(1f);
            }
            // The state switch is requested here, but moveCharacter below still runs once more
            // this frame with the last direction.
            if (!harryCtrlScript.inputScript.leftKeyIsDown && !harryCtrlScript.inputScript.rightKeyIsDown)
            {
                callAimAndIdleState();
            }

            //move
            harryMoveScript.moveCharacter(1f);
        }
    }

    //=================================================================================================================
    void callAimAndIdleState()
    {
        fsmManager.changeState<State_Harry_isIdleWithGunDown>();
    }

    //=================================================================================================================
    void callIdleState()
    {
        fsmManager.changeState<State_Harry_isIdle>();
    }

    //=================================================================================================================
    public override void onActivate()
    {
        //set speed
        harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();
        // The vertical speed starts at the gravity value each time walking begins.
        harryMoveScript.currentYSpeed = harryMoveScript.gravity;
        //play correct animation
        harryCtrlScript.playMove();
        // harryIsAnimated is cleared on entry, and only harryIsMoving is reset on exit.
        harryCtrlScript.harryIsMoving = true;
        harryCtrlScript.harryIsAnimated = false;
    }
    //=================================================================================================================
    public override void onDeactivate()
    {
        // Only the moving flag is cleared on exit.
        harryCtrlScript.harryIsMoving = false;
    }
}
