/*
 * FSM state that brings a downed Harry back when entered. It restores full health, resets the
 * health tanks to the endless lives total, swaps the death body back to the main body and
 * re-enables the collider, input and single-bullet firing. It then grants two seconds of flashing
 * invincibility and plays the Stretch clip, whose completion handler moves to idle-with-aim. This
 * state undoes what State_Harry_isWaitingToBeRevived set on entry. Its onDeactivate is empty.
 */
using UnityEngine;
using System;

public class State_Harry_isRespawning : FSM_GameState
{
    private HarryController harryCtrlScript;
    //=================================================================================================================
    void Awake()
    {
        // The controller is looked up on the grandparent of this state object.
        harryCtrlScript = base.transform.parent.parent.GetComponent<HarryController>();
    }

    //=================================================================================================================
    public override void onActivate()
    {
        respawnHarry();
    }

    //=================================================================================================================
    void respawnHarry()
    {
        SoundManager.Instance.playSoundSFX(harryCtrlScript.audioHarryReviveSFX, false, 0f, new Vector3(0f, 0f, 0f));
        //reset stats
        harryCtrlScript.harryHealthLevel = 1f;
        // Health tanks are refilled from the endless lives total, cast to int.
        GameManager.Instance.totalHealthTanks = (int)EndlessManager.Instance.livesTotal;
        UIManager.Instance.setHarryHealth(harryCtrlScript, 1f);
        // Clears the recorded collision contact so no contact state from before the knockout
        // carries into the revived player's movement.
        harryCtrlScript.moveScript.charCollScript.currentCollState = CheckCharacterCollisions.charCollStates.touchedNone;

        //show effect
        PathologicalGames.PoolManager.Pools["effects"].Spawn(harryCtrlScript.respawnEffect, harryCtrlScript.transform.position, Quaternion.identity);

        //switch bodies
        harryCtrlScript.currentMainAnimator.gameObject.SetActive(true);
        // Reverses the body swap from the waiting state, where the death animator was shown and
        // the main body hidden.
        harryCtrlScript.currentDeathAnimator.gameObject.SetActive(false);
        // The waiting state turned the main collider off, so it is re-enabled here to make Harry
        // collide again.
        harryCtrlScript.gameObject.GetComponent<Collider>().enabled = true;

        //new states
        harryCtrlScript.harryIsGameOver = false;
        // Restores firing and clears the flags the waiting state and earlier pickups may have set.
        harryCtrlScript.inputScript.canFire = true;
        harryCtrlScript.harryIsInPickupState = false;
        harryCtrlScript.harryIsAnimated = false;
        harryCtrlScript.triggerScript.canShootSingleBullets = true;
        // Grants two seconds of invincibility. The values 0.5 and 0.08 fill the rate-min and
        // rate-max arguments, which other callers pass from settings.
        StartCoroutine(harryCtrlScript.turnHarryInvincible(2f, 0.5f, 0.08f));

        //play correct animation
        SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "Stretch");
        Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> onComplete = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
        {
            harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithAim>();
        };
        // The Stretch clip must finish before control returns to the idle-with-aim state.
        harryCtrlScript.currentMainAnimator.AnimationCompleted = onComplete;
    }


    //=================================================================================================================
    public override void onDeactivate()
    {

    }
}
