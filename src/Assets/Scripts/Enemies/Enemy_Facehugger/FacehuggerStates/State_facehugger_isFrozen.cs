/*
 * Shows a frozen sprite while the global freeze is on, then returns to the state that was running
 * before. On entry it uses the ground freeze sprite after anticipating, landing or walking and the
 * air sprite otherwise, copies the facing, hides the normal animator, and halves the energy after
 * saving it. Each frame, Update checks the freeze flag; once it is off, it spawns the unfreeze
 * effect, restores the saved energy, and switches to the state whose type matches unFrozenState.
 * Each state's setToFreeze sets unFrozenState before entering.
 */
using UnityEngine;

public class State_facehugger_isFrozen : FSM_GameState
{

    [HideInInspector]
    public EnemyMain_Settings_Facehugger baseScript;

    public virtual void Awake()
    {
        baseScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Facehugger>();
    }

    private void Update()
    {
        if (LevelManager.Instance.freezeIsOn == false)
        {
            PathologicalGames.PoolManager.Pools["effects"].Spawn(baseScript.unFreezeHitTrans, baseScript.animator.transform.position, new Quaternion(0, 0, 0, 0));
            // Restores the full pre-freeze energy, overwriting any change made while frozen.
            baseScript.currentEnergyLevel = baseScript.energyLevelBeforeFreeze;

            // Only the matching type switches state; a type not listed here leaves the enemy in
            // this state.
            if (baseScript.unFrozenState.GetType() == typeof(State_facehugger_init))
            {
                baseScript.fsmManagerScript.changeState<State_facehugger_init>();
            }

            if (baseScript.unFrozenState.GetType() == typeof(State_facehugger_isAnticipating))
            {
                baseScript.fsmManagerScript.changeState<State_facehugger_isAnticipating>();
            }

            if (baseScript.unFrozenState.GetType() == typeof(State_facehugger_isAttacking))
            {
                baseScript.fsmManagerScript.changeState<State_facehugger_isAttacking>();
            }

            if (baseScript.unFrozenState.GetType() == typeof(State_facehugger_isLanding))
            {
                baseScript.fsmManagerScript.changeState<State_facehugger_isLanding>();
            }

            if (baseScript.unFrozenState.GetType() == typeof(State_facehugger_isDropping))
            {
                baseScript.fsmManagerScript.changeState<State_facehugger_isDropping>();
            }

            if (baseScript.unFrozenState.GetType() == typeof(State_facehugger_isWalking))
            {
                baseScript.fsmManagerScript.changeState<State_facehugger_isWalking>();
            }

        }
    }

    public override void onActivate()
    {
        baseScript.colliderObj.SetActive(true);
        baseScript.colliderObj.GetComponent<Collider>().enabled = true;

        // These three states keep the enemy on the ground, so they use the ground freeze sprite.
        if (baseScript.unFrozenState.GetType() == typeof(State_facehugger_isAnticipating) || baseScript.unFrozenState.GetType() == typeof(State_facehugger_isLanding) || baseScript.unFrozenState.GetType() == typeof(State_facehugger_isWalking))
        {
            baseScript.freezeAnimator.gameObject.SetActive(true);
            baseScript.freezeAnimator.Sprite.scale = baseScript.animator.Sprite.scale;
            StartCoroutine(UIManager.Instance.startFreezeBlinkAfter(baseScript.freezeAnimator));
        }
        else
        {
            baseScript.freezeAirAnimator.gameObject.SetActive(true);
            baseScript.freezeAirAnimator.Sprite.scale = baseScript.animator.Sprite.scale;
            StartCoroutine(UIManager.Instance.startFreezeBlinkAfter(baseScript.freezeAirAnimator));
        }

        baseScript.animator.gameObject.SetActive(false);

        baseScript.energyLevelBeforeFreeze = baseScript.currentEnergyLevel;
        // Halved for the duration of the freeze; Update restores the saved value.
        baseScript.currentEnergyLevel = baseScript.currentEnergyLevel / 2;

    }

    /// <summary>
    /// Shows the normal animator again and hides both freeze sprites, whichever one was used.
    /// </summary>
    public override void onDeactivate()
    {
        baseScript.animator.gameObject.SetActive(true);
        baseScript.freezeAnimator.gameObject.SetActive(false);
        baseScript.freezeAirAnimator.gameObject.SetActive(false);
    }

}
