/*
 * Holds the enemy in place, turned toward the first player, while the anticipation clip plays, and
 * attacks when the clip completes. On each fixed step it checks for freeze first; if the ground
 * ray then finds no floor, it switches to dropping. The startAttackAfter coroutine waits
 * anticipateFor seconds, then attacks if a player is in range or walks otherwise.
 */
using UnityEngine;
using System.Collections;

public class State_facehugger_isAnticipating : FSM_GameState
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
        // Returns after a freeze hand-off so the rest of this step doesn't change state again.
        if (LevelManager.Instance.freezeIsOn)
        {
            return;
        }

        if (baseScript.checkIfGrounded() == false)
        {
            baseScript.fsmManagerScript.changeState<State_facehugger_isDropping>();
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

    public override void onActivate()
    {
        baseScript.colliderObj.transform.localScale = new Vector3(1, 1, 1);
        baseScript.isGrounded = true;

        baseScript.setAnimState(EnemyMain_Settings_Facehugger.animStates.isAnticipating);
        // The callback clears itself so that later clips on the same animator don't start an
        // attack.
        baseScript.animator.AnimationCompleted = delegate
        {
            baseScript.fsmManagerScript.changeState<State_facehugger_isAttacking>();
            baseScript.animator.AnimationCompleted = null;
        };

        // Only the first player is considered for facing.
        if (LevelManager.Instance.harryCtrlScript.transform.position.x < baseScript.transform.position.x)
        {
            baseScript.spriteLookDir = -1;
        }
        else
        {
            baseScript.spriteLookDir = 1;
        }

        baseScript.setSpriteDir();
    }

    public override void onDeactivate()
    {

    }

    private IEnumerator startAttackAfter()
    {
        yield return new WaitForSeconds(baseScript.anticipateFor);

        if (baseScript.harryIsWithinRange())
        {
            baseScript.fsmManagerScript.changeState<State_facehugger_isAttacking>();
        }
        else
        {
            baseScript.fsmManagerScript.changeState<State_facehugger_isWalking>();
        }
    }

}
