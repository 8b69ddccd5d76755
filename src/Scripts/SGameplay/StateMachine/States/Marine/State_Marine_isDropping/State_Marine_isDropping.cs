/*
 * Drop-in entrance. onActivate tints the marine black, launches it upward at marineDropLiftUpSpeed
 * and sets isDropping. FixedUpdate then pulls it down under growing gravity until Marine_Collider
 * clears isDropping on ground contact. After that it plays the landed clip and then the gun-draw
 * clip, linked through AnimationCompleted, and switches to running with the player.
 */
using UnityEngine;

public class State_Marine_isDropping : FSM_GameState {
	private FSM_StateManager fsmManager;
	private Marine_Base baseScript;
	private float currentYSpeed;
	private float currentGravity;
	private bool hasLanded;

	private void Awake(){
		baseScript = transform.parent.parent.gameObject.GetComponent<Marine_Base>();
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
	}
	
	private void FixedUpdate(){
		if (baseScript.isDropping){
			// Gravity grows geometrically on each step. For example, gravity 10 with a multiplier
			// of 1.1 gives 11, 12.1 and 13.31, and each value is taken from the vertical speed.
			currentGravity *= LevelManager.Instance.marineDropGravityMult;
			currentYSpeed -= currentGravity;
			baseScript.transform.position = new Vector3(baseScript.transform.position.x, baseScript.transform.position.y + (currentYSpeed*Time.fixedDeltaTime), baseScript.transform.position.z);
		} else {
			// FixedUpdate keeps running after landing, so hasLanded makes sure the landing
			// sequence is set up only once.
			if (!hasLanded){
				hasLanded = true;
				baseScript.setAnimState(Marine_Base.animStates.isLanded);
				// The outer handler replaces itself with the inner one, so the state change
				// happens only after the second clip. The inner handler then clears itself.
				baseScript.mainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator tk2dspriteanimator, tk2dSpriteAnimationClip tk2dspriteanimationclip){
					baseScript.setAnimState(Marine_Base.animStates.isPullingOutGun);
					baseScript.mainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
						fsmManager.changeState<State_Marine_isRunningWithHarry>();
						baseScript.mainAnimator.AnimationCompleted = null;
					};
				};
			}
		}
	}		
	
	public override void onActivate(){
		baseScript.isDropping = true;
		hasLanded = false;
		currentYSpeed = LevelManager.Instance.marineDropLiftUpSpeed;
		currentGravity = LevelManager.Instance.marineDropGravity;
		baseScript.transform.rotation = Quaternion.identity;
		baseScript.setAnimState(Marine_Base.animStates.isDropping);
		baseScript.mainAnimator.Sprite.color = new Color(0, 0, 0, 1);
	}
	
	public override void onDeactivate(){
		// Clearing isDropping on exit stops Marine_Collider from snapping the marine to the ground
		// once it is in another state.
		baseScript.isDropping = false;
	}
}
