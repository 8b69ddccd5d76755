/*
 * Endless-mode pause state whose activate and deactivate hooks do nothing.
 */
using UnityEngine;

public class State_Level_isPaused_endless : FSM_GameState
{
	public override void onActivate()
	{
	}
	
	public override void onDeactivate()
	{
	}
}
