/*
 * Freezes game time and sets the pause flag in settings on entry, then restores a time scale of 1
 * and clears the flag on exit.
 */
using UnityEngine;

public class State_Level_isPaused : FSM_GameState {

		
	public override void onActivate()
	{
		Time.timeScale = 0;
		
		SettingsManager.Instance.pauseIsOn = true;
		LevelManager.Instance.activateTouchControls(false);
	}
	
	public override void onDeactivate()
	{
		Time.timeScale = 1;
		SettingsManager.Instance.pauseIsOn = false;
		LevelManager.Instance.activateTouchControls(false);
	}
}
