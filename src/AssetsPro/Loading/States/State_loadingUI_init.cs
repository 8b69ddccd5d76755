/*
 * On activation, switches the loading screen to its entrance-portal state, then resets the
 * percentage text to "0%" and clears the loaded and pro-tip flags.
 */
using UnityEngine;

public class State_loadingUI_init : FSM_GameState
{
	
	
	public override void onActivate()
	{	
		LoadingScreenBehaviour.Instance.fsmScript.changeState<State_loadingUI_showEntrancePortal>();
		LoadingScreenBehaviour.Instance.loadingPercentageText.text = "0%";
		LoadingScreenBehaviour.Instance.isLoaded = false;
		LoadingScreenBehaviour.Instance.proTipIsVisible = false;
	}
	
	public override void onDeactivate()
	{

	}
	
}
