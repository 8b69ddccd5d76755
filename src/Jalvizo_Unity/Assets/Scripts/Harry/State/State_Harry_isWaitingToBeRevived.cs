/*
 * FSM state for a downed Harry in endless mode. On entry it shows the death body, disables the
 * main collider, marks the player invincible and game-over, and then takes one of three branches.
 * In single player it slows time, pauses the waves and shows the win menu. When both players are
 * at zero health it does the same after stopping every revival countdown. Otherwise it runs a
 * shrinking revival countdown. During the countdown, kicks from the other player are counted
 * through the kickedHarry event, and enough kicks switch to the respawning state. A countdown that
 * reaches zero shows the win menu instead.
 */
using UnityEngine;
using System.Collections;
using System;

public class State_Harry_isWaitingToBeRevived : FSM_GameState
{
    private HarryController harryCtrlScript;
    private UIManager_endless uiScript;
    private EndlessWaves waveScript;

    /// <summary>
    /// Base countdown length in seconds, read once in Awake from EndlessManager.
    /// </summary>
    private int startCountdownAt;
    private int currentCountdownCounter;
    /// <summary>
    /// Number of kicks received during the current knockout. It is reset to zero on each
    /// activation.
    /// </summary>
    private int currentKickCounter;
    /// <summary>
    /// Number of times this state has been entered. Each entry shortens the next countdown.
    /// </summary>
    private int enabledCounter;

    /// <summary>
    /// Handle to the looping end-of-countdown beep. onDeactivate despawns it.
    /// </summary>
    private AudioSource currentPeepSFX;

    //=================================================================================================================
    void OnEnable()
    {
        // kickedHarry is accessed through the type name, so while this component is enabled it
        // hears every raise of the event, not only kicks aimed at this Harry.
        HarryController.kickedHarry += gotKicked;
    }

    //=================================================================================================================
    void OnDisable()
    {
        // Unsubscribing on disable stops the static event from calling into a disabled or
        // destroyed component.
        HarryController.kickedHarry -= gotKicked;
    }

    //=================================================================================================================
    void Awake()
    {
        //init component
        harryCtrlScript = base.transform.parent.parent.GetComponent<HarryController>();

        // Without an EndlessManager the countdown fields keep their default values of zero.
        if (EndlessManager.Instance != null)
        {
            enabledCounter = 0;

            // Requires a scene object named exactly "_UIManager_endless".
            uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
            startCountdownAt = EndlessManager.Instance.revivalCountdownSec;
            currentCountdownCounter = startCountdownAt;
        }
    }

    //=================================================================================================================
    void Update()
    {
        //check if kickable
        if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
        {
            // The revive button is shown only in two-player mode and only while the other Harry is
            // closer than minDistForReviveButton.
            if (harryCtrlScript.getDistToOtherHarry() < EndlessManager.Instance.minDistForReviveButton)
            {
                harryCtrlScript.reviveButtonSprite.gameObject.SetActive(true);
            }
            else
            {
                harryCtrlScript.reviveButtonSprite.gameObject.SetActive(false);
            }
        }
    }

    //=================================================================================================================
    void gotKicked()
    {
        //increase kicked counter
        currentKickCounter++;
        //check number
        if (currentKickCounter == EndlessManager.Instance.revivalPushesToRevive)
        {
            // Revival happens exactly on the Nth kick. For example, if revivalPushesToRevive is 5,
            // the fifth kick revives the player. The revive is credited to the other player, so a
            // downed player 1 increments player 2's numberOfRevives.
            if (harryCtrlScript.playerNumber == 1)
            {
                LevelManager.Instance.harryCtrlScript_2.numberOfRevives++;
            }
            if (harryCtrlScript.playerNumber == 2)
            {
                LevelManager.Instance.harryCtrlScript.numberOfRevives++;
            }
            harryCtrlScript.reviveButtonSprite.gameObject.SetActive(false);
            harryCtrlScript.fsmManager.changeState<State_Harry_isRespawning>();
        }
    }

    //=================================================================================================================
    public override void onActivate()
    {
        SoundManager.Instance.playSoundSFX(harryCtrlScript.audioHarryDiesV2, false, 0f, new Vector3(0f, 0f, 0f));
        waveScript = EndlessManager.Instance.GetComponent<EndlessWaves>();

        // Example: with a start of 10, a removal of 2 and enabledCounter at 3 (the fourth
        // knockout), the countdown is 10 - 6 = 4. That value is then clamped to at least
        // revivalCountdownMin and at most 100. Because enabledCounter is incremented afterwards,
        // the first knockout uses the full start value.
        currentCountdownCounter = Mathf.Clamp((startCountdownAt - EndlessManager.Instance.revivalCountdownRemove * enabledCounter), EndlessManager.Instance.revivalCountdownMin, 100);
        currentKickCounter = 0;
        enabledCounter++;

        //reaper
        if (GameManager.Instance.currentPlayers == GameManager.players.twoPlayer)
        {
            harryCtrlScript.reaperSpriteAnim.gameObject.SetActive(true);
            SpriteHelper.playClip(harryCtrlScript.reaperSpriteAnim, "Revive_Reaper_Spawn");
            // The spawn clip hands over to the idle clip. The handler then clears itself so the
            // idle clip finishing does not restart it.
            Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> onComplete = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
            {
                SpriteHelper.playClip(harryCtrlScript.reaperSpriteAnim, "Revive_Reaper_Idle");
                harryCtrlScript.reaperSpriteAnim.AnimationCompleted = null;
            };
            harryCtrlScript.reaperSpriteAnim.AnimationCompleted = onComplete;
        }

        //KO Effect
        harryCtrlScript.reviveKOEffectAnim.gameObject.SetActive(true);
        // The x offset is multiplied by the main sprite's scale x, so the effect follows the
        // direction Harry was facing.
        harryCtrlScript.reviveKOEffectAnim.transform.localPosition = new Vector3(harryCtrlScript.reviveEffectOffset.x * harryCtrlScript.currentMainAnimator.Sprite.scale.x, harryCtrlScript.reviveEffectOffset.y, harryCtrlScript.reviveEffectOffset.z);
        //CameraShake Instance
        CameraShake.Instance.startShake(new Vector3(60f, 90f, 0f), 0.25f);

        //deactivate and delete specific things
        harryCtrlScript.triggerScript.deleteRailGun();
        harryCtrlScript.triggerScript.deleteGatlingIdleSound();
        // The main collider stays off while the player is down, and the respawning state turns it
        // back on.
        harryCtrlScript.gameObject.GetComponent<Collider>().enabled = false;

        //set states
        harryCtrlScript.harryIsInvincible = true;
        // The respawning state clears harryIsGameOver again.
        harryCtrlScript.harryIsGameOver = true;
        UIManager.Instance.setHarryHealth(harryCtrlScript, 0f);

        //deactivate all powerups
        harryCtrlScript.damagePowerupObj.SetActive(false);
        harryCtrlScript.speedPowerupObj.SetActive(false);

        //change body
        harryCtrlScript.harryDeathObj.transform.position = harryCtrlScript.harryMainObj.transform.position;
        // The death sprite copies the main scale, so the corpse faces the same way, and the revive
        // collider offset below is mirrored the same way.
        harryCtrlScript.currentDeathAnimator.Sprite.scale = harryCtrlScript.currentMainAnimator.Sprite.scale;
        harryCtrlScript.harryDeathObj.SetActive(true);
        harryCtrlScript.harryMainObj.SetActive(false);
        harryCtrlScript.reviveCollider.transform.localPosition = new Vector3(harryCtrlScript.currentDeathAnimator.Sprite.scale.x * harryCtrlScript.reviveColliderOffset, harryCtrlScript.reviveCollider.transform.localPosition.y, harryCtrlScript.reviveCollider.transform.localPosition.z);
        // While down, the player's z is moved to 33. onDeactivate puts it back at 31.
        harryCtrlScript.transform.position = new Vector3(harryCtrlScript.transform.position.x, harryCtrlScript.transform.position.y, 33f);

        //play reviving animation
        if (harryCtrlScript.playerNumber == 0 || harryCtrlScript.playerNumber == 1)
        {
            // Player numbers 0 and 1 use the default death clip, and player 2 uses the blue
            // variant.
            SpriteHelper.playClip(harryCtrlScript.currentDeathAnimator, "Coop_Death");
        }
        if (harryCtrlScript.playerNumber == 2)
        {
            SpriteHelper.playClip(harryCtrlScript.currentDeathAnimator, "Coop_Death_Blue");
        }


        //call different endgame events  -> if player is dead and only stay alive because of stasis
        //1player -- call win menu
        if (GameManager.Instance.currentPlayers == GameManager.players.singlePlayer)
        {
            // In single player, any knockout ends the run. Time slows to 0.3 and the waves pause
            // before the win menu appears.
            Time.timeScale = 0.3f;
            EndlessManager.Instance.waveScript.pauseIsOn = true;
            StartCoroutine(uiScript.callWinMenuAfter(harryCtrlScript));
        }
        //2player case
        else if (LevelManager.Instance.harryCtrlScript.harryHealthLevel <= 0f && LevelManager.Instance.harryCtrlScript_2.harryHealthLevel <= 0f)
        {
            // This branch is taken only when both controllers report health at or below zero. This
            // method zeroes the health UI but does not itself change harryHealthLevel.
            Time.timeScale = 0.3f;
            EndlessManager.Instance.waveScript.pauseIsOn = true;
            // Every waiting state's coroutines, including inactive ones found with the true flag,
            // are stopped before the win-menu coroutine starts, so that coroutine is not cancelled
            // by those calls.
            StopAllCoroutines();
            foreach (HarryController currHarryCrtlScript in LevelManager.Instance.allHarryCtrlScripts)
            {
                currHarryCrtlScript.reviveCountdownText.gameObject.SetActive(false);
                foreach (State_Harry_isWaitingToBeRevived waitState in currHarryCrtlScript.GetComponentsInChildren<State_Harry_isWaitingToBeRevived>(true))
                {
                    waitState.StopAllCoroutines();
                }
            }
            //call win menu
            StartCoroutine(uiScript.callWinMenuAfter(harryCtrlScript));
        }
        else
        {
            //coop
            StartCoroutine(startCountdown());
        }
    }

    //=================================================================================================================
    IEnumerator startCountdown()
    {
        // Each call shows one number, tweens it and then starts a fresh copy of itself. The chain
        // ends at the zero branch or when onDeactivate stops all coroutines.
        if (currentCountdownCounter != 0)
        {
            //play countdown SFX
            SoundManager.Instance.playSoundSFX(harryCtrlScript.audioHarryReviveCountdownSFX, false, 0f, new Vector3(0f, 0f, 0f));

            //show numbers and show them
            harryCtrlScript.reviveCountdownText.gameObject.SetActive(true);
            harryCtrlScript.reviveCountdownText.text = currentCountdownCounter.ToString();
            harryCtrlScript.reviveCountdownText.transform.localScale = new Vector3(4f, 4f, 4f);

            //tween text
            float checkpoint = 0f;
            while (checkpoint <= 1f)
            {
                // At a rate of 0.75 per second, each number takes about 1.33 seconds of scaled
                // time. At 60 fps and a time scale of 1, each frame adds 0.0125, so the loop runs
                // for about 81 frames. Mathf.Lerp clamps a value past 1, so the last frame still
                // shows a scale of 1.
                checkpoint += Time.deltaTime * 0.75f;
                harryCtrlScript.reviveCountdownText.transform.localScale = new Vector3(Mathf.Lerp(4f, 1f, checkpoint), Mathf.Lerp(4f, 1f, checkpoint), Mathf.Lerp(4f, 1f, checkpoint));

                yield return new WaitForEndOfFrame();
            }
            // The counter is decremented only after the tween finishes, so a start value of 3
            // shows 3, 2 and 1 before the zero branch.
            currentCountdownCounter--;

            //repeat
            StartCoroutine(startCountdown());
        }
        else
        {
            //0er animation
            harryCtrlScript.reviveCountdownText.text = "0";
            // At zero, the text stays at scale 2 and the beep loops until onDeactivate despawns
            // it.
            harryCtrlScript.reviveCountdownText.transform.localScale = new Vector3(2f, 2f, 2f);
            currentPeepSFX = SoundManager.Instance.playSoundSFX(harryCtrlScript.audioHarryReviveCountdownEndSFX, true, 0f, new Vector3(0f, 0f, 0f));
            //show Win menu
            StartCoroutine(uiScript.callWinMenuAfter(harryCtrlScript));

            // The surviving player is forced into idle-with-gun-down. Any playerNumber other than
            // 1 takes the else branch and targets the player-one controller.
            if (harryCtrlScript.playerNumber == 1)
            {
                LevelManager.Instance.harryCtrlScript_2.fsmManager.changeState<State_Harry_isIdleWithGunDown>();
            }
            else
            {
                LevelManager.Instance.harryCtrlScript.fsmManager.changeState<State_Harry_isIdleWithGunDown>();
            }
        }
    }


    //=================================================================================================================
    public override void onDeactivate()
    {
        if (currentPeepSFX != null)
        {
            // The looping beep is the only sound this state keeps a handle to, so it is the only
            // one stopped here.
            SoundManager.Instance.despawnSound(currentPeepSFX, "soundsSFX");
        }
        harryCtrlScript.reviveKOEffectAnim.gameObject.SetActive(false);
        //reaper
        SpriteHelper.playClip(harryCtrlScript.reaperSpriteAnim, "Revive_Reaper_Despawn");
        // The reaper plays its despawn clip and then hides itself, and the handler clears itself
        // afterwards.
        Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> onComplete = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
        {
            harryCtrlScript.reaperSpriteAnim.gameObject.SetActive(false);
            harryCtrlScript.reaperSpriteAnim.AnimationCompleted = null;
        };
        harryCtrlScript.reaperSpriteAnim.AnimationCompleted = onComplete;

        // Stops the countdown chain and any other coroutine started on this component, including a
        // pending win-menu call.
        StopAllCoroutines();
        harryCtrlScript.reviveCountdownText.gameObject.SetActive(false);
        // Restores the z depth that onActivate changed to 33.
        harryCtrlScript.transform.position = new Vector3(harryCtrlScript.transform.position.x, harryCtrlScript.transform.position.y, 31f);
    }
}
