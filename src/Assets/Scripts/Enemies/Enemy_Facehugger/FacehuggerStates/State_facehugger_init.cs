/*
 * Runs the spawn phase: on every fixed step it moves the enemy with the shared helpers, and it
 * hands off to the frozen state whenever the global freeze is on. On activation it picks a
 * vertical path from moveDirection: a roof spawn falls toward -300 with no sideways speed, a floor
 * spawn rises to just below the top floor with a random sideways speed, and a side spawn moves out
 * horizontally with no vertical speed. Once a side spawn has left the portal, FixedUpdate applies
 * the roof-style fall once. Landing is reached through the settings class's bounceOffGround.
 */
using UnityEngine;

public class State_facehugger_init : FSM_GameState
{

    [HideInInspector]
    public EnemyMain_Settings_Facehugger baseScript;

    //Variables for freezing
    private float frozenAtCurrentYSpeed;
    private AnimationCurve frozenWithGraph;
    private bool hasAppliedGravity;

    public virtual void Awake()
    {
        // The state object sits two levels below the enemy root.
        baseScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Facehugger>();
    }

    public virtual void FixedUpdate()
    {
        baseScript.moveAlongX();
        baseScript.moveAlongY();

        // Applies the fall once, after a side spawn has left the portal.
        if (baseScript.isInsidePortal == false && baseScript.moveDirection.y < 0.01f && Mathf.Abs(baseScript.moveDirection.x) > 0.9f && hasAppliedGravity == false)
        {
            hasAppliedGravity = true;
            baseScript.currentYSpeed = baseScript.roofSpawnSpeed;
            baseScript.setMotionSpeedGraph(-300, baseScript.roofSpawnGraph);
        }

        setToFreeze();
    }

    /// <summary>
    /// Saves the vertical speed and curve and marks the enemy frozen, so onActivate can resume the
    /// path after the freeze.
    /// </summary>
    private void setToFreeze()
    {
        if (LevelManager.Instance.freezeIsOn)
        {
            baseScript.hadBeenFrozen = true;

            frozenAtCurrentYSpeed = baseScript.currentYSpeed;
            frozenWithGraph = baseScript.currentYGraph;

            baseScript.unFrozenState = this;
            baseScript.fsmManagerScript.changeState<State_facehugger_isFrozen>();
        }
    }

    public override void onActivate()
    {
        baseScript.isInAttackMode = false;

        if (baseScript.isInsidePortal == true && baseScript.hadBeenFrozen == false)
        {
            baseScript.hadBeenFrozen = false;

            baseScript.setAnimState(EnemyMain_Settings_Facehugger.animStates.isFalling);

            // A leftward side spawn also passes this test; the side branch runs later and
            // overwrites these values.
            if (baseScript.moveDirection.y < 0.8f && baseScript.moveDirection.x < 0.01f)
            {
                baseScript.currentYSpeed = baseScript.roofSpawnSpeed;
                baseScript.setMotionSpeedGraph(-300f, baseScript.roofSpawnGraph);
                baseScript.currentXSpeed = 0f;
            }

            if (baseScript.moveDirection.y > 0.9f && baseScript.moveDirection.x < 0.01f)
            {
                baseScript.currentYSpeed = baseScript.floorSpawnSpeed;
                baseScript.setMotionSpeedGraph(baseScript.getTopFloorPos() - 20, baseScript.groundSpawnGraph);
                // xDir is fixed at 1, so the sign of this random speed sets the direction; the
                // sprite is flipped to match, and a speed of exactly 0 leaves the scale as it was.
                baseScript.currentXSpeed = Random.Range(-350f, 350f);
                baseScript.xDir = 1f;

                if (baseScript.currentXSpeed > 0f)
                {
                    baseScript.animator.Sprite.scale = Vector3.one;
                }
                if (baseScript.currentXSpeed < 0f)
                {
                    baseScript.animator.Sprite.scale = new Vector3(-1, 1, 1);
                }
            }

            if (baseScript.moveDirection.y < 0.010f && Mathf.Abs(baseScript.moveDirection.x) > 0.81f)
            {
                baseScript.currentYSpeed = 0;
                // With currentYSpeed 0, setMotionSpeedGraph also yields 0, so there is no vertical
                // motion until FixedUpdate applies the fall.
                baseScript.setMotionSpeedGraph(baseScript.transform.position.y - 1200, baseScript.wallSpawnGraph);
                baseScript.currentXSpeed = baseScript.wallSpawnSpeed;
            }
        }

        // Resumes with the saved speed and curve toward -300 from the current height;
        // setMotionSpeedGraph rescales that speed for the new distance.
        if (baseScript.hadBeenFrozen == true)
        {
            print("FACEHUGGER HAD BEEN FROZEN");
            baseScript.currentYSpeed = frozenAtCurrentYSpeed;
            baseScript.setMotionSpeedGraph(-300f, frozenWithGraph);
        }
    }

    public override void onDeactivate()
    {

    }

}
