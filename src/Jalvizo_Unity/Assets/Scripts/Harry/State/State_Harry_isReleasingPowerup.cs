/*
 * FSM state that releases Harry's stored powerup. On entry, each matching powerup type plays its
 * sound, starts invincibility and either calls callPowerup at once or schedules it through a short
 * delay coroutine. The state then plays a release clip, and the completion handler for that clip
 * clears the pickup flag and moves to idle-with-aim. While the state is active, Update lets the
 * player keep walking. Awake expects this object to sit under the FSM manager, which in turn sits
 * under Harry's root object.
 */
using UnityEngine;
using System.Collections;

public class State_Harry_isReleasingPowerup : FSM_GameState
{
    private FSM_StateManager fsmManager;
    private HarryController harryCtrlScript;
    private HarryMovement harryMoveScript;
	
	//=================================================================================================================
	void Awake()
	{
		// The state manager is on the parent, and the controller and movement scripts are on the
		// grandparent. A different hierarchy leaves these fields null.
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
            // When both keys are held, both branches run in order. The right branch sets the final
            // facing, and moveCharacter is called twice in that frame.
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
        if (harryCtrlScript.currentPowerup == HarryController.powerupTypes.bubble)
        {
            // Each check below compares against currentPowerup as it is at activation. Only one of
            // them matches, and it is the one that starts that powerup's coroutines.
            SoundManager.Instance.playSoundSFX(harryCtrlScript.audioRocketsPowerup, false, 0f, new Vector3(0f, 0f, 0f));
            StartCoroutine(harryCtrlScript.turnHarryInvincible(SettingsManager.Instance.harryEnemyHitInvincibleTime, SettingsManager.Instance.harryEnemyHitInvincRateMin, SettingsManager.Instance.harryEnemyHitInvincRateMax));
            // Bubble fires after 0.05 seconds, rockets after 0.2 and freeze after 0.165, while
            // speedUp calls the powerup immediately.
            StartCoroutine(callBubbleAfter(0.05f));
        }
        if (harryCtrlScript.currentPowerup == HarryController.powerupTypes.rockets)
        {
            SoundManager.Instance.playSoundSFX(harryCtrlScript.audioRocketsPowerup, false, 0f, new Vector3(0f, 0f, 0f));
            StartCoroutine(harryCtrlScript.turnHarryInvincible(SettingsManager.Instance.harryEnemyHitInvincibleTime, SettingsManager.Instance.harryEnemyHitInvincRateMin, SettingsManager.Instance.harryEnemyHitInvincRateMax));
            StartCoroutine(callRocketsAfter(0.2f));
        }
        if (harryCtrlScript.currentPowerup == HarryController.powerupTypes.freeze)
        {
            // Freeze sets the invincible flag directly instead of starting the timed invincibility
            // coroutine. No sound plays here, because FreezeGrenadeBehaviour.initialize plays the
            // grenade's own sound.
            harryCtrlScript.harryIsInvincible = true;
            StartCoroutine(callFreezeGrenadeAfter(0.165f));
        }
        if (harryCtrlScript.currentPowerup == HarryController.powerupTypes.speedUp)
        {
            SoundManager.Instance.playSoundSFX(harryCtrlScript.audioSpeedPowerup, false, 0f, new Vector3(0f, 0f, 0f));
            // For speedUp, invincibility lasts for the whole speed-up duration instead of the
            // hit-invincibility time.
            StartCoroutine(harryCtrlScript.turnHarryInvincible(SettingsManager.Instance.speedUpDurationTotal, SettingsManager.Instance.harryEnemyHitInvincRateMin, SettingsManager.Instance.harryEnemyHitInvincRateMax));
            harryCtrlScript.callPowerup();          
        }

        //play correct animation
        switch(harryCtrlScript.currentPowerup)
        {
            case HarryController.powerupTypes.freeze: SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "PowerUp_Ice"); break;
            case HarryController.powerupTypes.rockets: SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "PowerUp_Rockets"); break;
            case HarryController.powerupTypes.speedUp: SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "PowerUp_SlowMo"); break;
            // Bubble reuses the ice clip, so freeze and bubble look the same during the release.
            case HarryController.powerupTypes.bubble: SpriteHelper.playClip(harryCtrlScript.currentMainAnimator, "PowerUp_Ice"); break;
        }
        // This assignment replaces any earlier handler on the shared main animator. Leaving the
        // state therefore depends on the clip chosen above finishing.
        harryCtrlScript.currentMainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
        {
            harryCtrlScript.harryIsInPickupState = false;
            fsmManager.changeState<State_Harry_isIdleWithAim>();
        };       
    }

    //=================================================================================================================
    IEnumerator callspeedUpAfter(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);

        harryCtrlScript.callPowerup();
    }

    //=================================================================================================================
    IEnumerator callFreezeGrenadeAfter(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);

        // The grenade spawns 60 units ahead in the facing direction and 200 units up. For example,
        // Harry at x 500 with a sprite scale x of -1 gives a spawn x of 440.
        Vector3 spawnPos = new Vector3(harryCtrlScript.transform.position.x + 60f * harryCtrlScript.currentMainAnimator.Sprite.scale.x, harryCtrlScript.transform.position.y + 200f, harryCtrlScript.transform.position.z);
        GameObject freezeGrenadeInstance = PathologicalGames.PoolManager.Pools["powerups"].Spawn(SettingsManager.Instance.freezeGrenadeTransPrefab, spawnPos, Quaternion.identity).gameObject;
        FreezeGrenadeBehaviour freezeGrenadeScript = freezeGrenadeInstance.GetComponent<FreezeGrenadeBehaviour>();
        // The controller is passed along so the grenade can call turnSpeedUpOFF and callPowerup on
        // the same Harry when it explodes.
        freezeGrenadeScript.initialize(harryCtrlScript);
    }

    //=================================================================================================================
    IEnumerator callBubbleAfter(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);

        // This state is entered here only with bubble selected, so the check is true only if
        // currentPowerup changed to speedUp during the wait. In that case speed-up is ended before
        // the powerup fires.
        if (harryCtrlScript.currentPowerup == HarryController.powerupTypes.speedUp)
        {
            harryCtrlScript.turnSpeedUpOFF();
        }
        harryCtrlScript.callPowerup();
    }

    //=================================================================================================================
    IEnumerator callRocketsAfter(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);

        // As in the bubble path, this branch runs only if the powerup became speedUp during the
        // 0.2-second delay.
        if (harryCtrlScript.currentPowerup == HarryController.powerupTypes.speedUp)
        {
            harryCtrlScript.turnSpeedUpOFF();
        }
        harryCtrlScript.callPowerup();
    }

    //=================================================================================================================
    public override void onDeactivate()
    {
        // Clears the pickup flag on exit as well, in case the state is left before the release
        // clip completes.
        harryCtrlScript.harryIsInPickupState = false;
    }
}
