/*
 * Drives the jump attack in two phases along the shared vertical path: a rise to a random apex on
 * attackGraphEaseIn, then a fall toward -300 on attackGraphEaseOut. Throughout, the enemy moves
 * forward along the sprite's facing at attackXSpeed with jitter on each step. isInAttackMode is
 * true only during the fall, which is when bounceOffPlayer can kill. On freeze, the phase and
 * progress are saved and restored on reactivation. The attack ends on ground contact or when the
 * fall curve is complete.
 */
using UnityEngine;
using System.Collections;

public class State_facehugger_isAttacking : FSM_GameState
{

    [HideInInspector]
    public EnemyMain_Settings_Facehugger baseScript;

    private float currentLerpValue;

    private float frozenAtCurrentLerpValue;
    private float harryXPos;
    private bool hasReachedApex;
    private bool frozenAtHasReachedApex;
    private bool hadBeenFrozen;
    private float jumpOfPlatformSpeedMult = 1.5f;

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

        baseScript.moveAlongY();

        // This progress is saved across a freeze and reset on exit.
        currentLerpValue += baseScript.attackXSpeed * Time.fixedDeltaTime;

        // For example, attackXSpeed 300, a step of 0.02 and a left-facing sprite give -2 to -10
        // per step.
        baseScript.transform.Translate( new Vector3 (1f,0f,0f) * baseScript.animator.Sprite.scale.x * Time.fixedDeltaTime * (baseScript.attackXSpeed + Random.Range(-200f, 200f)));

        // The apex is reached when vertical progress hits 1; the fall then uses attackYSpeed,
        // times 1.5 from a platform, with no random range.
        if (baseScript.currentLerpValueY >= 1 && hasReachedApex == false)
        {
            hasReachedApex = true;
            baseScript.isInAttackMode = true;

            if (baseScript.isJumpingFromPlatform)
            {
                baseScript.currentYSpeed = baseScript.attackYSpeed * jumpOfPlatformSpeedMult;
            }
            else
            {
                baseScript.currentYSpeed = baseScript.attackYSpeed;
            }

            baseScript.setMotionSpeedGraph(-300, baseScript.attackGraphEaseOut);
        }

        // This can't fire on the same step as the apex branch, because setMotionSpeedGraph resets
        // progress to 0.
        if (baseScript.currentLerpValueY >= 1 && hasReachedApex == true)
        {
            baseScript.fsmManagerScript.changeState<State_facehugger_isLanding>();
        }
    }

    private void setToFreeze()
    {
        if (LevelManager.Instance.freezeIsOn)
        {
            hadBeenFrozen = true;
            frozenAtCurrentLerpValue = currentLerpValue;
            frozenAtHasReachedApex = hasReachedApex;

            baseScript.unFrozenState = this;
            baseScript.fsmManagerScript.changeState<State_facehugger_isFrozen>();
        }
    }

    private IEnumerator playAttackSoundAfter()
    {
        yield return new WaitForSeconds(0.8f);
        SoundManager.Instance.playSoundSFX(baseScript.audioAttack, false, 0.15f, default(Vector3));
    }

    public override void onActivate()
    {
        // Starts the delayed sound on every activation, including a resume after a freeze.
        StartCoroutine(playAttackSoundAfter());

        if (hadBeenFrozen)
        {
            hasReachedApex = frozenAtHasReachedApex;
            currentLerpValue = frozenAtCurrentLerpValue;
        }
        else
        {
            hasReachedApex = false;

            if (baseScript.isJumpingFromPlatform)
            {
                // For example, 300 ± 80 divided by 2.5 puts the apex 88 to 152 above the current
                // height, with a 1.5 times faster rise.
                baseScript.setMotionSpeedGraph(baseScript.transform.position.y + (baseScript.attackJumpHeight + Random.Range(-baseScript.attackJumpHeightRange, baseScript.attackJumpHeightRange))/2.5f, baseScript.attackGraphEaseIn);
                baseScript.currentYSpeed = baseScript.attackYSpeed + Random.Range(-baseScript.attackYSpeedRange, baseScript.attackYSpeedRange);
                baseScript.currentYSpeed = baseScript.currentYSpeed * jumpOfPlatformSpeedMult;
            }
            else
            {
                baseScript.setMotionSpeedGraph(baseScript.transform.position.y + (baseScript.attackJumpHeight + Random.Range(-baseScript.attackJumpHeightRange, baseScript.attackJumpHeightRange)), baseScript.attackGraphEaseIn);
                baseScript.currentYSpeed = baseScript.attackYSpeed + Random.Range(-baseScript.attackYSpeedRange, baseScript.attackYSpeedRange);
            }


        }

        hadBeenFrozen = false;
        baseScript.isGrounded = false;

        // The target lies attackRange ± 100 toward the first player; for example, an enemy at 0, a
        // player at 500 and a range of 300 give 200 to 400, so attackFromDir becomes 1.
        if (baseScript.transform.position.x < LevelManager.Instance.harryCtrlScript.transform.position.x)
        {
            harryXPos = baseScript.transform.position.x + (baseScript.attackRange + Random.Range(-100f, 100f));
        }
        else
        {
            harryXPos = baseScript.transform.position.x + ((baseScript.attackRange * -1f) + Random.Range(-100f, 100f));
        }

        if (harryXPos < baseScript.transform.position.x)
        {
            baseScript.attackFromDir = -1;
        }
        else if (harryXPos > baseScript.transform.position.x)
        {
            baseScript.attackFromDir = 1;
        }

        // Moves the collider to the facing side and enlarges it by 1.25 for the attack; the
        // walking, landing and anticipating states reset the scale.
        if (baseScript.animator.Sprite.scale.x < 0f)
        {
            baseScript.colliderObj.transform.localPosition = new Vector3(-9f, 50, 0);
        }

        else
        {
            baseScript.colliderObj.transform.localPosition = new Vector3(9f, 50, 0);
        }
        baseScript.colliderObj.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);

        baseScript.setAnimState(EnemyMain_Settings_Facehugger.animStates.isAttacking);
    }

    /// <summary>
    /// Runs on every exit, including into the frozen state, which is why setToFreeze copies the
    /// progress before changing state.
    /// </summary>
    public override void onDeactivate()
    {
        baseScript.isInAttackMode = false;
        currentLerpValue = 0;
        baseScript.isJumpingFromPlatform = false;
    }


}
