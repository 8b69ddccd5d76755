using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game state entered when the endless level timer runs out. It stops firing, fades the music,
/// covers the screen in smoke and kills every Harry before showing the win menu.
/// </summary>
public class State_GUI_endless_outOfTime : FSM_GameState {

	UIManager_endless uiScript;
	
	 tk2dUISpriteAnimator[] allCeilingSmokeAnims;
	 tk2dUISpriteAnimator[] allBGSmokeAnims;
	
	
	void Awake(){
		uiScript = GameObject.Find("_UIManager_endless").GetComponent<UIManager_endless>();
	}
	
	
	
	public override void onActivate()
	{
		
		//grab all the smoke_animations we need to control//
        GameObject allCeilingSmokes = GameObject.Find("allCeilingSmokes");
        // Passing true includes inactive children, which is needed because the smoke objects are
        // only switched on further down.
        allCeilingSmokeAnims = allCeilingSmokes.GetComponentsInChildren<tk2dUISpriteAnimator>(true);
		
		GameObject allBGSmokes = GameObject.Find("allBGSmokes");
        allBGSmokeAnims = allBGSmokes.GetComponentsInChildren<tk2dUISpriteAnimator>(true);
		print("allBGSmokeAnims.Length is " + allBGSmokeAnims.Length);
		
		
		//if they shot at a portal//
        foreach (HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts)
        {
            // The trigger is released before firing is blocked so that a shot already held down
            // ends cleanly.
            harryCtrlScript.inputScript.callFireTriggerIsUp();
            harryCtrlScript.inputScript.canFire = false;
        }
		
		
		
		StartCoroutine(SoundManager.Instance.fadeSound(LevelManager.Instance.currentBGMusic, LevelManager.Instance.currentBGMusic.volume, 4.0f, 0.0f, LevelManager.Instance.currentBGMusic.volume, SoundManager.fadeTypes.fadeOut, false, false));
		
		
		//turn on the ceiling smoke screen elements right away//
        foreach (tk2dUISpriteAnimator sprite in allCeilingSmokeAnims)
        {
            // Alpha is set before activation so the ceiling smoke appears at the shared
            // transparency at once instead of fading in.
            sprite.Sprite.color = new Color(sprite.Sprite.color.r, sprite.Sprite.color.g, sprite.Sprite.color.b, UIManager.Instance.smokeTransparency);
			sprite.gameObject.SetActive(true);
        }
        SoundManager.Instance.playSoundSFX(LevelManager.Instance.audioDecontaminationSmoke, false, 0.0f, Vector3.zero);


		//turn on bg smoke elements with sound slowly//
		StartCoroutine(showBGSmoke());
		
		//make sure harry is definately dead since it will take a couple seconds for the smoke to hit harry//
		foreach(HarryController harryCtrlScript in LevelManager.Instance.allHarryCtrlScripts){
			harryCtrlScript.updateHarryHealth(-100.0f, false, null, null);
		}
		

	}
	
	
	public override void onDeactivate(){
		
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	IEnumerator showBGSmoke(){
		//stop time and other shit//
		UIManager.Instance.levelTimeHasFinished = true;
		
        UIManager.Instance.callDestroyAllEvent();
        LevelManager.Instance.harryCtrlScript.updateHarryHealth(-100.0f, false, null, null);
		
		
		
		
		//fade in the sprites//
		SpriteHelper.turnOffAlphasOfSprites(allBGSmokeAnims);
		// Alphas are zeroed first so the fade starts from fully transparent, and this line waits
		// until the fade-in is done.
		yield return StartCoroutine(SpriteHelper.fadeAllAlphasTo(allBGSmokeAnims, 0.0f, UIManager.Instance.smokeTransparency, UIManager.Instance.smokeBGFadeInTime));
		
		//wait a couple seconds//
        yield return new WaitForSeconds(2.0f);
		// This is not yielded, so the smoke hold and fade-out run while the win menu waits.
		StartCoroutine(uiScript.callWinMenuAfter(null));//will show at a later time, waiting until smoke is back out of the way
		
		
		//wait a couple seconds//
		yield return new WaitForSeconds(UIManager.Instance.smokeBGHoldFor);
		yield return StartCoroutine(SpriteHelper.fadeAllAlphasTo(allBGSmokeAnims, UIManager.Instance.smokeTransparency, 0.0f, UIManager.Instance.smokeBGFadeOutTime));
	}
	
	
	

}
