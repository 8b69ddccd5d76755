/*
 * Plays an end-of-round cheer. A flash sprite grows and then hides, a cheer sound plays, and every
 * player controller is made invincible and stripped of its speed-up, freeze idle sound, gatling
 * gun and railgun. The UI manager is looked up by object name in Awake, so it must exist in the
 * scene before this state runs.
 */
using System.Collections;
using UnityEngine;

public class State_GUI_endless_showingCheering : FSM_GameState
{
	UIManager_endless uiScript;
	
	void Awake()
	{
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}
	
	public override void onActivate()
	{
		print("NOW showing cheering");
		StartCoroutine(animateCheerFlash());
		
		SoundManager.Instance.playSoundSFX(uiScript.endOfRoundCheerSFX, false, 0f, Vector3.zero);
		
		foreach(HarryController hctr in LevelManager.Instance.allHarryCtrlScripts)
		{
			hctr.harryIsInvincible = true;
			// Stops the controller's running coroutines before the other changes, so none of them
			// can undo those changes later.
			hctr.StopAllCoroutines();
			hctr.turnSpeedUpOFF();
			hctr.deleteFreezeIdleSound();
			//remove gatling gun & railgun
			hctr.triggerScript.gatlingGunElementsObj.SetActive(false);
			hctr.triggerScript.deleteRailGun();
		}
	}
	
	IEnumerator animateCheerFlash()
	{
		uiScript.cheerFlashObj.SetActive(true);
		
		float lerpValue = 0.0f;
		// lerpValue adds deltaTime each frame, so the scale goes from 0.1 to 2.0 over about one
		// second; at 0.5 s the scale is 1.05.
		while(lerpValue < 1.0f)
		{			
			lerpValue += Time.deltaTime;
			float scaleVal = Mathf.Lerp(0.1f, 2.0f, lerpValue);
			uiScript.cheerFlashObj.transform.localScale = new Vector3( scaleVal, scaleVal, scaleVal);
			yield return new WaitForEndOfFrame();
		}
		
		uiScript.cheerFlashObj.SetActive(false);
	}
	
	IEnumerator showUpgradeMenuAfter()
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2.0f));
		//start upgrade menu (show bonus battery and go to shop)
		uiScript.fsmManager.changeState<State_GUI_endless_showingUpgradeMenu>();
	}
	
	public override void onDeactivate()
	{
		
	}
}
