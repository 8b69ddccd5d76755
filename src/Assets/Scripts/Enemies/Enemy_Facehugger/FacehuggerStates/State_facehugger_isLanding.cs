/*
 * Plays the landing clip with the collider at normal scale and the enemy marked grounded, then
 * switches to walking when the clip completes. The startWalkAfter coroutine instead waits a random
 * time between startWalkAfterMin and startWalkAfterMax before walking.
 */
using UnityEngine;
using System.Collections;

public class State_facehugger_isLanding : FSM_GameState
{
    [HideInInspector]
    public EnemyMain_Settings_Facehugger baseScript;

    public virtual void Awake()
    {
        baseScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Facehugger>();
    }

    public override void onActivate()
    {
        baseScript.colliderObj.transform.localScale = new Vector3(1, 1, 1);
        baseScript.isGrounded = true;
        baseScript.setAnimState(EnemyMain_Settings_Facehugger.animStates.isLanding);

        baseScript.animator.AnimationCompleted = delegate
        {
            baseScript.fsmManagerScript.changeState<State_facehugger_isWalking>();
            // Clears itself so that later clips don't trigger walking again.
            baseScript.animator.AnimationCompleted = null;
        };
    }

    private IEnumerator startWalkAfter()
    {
        yield return new WaitForSeconds(Random.Range(baseScript.startWalkAfterMin, baseScript.startWalkAfterMax));
        baseScript.fsmManagerScript.changeState<State_facehugger_isWalking>();
    }

    public override void onDeactivate()
    {

    }


}
