/*
 * FSM state that triggers the punish powers and immediately moves on. On entry it sets the walking
 * speed, calls callPunishPowers on the controller and switches straight to idle-with-aim. Because
 * of that switch, the walking input in Update only matters while the state is still the active
 * one. Awake resolves the state manager from the parent and Harry's scripts from the grandparent,
 * so the object hierarchy must follow that layout.
 */
using UnityEngine;
using System.Collections;

public class State_Harry_isReleasingPunish : FSM_GameState
{
    private FSM_StateManager fsmManager;
    private HarryController harryCtrlScript;
    private HarryMovement harryMoveScript;

    //=================================================================================================================
    void Awake()
    {
        // The state manager is on the parent, and the controller and movement scripts are on the
        // grandparent of this state object.
        fsmManager = base.transform.parent.GetComponent<FSM_StateManager>();
        harryCtrlScript = base.transform.parent.parent.GetComponent<HarryController>();
        harryMoveScript = base.transform.parent.parent.GetComponent<HarryMovement>();
    }

    //=================================================================================================================
    void Update()
    {
        //check walk status
        if (harryCtrlScript.inputScript.leftKeyIsDown)
        {
            // The left and right checks are independent, so holding both keys moves the player
            // twice and leaves him facing right.
            harryMoveScript.moveDirection = new Vector3(-1f, 0f, 0f);
            harryCtrlScript.setSpriteDirection(-1f);
            harryMoveScript.moveCharacter(1f);
        }
        if (harryCtrlScript.inputScript.rightKeyIsDown)
        {
            harryMoveScript.moveDirection = new Vector3(1f, 0f, 0f);
            harryCtrlScript.setSpriteDirection(1f);
            harryMoveScript.moveCharacter(1f);
        }
    }

    //=================================================================================================================
    public override void onActivate()
    {
        //set speed
        harryMoveScript.currentXSpeed = harryMoveScript.getCurrentWalkingSpeed();

        //check powerup
        harryCtrlScript.callPunishPowers();

        // The state changes inside onActivate, so onDeactivate runs almost immediately and clears
        // the pickup flag right after the punish powers are called.
        fsmManager.changeState<State_Harry_isIdleWithAim>();
    }

    //=================================================================================================================
    IEnumerator callFreezeGrenadeAfter(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);

        Vector3 spawnPos = new Vector3(harryCtrlScript.transform.position.x + 60f * harryCtrlScript.currentMainAnimator.Sprite.scale.x, harryCtrlScript.transform.position.y + 200f, harryCtrlScript.transform.position.z);
        GameObject freezeGrenadeInstance = PathologicalGames.PoolManager.Pools["powerups"].Spawn(SettingsManager.Instance.freezeGrenadeTransPrefab, spawnPos, Quaternion.identity).gameObject;
        FreezeGrenadeBehaviour freezeGrenadeScript = freezeGrenadeInstance.GetComponent<FreezeGrenadeBehaviour>();
        freezeGrenadeScript.initialize(harryCtrlScript);
    }

    //=================================================================================================================
    public override void onDeactivate()
    {
        // Ensures the pickup flag is reset however the state is left.
        harryCtrlScript.harryIsInPickupState = false;
    }

}
