/*
 * Closes the mission box when its OK button is released. Outside endless mode, while the box is
 * visible, Space, Return, keypad Enter, any of four controller action buttons or the menu button
 * also close it. In endless mode the OK button instead confirms player one on the ready-menu
 * state, which is found by object name. Otherwise it plays the click sound and hides the mission
 * box.
 */
using UnityEngine;

public class CallMoveOutMissionBox : MonoBehaviour 
{
	tk2dUIItem okButton;
	
	InControl.InputDevice inputDevice;
	
	void Awake()
	{
		okButton = GetComponent<tk2dUIItem>();
	}
	
	void OnEnable () 
	{
		// Subscribed here and removed in OnDisable, so a disabled box does not react to the
		// button.
		okButton.OnRelease += callMoveOut;	
	}
	
	void OnDisable()
	{
		okButton.OnRelease -= callMoveOut;	
	}
	
	void Update()
	{
		//return if endless is activated, since the menu will fade away anyway
		if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			return;
		}
		
		if(UIManager.Instance.missionBoxIsVisible)
		{
			/// get new active input device
			inputDevice = InControl.InputManager.ActiveDevice;
			
			if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter)|| 
			   inputDevice.Action4.WasReleased || inputDevice.Action3.WasReleased ||
			   inputDevice.Action2.WasReleased || inputDevice.Action1.WasReleased ||
			   inputDevice.MenuWasPressed)
			{
				callMoveOut();
			}
		}
	}
	
	void callMoveOut()
	{
		if(GameManager.Instance.currentGameMode == GameManager.gameMode.endless)
		{
			State_GUI_endless_showingReadyMenu baseScript = GameObject.Find("state_GUI_endless_showingReadyMenu").GetComponent<State_GUI_endless_showingReadyMenu>();
			baseScript.okPressedPlayerOne();
		}
		else
		{
			SoundManager.Instance.playSoundUI(UIManager.Instance.clickSFX, false, 0.0f, Vector3.zero);
			UIManager.Instance.hideMissionBox();
		}
	}
}
