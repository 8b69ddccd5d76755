/*
 * Entering active play turns off the level's alarm lights; leaving does nothing.
 */
using UnityEngine;

public class State_Level_isPlaying : FSM_GameState {

	public override void onActivate()
	{
		LevelManager.Instance.turnOffAlarmLights();
	}

	public override void onDeactivate()
	{

	}
}
