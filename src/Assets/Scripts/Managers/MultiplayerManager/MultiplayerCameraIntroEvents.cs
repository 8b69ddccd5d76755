/*
 * Forwards the first two camera-intro hooks to MultiplayerManager's round-text and fight calls;
 * the later hooks are empty.
 */
using UnityEngine;

public class MultiplayerCameraIntroEvents : MonoBehaviour {

	public void call1stText()
	{
		MultiplayerManager.Instance.callRoundText();
	}

	public void call2ndText()
	{
		MultiplayerManager.Instance.callFight();
	}

	public void call3rdText()
	{
		
	}

	public void call4thText()
	{
	
	}
	
	public void callLastText()
	{
		
	}
}
