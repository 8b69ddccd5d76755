/*
 * Moves the scientist each frame toward its target and darkens its sprite on the way. On arrival
 * it picks hacking or thumbs-up, depending on the GUI state and level mode. onActivate fixes the
 * start point, target and direction once, so the path stays a straight line even if the target
 * moves later. Update first checks the global events (cheering GUI, level time over, Harry's
 * health at zero), which can each request a different state, and then it moves.
 */
using UnityEngine;

public class State_Scientist_isRunningToTarget : FSM_GameState {


	private Scientist_Base baseScript;

	private FSM_StateManager fsmManager;

	/// <summary>
	/// The route is fixed in onActivate and read every frame by runToHidingSpot.
	/// </summary>
	private Vector3 startPos;
	private Vector3 targetPos;
	private Vector3 dir;
	private float distance;

	void Awake(){
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
	}

	public override void onActivate (){

		baseScript.shadowObj.SetActive(true);
		// Starting from a random frame between 0 and 5, so several running scientists do not
		// animate in step.
		baseScript.mainAnimator.PlayFromFrame(UnityEngine.Random.Range(0, 6));


		startPos = baseScript.transform.position;
		// The target point keeps the target's x and y and sits 5 units lower in z.
		targetPos = new Vector3(baseScript.targetScript.transform.position.x, baseScript.targetScript.transform.position.y, baseScript.targetScript.transform.position.z -5);
		
		dir = targetPos - startPos;

		baseScript.setAnimState(Scientist_Base.animStates.isRunning);

		// The sprite faces right (x scale 1) when the target is to the right of this object, and
		// is mirrored otherwise.
		if(transform.position.x < targetPos.x){
			baseScript.mainAnimator.Sprite.scale = new Vector3(1, 1, 1);
		}else{
			baseScript.mainAnimator.Sprite.scale = new Vector3(-1, 1, 1);
		}
	}
	
	public override void onDeactivate (){
		
	}


	// Update is called once per frame
	void Update () {

		// These checks are not exclusive, so a single frame can request more than one state
		// change. The move below still runs in that same frame.
		if(UIManager.Instance.fsmManager.currentState.GetType() == typeof(State_GUI_showingCheering)){
			baseScript.fsmManager.changeState<State_Scientist_isCheering>();

		}

		if(UIManager.Instance.levelTimeHasFinished){
			baseScript.fsmManager.changeState<State_Scientist_isDying>();
		}

		if(LevelManager.Instance.harryCtrlScript.harryHealthLevel <= 0){
			baseScript.fsmManager.changeState<State_Scientist_isCrying>();
		}

		fadeScientistToDark();
		runToHidingSpot();
	}

	/// <summary>
	/// Lowers the red channel by 2 per second and uses it for all three colour channels, clamped to
	/// [scientistDarkness, 1]. At 60 fps each frame takes about 0.033 off, so going from 1 to 0.5
	/// takes about 0.25 s.
	/// </summary>
	private void fadeScientistToDark(){
		Color col = baseScript.mainAnimator.Sprite.color;
		float amt = Mathf.Clamp(col.r - Time.deltaTime*2, LevelManager.Instance.scientistDarkness, 1);

		baseScript.mainAnimator.Sprite.color = new Color(amt, amt, amt, 1);
	}
	
	public void runToHidingSpot(){
		
		// Speed is scientistWalkingSpeed scaled by Harry's reversedSpeedMultiplier. Translate uses
		// local space by default.
		baseScript.transform.Translate(dir.normalized * Time.deltaTime * LevelManager.Instance.harryCtrlScript.reversedSpeedMultiplier * LevelManager.Instance.scientistWalkingSpeed);
		
		distance = (baseScript.transform.position - targetPos).magnitude;

		// Within 20 units the x is snapped to the target, so the scientist stops exactly on it and
		// any overshoot is removed.
		if(distance < 20){
			baseScript.transform.position = new Vector3(targetPos.x, baseScript.transform.position.y, baseScript.transform.position.z);

			// When dialogue is showing, elevator mode leads to hacking and training mode to
			// thumbs-up, and any other mode stays here. Without dialogue the scientist always
			// hacks.
			if(UIManager.Instance.fsmManager.currentState.GetType() == typeof(State_GUI_showingDialogue)){
				if(LevelManager.Instance.currentLevelMode == LevelManager.levelModes.elevator){
					fsmManager.changeState<State_Scientist_isHacking>();
				}
				
				if(LevelManager.Instance.currentLevelMode == LevelManager.levelModes.training){
					fsmManager.changeState<State_Scientist_isThumbsUp>();
				}
			}else{
				fsmManager.changeState<State_Scientist_isHacking>();
			}
		}
		
	}
}
