/*
 * Scientist state that shows a thumbs-up facing the right way for the level mode, and then waits
 * for the countdown to finish before it switches to hacking.
 */
using UnityEngine;

public class State_Scientist_isThumbsUp : FSM_GameState {

	private Scientist_Base baseScript;
	
	void Awake(){
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
	}

	/// <summary>
	/// Checked every frame while this state is active. Nothing else leaves the state.
	/// </summary>
	void Update(){

		if(NotificationManager.Instance.countDownHasFinished){
			baseScript.fsmManager.changeState<State_Scientist_isHacking>();
		}

	}

	public override void onActivate (){
		
		if(LevelManager.Instance.currentLevelMode == LevelManager.levelModes.training){
			// In training the sprite is mirrored on the left of x = 0 and faces right otherwise.
			// In elevator mode it always faces right.
			if(baseScript.transform.position.x < 0){
				baseScript.mainAnimator.Sprite.scale = new Vector3(-1, 1, 1);
			}else{
				baseScript.mainAnimator.Sprite.scale = new Vector3(1, 1, 1);	
			}
		}

		if(LevelManager.Instance.currentLevelMode == LevelManager.levelModes.elevator){
			baseScript.mainAnimator.Sprite.scale = new Vector3(1, 1, 1);
		}

		baseScript.setAnimState(Scientist_Base.animStates.isThumbsUp);
	}
	
	public override void onDeactivate (){
		
	}
}
