/*
 * Runs the level-timeout sequence. It finds the ceiling and background smoke animators by object
 * name, stops every player firing, fades the music, hides the countdown and notification bar, and
 * shows the ceiling smoke at the configured transparency with a smoke sound. showBGSmoke then
 * marks time as finished, raises the destroy-all event, takes 100 health from the main controller,
 * fades the background smoke in, waits 2 s, opens the death menu, holds, and fades the smoke out.
 */
using System.Collections;
using UnityEngine;

public class State_GUI_showingSmoke : FSM_GameState
{
	tk2dUISpriteAnimator[] allCeilingSmokeAnims;
	tk2dUISpriteAnimator[] allBGSmokeAnims;
	
	public override void onActivate()
	{
		GameObject ceilingSmokes = GameObject.Find("allCeilingSmokes");
		// Passing true includes inactive children, so hidden smoke objects are collected too.
		allCeilingSmokeAnims = ceilingSmokes.GetComponentsInChildren<tk2dUISpriteAnimator>(true);
		
		GameObject bgSmokes = GameObject.Find("allBGSmokes");
		allBGSmokeAnims = bgSmokes.GetComponentsInChildren<tk2dUISpriteAnimator>(true);
		print("allBGSmokeAnims.Length is " + allBGSmokeAnims.Length);
		for(int i = 0; i < LevelManager.Instance.allHarryCtrlScripts.Count; i++)
		{
			// Releases the trigger before blocking fire, so a held fire input is ended rather than
			// left active.
			LevelManager.Instance.allHarryCtrlScripts[i].inputScript.callFireTriggerIsUp();
			LevelManager.Instance.allHarryCtrlScripts[i].inputScript.canFire = false;
		}
		
		StartCoroutine(SoundManager.Instance.fadeSound(LevelManager.Instance.currentBGMusic, LevelManager.Instance.currentBGMusic.volume, 4f, 0.0f, LevelManager.Instance.currentBGMusic.volume, SoundManager.fadeTypes.fadeOut, false, false));
		
		UIManager.Instance.countdownTimerText.gameObject.SetActive(false);
		NotificationManager.Instance.notificationBarObj.SetActive(false);
		
		foreach(tk2dUISpriteAnimator anim in allCeilingSmokeAnims)
		{
			// Only alpha changes, to smokeTransparency; each sprite's colour is kept.
			anim.Sprite.color = new Color(anim.Sprite.color.r, anim.Sprite.color.g, anim.Sprite.color.b, UIManager.Instance.smokeTransparency);
			anim.gameObject.SetActive(true);
		}
		
		SoundManager.Instance.playSoundSFX(LevelManager.Instance.audioDecontaminationSmoke, false, 0f, Vector3.zero);
		StartCoroutine(showBGSmoke());
	}
	
	IEnumerator turnOffCeilingSprite(tk2dSpriteAnimator anim)
	{
		anim.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2) 
		{
		    anim.gameObject.SetActive(false);
		    anim.AnimationCompleted = null;
		};
		yield return new WaitForEndOfFrame();
	}
	
	public override void onDeactivate()
	{
		
	}
	
	IEnumerator showBGSmoke()
	{
		UIManager.Instance.levelTimeHasFinished = true;
        UIManager.Instance.callDestroyAllEvent();
		
		// Health is taken only from the main controller, while firing was blocked for every
		// controller.
		LevelManager.Instance.harryCtrlScript.updateHarryHealth(-100f, false, null, null);
		//show smoke on bg
		SpriteHelper.turnOffAlphasOfSprites(allBGSmokeAnims);
		yield return StartCoroutine(SpriteHelper.fadeAllAlphasTo(allBGSmokeAnims, 0.0f, UIManager.Instance.smokeTransparency, UIManager.Instance.smokeBGFadeInTime));
		
		// WaitForSeconds uses scaled game time.
		yield return new WaitForSeconds(2f);
		//YOU FAILED MENU
		UIManager.Instance.callHarryDeathMenu();
		
		yield return new WaitForSeconds(UIManager.Instance.smokeBGHoldFor);
		yield return StartCoroutine(SpriteHelper.fadeAllAlphasTo(allBGSmokeAnims, UIManager.Instance.smokeTransparency, 0.0f, UIManager.Instance.smokeBGFadeOutTime));
	}
}
