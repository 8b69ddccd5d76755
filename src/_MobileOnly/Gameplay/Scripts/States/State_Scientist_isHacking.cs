/*
 * Keeps a scientist working at its hacking machine and watches the UI state machine to leave for
 * cheering, dying or crying. In normal and endless modes onActivate plays the hacking clip facing
 * by screen side, activates the machine and enables its collider so spiders can catch the
 * scientist; elevator mode hides instead. In endless mode the state subscribes to the upgrade
 * event while enabled and switches to the upgrade state when it fires.
 */
using UnityEngine;

public class State_Scientist_isHacking : FSM_GameState
{

	private Scientist_Base baseScript;


	// Use this for initialization
	void Awake () {

		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();

	}

	void OnEnable () {

		// Subscribing in OnEnable and unsubscribing in OnDisable under the same mode check keeps
		// the static event from reaching a disabled state.
		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.endless) {	
			baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
			UIManager_endless.showUpgrade += switchToUpgradeState;
		}

	}

	void OnDisable()
	{
		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.endless) {
			UIManager_endless.showUpgrade -= switchToUpgradeState;
		}
	}

	

	// Update is called once per frame
	void Update () {
	
		if (UIManager.Instance.fsmManager.currentState.GetType() == typeof(State_GUI_showingCheering)) {
			baseScript.fsmManager.changeState<State_Scientist_isCheering>();		
		}

		// Dying needs both the level timer to have finished and the smoke screen to be showing.
		if (UIManager.Instance.levelTimeHasFinished && UIManager.Instance.fsmManager.currentState.GetType() == typeof(State_GUI_showingSmoke)) {
			
			baseScript.fsmManager.changeState<State_Scientist_isDying>();
		}

		if (LevelManager.Instance.harryCtrlScript.harryHealthLevel <= 0f && UIManager.Instance.fsmManager.currentState.GetType() == typeof(State_GUI_updateGUI)) {

			baseScript.fsmManager.changeState<State_Scientist_isCrying>();
		}

	}

	
	public override void onActivate(){
		
		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.normal || 
		    LevelManager.Instance.currentLevelMode == LevelManager.levelModes.endless) {
			baseScript.setAnimState(Scientist_Base.animStates.isHacking);
			// Scientists left of x = 0 are mirrored with a negative x scale.
			if (baseScript.mainAnimator.transform.position.x < 0) {
				baseScript.mainAnimator.Sprite.scale = new Vector3 (-1.0f, 1.0f, 1.0f);
			} else {
				baseScript.mainAnimator.Sprite.scale = new Vector3 (1.0f, 1.0f, 1.0f);
			}
			baseScript.targetScript.activateMachine (baseScript);
			// Enabling the target collider is what lets the spider's trigger find this scientist.
			baseScript.targetScript.GetComponent<Collider> ().enabled = true; 
		}
		if (LevelManager.Instance.currentLevelMode == LevelManager.levelModes.elevator) {
			baseScript.mainAnimator.Sprite.scale = new Vector3 (1.0f, 1.0f, 1.0f);			
			baseScript.setAnimState(Scientist_Base.animStates.isHiding);
		}

		// Shader value and tint both take the level's darkness, so 0.5 gives a half-grey sprite.
		baseScript.mainAnimator.gameObject.GetComponent<Renderer> ().material.SetFloat ("_Val", LevelManager.Instance.scientistDarkness);
		baseScript.mainAnimator.Sprite.color = new Color (LevelManager.Instance.scientistDarkness, LevelManager.Instance.scientistDarkness, LevelManager.Instance.scientistDarkness, 1.0f);
	}
	
	public override void onDeactivate(){
		//not used
	}


	private void switchToUpgradeState(){
		
		print ("now switching to upgrade state");
		print ("\tbaseScript is " + baseScript.gameObject.name);
		print ("\tfsmManager is " + baseScript.fsmManager.gameObject.name);
		baseScript.fsmManager.changeState<State_Scientist_endless_isShowingUpgrades>();
		
	}

}
