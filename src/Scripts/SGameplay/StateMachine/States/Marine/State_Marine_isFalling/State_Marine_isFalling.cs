/*
 * Entered when the ground falls away while the marine follows the player. It detaches the marine
 * from its parent, zeroes the vertical speed, tints it black and plays the falling clip. Each
 * physics step applies the marine's own gravity and a 200 units/s drift toward its facing side
 * until Marine_Collider clears isDropping on landing. It then plays the landing clip and returns
 * to running.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_Marine_isFalling : FSM_GameState {
	private EnemyMain_Move_Base moveScript;
	private EnemyMain_Settings_Base enemyScript;
	private FSM_StateManager fsmManager;
	private Marine_Base baseScript;
	private float currentGravity;
	private bool hasLanded;

	private void Awake(){
		baseScript = transform.parent.parent.GetComponent<Marine_Base>();
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
	}

	private void FixedUpdate(){
		if (baseScript.isDropping){
			baseScript.applyGravity();
			// The drift follows the sign of scale.x. For example, with scale -1 and a 0.02 s step,
			// the marine moves 4 units left per step.
			baseScript.transform.position = new Vector3(
				baseScript.transform.position.x + (baseScript.mainAnimator.Sprite.scale.x * 200f * Time.deltaTime), 
				baseScript.transform.position.y, 
				baseScript.transform.position.z);
		} else {
			// hasLanded makes sure the landing clip and its handler are set up only once while
			// FixedUpdate keeps running.
			if (!hasLanded){
				hasLanded = true;
				
				baseScript.setAnimState(Marine_Base.animStates.isLandedFromFall);
				baseScript.mainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
						fsmManager.changeState<State_Marine_isRunningWithHarry>();
						baseScript.mainAnimator.AnimationCompleted = null;
				};
			}
		}

	}

	public override void onActivate(){
		baseScript.currentYSpeed = 0;
		baseScript.isDropping = true;
		hasLanded = false;
		// Detaching puts the position changes in world space, free of whatever object the marine
		// was attached to.
		baseScript.transform.parent = null;
		baseScript.mainAnimator.Sprite.color = new Color(0f, 0f, 0f, 1f);
		baseScript.setAnimState(Marine_Base.animStates.isFalling);

	}

	public override void onDeactivate(){
		baseScript.isDropping = false;
	}
} //End of class
