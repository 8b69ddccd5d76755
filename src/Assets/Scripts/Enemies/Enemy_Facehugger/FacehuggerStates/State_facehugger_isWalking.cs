/*
 * Moves the enemy along the sprite's facing at walkSpeed on each fixed step. It switches to
 * anticipating when a player is in range, and when the ground ray finds no floor it starts a jump
 * attack flagged as jumping from a platform. Both checks run on the same step after the freeze
 * check.
 */
using UnityEngine;

public class State_facehugger_isWalking : FSM_GameState
{

    [HideInInspector]
    public EnemyMain_Settings_Facehugger baseScript;

    public virtual void Awake()
    {
        baseScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Facehugger>();
    }

    private void FixedUpdate()
    {
        setToFreeze();
        if (LevelManager.Instance.freezeIsOn)
        {
            return;
        }

        baseScript.transform.Translate(new Vector3(1f, 0f, 0f) * baseScript.animator.Sprite.scale.x * baseScript.walkSpeed * Time.fixedDeltaTime);

        if (baseScript.harryIsWithinRange())
        {
            baseScript.fsmManagerScript.changeState<State_facehugger_isAnticipating>();
        }

        if (baseScript.checkIfGrounded() == false)
        {
            baseScript.isJumpingFromPlatform = true;
            baseScript.fsmManagerScript.changeState<State_facehugger_isAttacking>();
        }
    }

    private void setToFreeze()
    {
        if (LevelManager.Instance.freezeIsOn)
        {
            baseScript.unFrozenState = this;
            baseScript.fsmManagerScript.changeState<State_facehugger_isFrozen>();
        }
    }

    /// <summary>
    /// Matches the animator's event signature and plays a footstep for each event raised by the
    /// walk clip.
    /// </summary>
    private void callFootstepSound(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        SoundManager.Instance.playSoundSFX(baseScript.footstepSFX, false, 0f, baseScript.transform.position);
    }

    public override void onActivate()
    {
        // Moves the collider back from the attack offset and restores its normal scale.
        baseScript.colliderObj.transform.localPosition = new Vector3(0f, 21f, 0f);

        baseScript.colliderObj.transform.localScale = new Vector3(1f, 1f, 1f);
        baseScript.isGrounded = true;
        baseScript.setAnimState(EnemyMain_Settings_Facehugger.animStates.isWalking);

        // Assigns rather than adds, replacing any earlier event handler.
        baseScript.animator.AnimationEventTriggered = callFootstepSound;
        baseScript.currentXSpeed = baseScript.xSpeed;
    }

    public override void onDeactivate()
    {

    }

}
