/*
 * A singleton that drives the level's notification bar and text mesh. It runs a two-step countdown
 * that sets countDownHasFinished for other scripts. It shows timed wave texts that raise
 * waveTextShown when they hide, and it handles fades and a lasting hurry text. Text is hidden by
 * setting its alpha to 0, not by deactivating the text object. While the hurry text is active,
 * showTextForSeconds does nothing, so countdown steps cannot cover it.
 */
using UnityEngine;
using System.Collections;

public class NotificationManager : MonoBehaviour {
	public GameObject levelMangerObj;
	public GameObject notificationBarObj;
	public GameObject notificationTextObj;
	
	public string[] countDownTexts;
	public AudioSource alarmSound;
	
	public float fadeOutDuration = 1f;
	public float showCountDownTextFor = 1f;
	public float showLevelInfoFor = 2f;
	
	[HideInInspector]
	public bool isFadedOut = true;
	
	public bool waveTextIsActive;
	[HideInInspector]
	public bool countDownHasFinished;
	[HideInInspector]
	public float countDownHasFinishedAt;
	[HideInInspector]
	public bool hurryTextIsActive;
	[HideInInspector]
	public tk2dTextMesh notificationTextObjMesh;
	
	public delegate void NotificationEvent();
	public static event NotificationEvent waveTextShown;
	public static NotificationManager Instance{get; private set;}
	
	void Awake()
	{
		// A second instance destroys its whole GameObject and leaves the first one as Instance.
		if(Instance != null && Instance != this) 
		{ 
			Destroy(this.gameObject); 
			return;
		} 
		Instance = this; 
		
		notificationTextObjMesh = notificationTextObj.GetComponent<tk2dTextMesh>();
		// Starts with the text fully transparent and the bar hidden, so nothing shows until a show
		// method runs.
		notificationTextObjMesh.color = new Color(1,1,1,0);
		notificationBarObj.SetActive(false);
		notificationTextObj.SetActive(true);
	}
	
	public void callCountDownRoutine()
	{
		StartCoroutine(startCountDown());
	}
	
	/// <summary>
	/// countDownTexts must hold at least two entries. Each step waits 0.2 seconds past its display
	/// time, so the text is hidden before the next one is set. The third alarm marks the end and
	/// records the time since level load.
	/// </summary>
	IEnumerator startCountDown()
	{
		SoundManager.Instance.playSoundSFX(alarmSound);
		notificationTextObjMesh.text = countDownTexts[0];
		StartCoroutine(showTextForSeconds(showCountDownTextFor, new Color(1,1,1,1)));
		yield return new WaitForSeconds(showCountDownTextFor + 0.2f);
		SoundManager.Instance.playSoundSFX(alarmSound);
		notificationTextObjMesh.text = countDownTexts[1];
		StartCoroutine(showTextForSeconds(showCountDownTextFor, new Color(1,1,1,1)));
		yield return new WaitForSeconds(showCountDownTextFor + 0.2f);
		SoundManager.Instance.playSoundSFX(alarmSound);
		countDownHasFinishedAt = Time.timeSinceLevelLoad;
		countDownHasFinished = true;
	}
	
	public IEnumerator showWaveTextForSeconds(string waveText, float duration)
	{
		waveTextIsActive = true;
		notificationTextObjMesh.text = waveText;
		notificationTextObjMesh.color = new Color(1,1,1,1);
		notificationBarObj.SetActive(true);
		yield return new WaitForSeconds(duration);
		waveTextIsActive = false;
		notificationTextObjMesh.color = new Color(1,1,1,0);
		notificationBarObj.SetActive(false);
		// waveTextShown is static, so subscribers hear from whichever instance raises it. The null
		// check skips the call when nothing is subscribed.
		if(waveTextShown != null)
		{
			waveTextShown();
		}
	}
	
	public IEnumerator fadeOutText(float duration)
	{	
		isFadedOut = false;
		notificationTextObjMesh.color = new Color(1,1,1,1);
		// stepSize is the step count, duration divided by fixedDeltaTime. For example, duration 1
		// with fixedDeltaTime 0.02 gives 50 steps, each lowering alpha by 0.02. Steps advance once
		// per frame, so the real fade time depends on frame rate.
		float stepSize = 1 / (Time.fixedDeltaTime / duration);
		float counter = 0;
		while(counter < stepSize)
		{
			float currentAlpha = notificationTextObjMesh.color.a;
			notificationTextObjMesh.color = new Color(1,1,1, currentAlpha - (Time.fixedDeltaTime/duration));
			counter ++;
			yield return new WaitForEndOfFrame();
		}
		// Sets alpha to exactly 0 in case the float steps leave a small remainder.
		notificationTextObjMesh.color = new Color(1,1,1,0);
		isFadedOut = true;
	}
	
	public IEnumerator showTextForSeconds(float duration, Color inputColor)
	{
		if(!hurryTextIsActive)
		{
			isFadedOut = false;
			notificationTextObjMesh.color = inputColor;
			notificationBarObj.SetActive(true);
			notificationTextObj.SetActive(true);
			yield return new WaitForSeconds(duration);
			notificationTextObjMesh.color = new Color(1,1,1,0);
			notificationBarObj.SetActive(false);
		}
		else
		{
			yield break;
		}
	}
	
	public void showHurryText()
	{
		hurryTextIsActive = true;
		notificationTextObjMesh.color = new Color(1,0.56f,0,1);
		notificationTextObjMesh.gameObject.SetActive(true);
		notificationBarObj.SetActive(true);
	}
	
	public void hideHurryText()
	{
		// Clearing the flag lets showTextForSeconds show text again.
		hurryTextIsActive = false;
		notificationTextObjMesh.color = new Color(1,1,1,0);
		notificationBarObj.SetActive(false);
	}
	
	public void showText(string inputText)
	{
		notificationTextObjMesh.text = inputText;
		// Unlike the other show methods, this leaves the text half-transparent red with no timer,
		// so it stays until another method hides it.
		notificationTextObjMesh.color = new Color(1,0,0,0.5f);
		notificationBarObj.SetActive(true);
	}
}
