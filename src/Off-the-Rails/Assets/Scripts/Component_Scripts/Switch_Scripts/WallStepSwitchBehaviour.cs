/*
 * Runs a step switch with coroutines instead of states. When the player enters while the wall is
 * up, the switch blinks faster and faster for switchWaitTime, the wall drops for switchOffTime,
 * and a second blink raises it again. If the player leaves while the wall is up, the sequence is
 * cancelled and wall and switch go straight back on.
 */
using UnityEngine;
using System.Collections;


public class WallStepSwitchBehaviour : MonoBehaviour {

	public GameObject wallObj;
	public GameObject wallSpriteObj;

	public GameObject activeStateObj;
	public GameObject inActiveStateObj;

	public float switchWaitTime = 1f;
	public float switchOffTime = 2f;

	private tk2dSprite wallSprite;
	private AudioSource currentIdleSound;

	private void OnTriggerEnter(Collider coll)
	{
		if(coll.tag == "Player" && wallObj.activeSelf)
		{
			StartCoroutine(turnWallOffAndOn());
		}
	}

	private void OnTriggerExit(Collider coll)
	{
		// This acts only while the wall is up; during the off stretch wallObj is inactive, so
		// leaving doesn't cancel the timed return.
		if(coll.tag == "Player" && wallObj.activeSelf)
		{
			StopAllCoroutines();
			turnWallOn();
			turnSwitchOn();
		}
	}

	private IEnumerator turnWallOffAndOn()
	{
		yield return StartCoroutine(blinkSwitch(switchWaitTime, 0.2f, 0.01f, false));
		yield return new WaitForSeconds(switchOffTime);
		yield return StartCoroutine(blinkSwitch(switchWaitTime, 0.2f, 0.01f, true));
	}

	private IEnumerator blinkSwitch(float duration, float startRate, float endRate, bool turnOn)
	{
		float startTime = Time.time; // Time.time contains current frame time, so remember starting point
		float currentTime = startTime; // used for scaling (0 to 1) for the playtime
		float currentBlinkTime = Time.time; // stores the time of the last blink
		float currentBlinkRate = 0; // stores the current Rate
		bool blinkIsOn = false;

		while(Time.time < startTime + duration)
		{
			currentTime = (Time.time - startTime) / duration;
			// Lerp blink rate from startRate to endRate
			currentBlinkRate = Mathf.Lerp(startRate, endRate, currentTime);
			if(Time.time > (currentBlinkTime + currentBlinkRate))
			{
				if(blinkIsOn)
				{
					blinkIsOn = false;
					turnSwitchOn();
				}
				else
				{
					blinkIsOn = true;
					turnSwitchOff();
				}
				currentBlinkTime += currentBlinkRate;
			}
			yield return new WaitForEndOfFrame();
		}
		// The end state is forced here, so the final look doesn't depend on how many toggles
		// happened during the blink.
		if(turnOn)
		{
			turnWallOn();
			turnSwitchOn();
		}
		else
		{
			turnWallOff();
			turnSwitchOff();
		}
	}

	private void turnWallOn()
	{
		wallObj.SetActive(true);
		wallSpriteObj.SetActive(true);
	}

	private void turnWallOff()
	{
		wallObj.SetActive(false);
		wallSpriteObj.SetActive(false);
	}

	private void turnSwitchOn()
	{
		activeStateObj.SetActive(true);
		inActiveStateObj.SetActive(false);
	}

	private void turnSwitchOff()
	{
		activeStateObj.SetActive(false);
		inActiveStateObj.SetActive(true);
	}
}
