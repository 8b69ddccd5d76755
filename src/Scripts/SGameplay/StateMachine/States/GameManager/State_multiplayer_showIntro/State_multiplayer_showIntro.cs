/*
 * Shows a two-page intro. onActivate shows page one. Each press of Space or Return, release of any
 * of the four action buttons, or press of the menu button moves the counter on. The first such
 * input shows page two, and the second hides the intro and changes to firstStart.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using InControl;

public class State_multiplayer_showIntro : FSM_GameState {
	private MultiplayerManager baseScript;

	private int indexCounter;

	private InputDevice inputDevice;

	private void Awake(){
		baseScript = MultiplayerManager.Instance;
	}

	private void Update () {
		// The active device is read every frame, so whichever controller was used last can advance
		// the intro.
		inputDevice = InputManager.ActiveDevice;
		
		// The action buttons and keys act on release, while the menu button acts on press.
		if (Input.GetKeyUp(KeyCode.Space) || 
		    Input.GetKeyUp(KeyCode.Return) || 
		    inputDevice.Action1.WasReleased || 
		    inputDevice.Action2.WasReleased || 
		    inputDevice.Action3.WasReleased || 
		    inputDevice.Action4.WasReleased || 
		    inputDevice.MenuWasPressed){
			
			// indexCounter is increased only after both checks, so a single input never triggers
			// both steps. After the second step, further inputs match neither case.
			if (indexCounter == 0){
				showSecondIntro();
			}
			if (indexCounter == 1){
				startGame();
			}

			indexCounter += 1;
		}	
	}

	public override void onActivate(){
		showFirstIntro();
	}

	private void showFirstIntro(){
		baseScript.introMain.SetActive(true);
		baseScript.intro_01.SetActive(true);
		baseScript.intro_02.SetActive(false);
	}
	
	private void showSecondIntro(){
		baseScript.introMain.SetActive(true);
		baseScript.intro_01.SetActive(false);
		baseScript.intro_02.SetActive(true);
	}

	private void startGame(){
		baseScript.introMain.SetActive(false);
		baseScript.fsmManager.changeState<State_multiplayer_firstStart>();
	}

	public override void onDeactivate(){

	}
} //End of class
