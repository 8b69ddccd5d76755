/*
 * Carries a newly spawned acid spitter out of its portal. onActivate faces the sprite along
 * spawnDir, then picks a target 300 units along the move direction at a random height above the
 * top floor. Update lerps toward that target and then hands over to the follow state.
 */
using UnityEngine;

public class State_AcidSpitter_moveInFromPortal : FSM_GameState {
	[HideInInspector]
	public EnemyMain_Move_AcidSpitter  moveScript;
	[HideInInspector]
	public FSM_StateManager fsmManager;
	[HideInInspector]
	public EnemyMain_Settings_AcidSpitter  enemyScript;

    private float currentTargetHeight;
    private bool isInsideStage;
    private float lerpValue;
    private Vector3 targetPos = Vector3.zero;
	private Vector3 sourcePos = Vector3.zero;
    private float moveInMultiplier = 1.0f;
	
	public virtual void Awake () {
		moveScript =  this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Move_AcidSpitter>();
        enemyScript = this.transform.parent.parent.gameObject.GetComponent<EnemyMain_Settings_AcidSpitter>();
		fsmManager = this.transform.parent.GetComponent<FSM_StateManager>();
	}
	
	void Update () {
        lerpValue += Time.deltaTime * moveInMultiplier * enemyScript.spawnSpeedMultiplier;
		enemyScript.transform.position = Vector3.Lerp(sourcePos, targetPos, lerpValue);
		if (lerpValue >= 1) {
			fsmManager.changeState<State_AcidSpitter_Follow>();
		}
	}
	
	public override void onActivate () {
        lerpValue = 0;
        float spriteMirrorScale = Mathf.Abs(enemyScript.animator.Sprite.scale.x);

		// The x-scale sign set here is what the follow state later reads as its walking direction.
		if (moveScript.spawnDir < 0)
		{
			// flip its sprite facing
			enemyScript.animator.Sprite.scale = new Vector3(-spriteMirrorScale, enemyScript.animator.Sprite.scale.y, enemyScript.animator.Sprite.scale.z);
        }
		else
		{		
			enemyScript.animator.Sprite.scale = new Vector3(spriteMirrorScale, enemyScript.animator.Sprite.scale.y, enemyScript.animator.Sprite.scale.z);
        }
		
		enemyScript.playIdleAnim();
		
        // MoveIn State
        sourcePos = enemyScript.transform.position;
        targetPos = new Vector3(enemyScript.transform.position.x + 300 * moveScript.acidSpitterMoveDirection.x, getTargetHeight(), enemyScript.transform.position.z + 300 * moveScript.acidSpitterMoveDirection.z);
        float distToTarget = (sourcePos - targetPos).magnitude;
        // Dividing by the distance makes travel speed constant: lerpValue grows at
        // 300/dist*spawnSpeedMultiplier per second, so a 500-unit trip with multiplier 1 takes
        // about 1.67 s at 300 units per second.
        moveInMultiplier = 300.0f / distToTarget;
	}

    private float getTargetHeight() {
        return Random.Range(enemyScript.getTopFloorPos() + enemyScript.spawnHeightMin, enemyScript.getTopFloorPos() + enemyScript.spawnHeightMax);
    }
    
    public override void onDeactivate () {
		// Clearing lerpValue here as well as on activation keeps a reused instance from starting
		// mid-path.
		enemyScript.isInsidePortal = false;
        lerpValue = 0;
	}
}
