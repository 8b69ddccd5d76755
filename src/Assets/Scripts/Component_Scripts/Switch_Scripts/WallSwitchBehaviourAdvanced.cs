/*
 * Holds the settings and shared state for a wall switch whose behaviour lives in FSM states.
 * turnOn, turnOff and the player's trigger events choose which state to change to, and the states
 * read the fields here and run the two blink coroutines. animTriggerIsOn decides whether a wall
 * that went off comes back, and currentIdleSFX is shared so only one idle loop plays.
 */
using UnityEngine;
using System.Collections;

public class WallSwitchBehaviourAdvanced : MonoBehaviour {

	public FSM_StateManager fsmScript;
	public tk2dSpriteAnimator wallAnim;
	public tk2dSpriteAnimator floorAnim;
	public tk2dSpriteAnimator arrowsAnim;
	public AudioSource idleSFX;
	public AudioSource onSFX;
	public AudioSource offSFX;
	public float wallDownTime = 2;
	public float onOffBlinkDuration = 1;
	public float slowBlinkRate = 0.2f;
	public float fastBlinkRate = 0.01f;
	public float wallAlphaBlink = 0.7f;
		
	[HideInInspector] public bool animTriggerIsOn;
	[HideInInspector] public AudioSource currentIdleSFX;
	public bool harryIsOnPlatform;
	
	private void Start()
	{
		fsmScript.enabled = true;
	}
	
	public void turnOff()
	{
		animTriggerIsOn = false;
		// An inactive wall is already off, and a shut-down already started by the player is left
		// running rather than restarted as one without the player.
		if(wallAnim.gameObject.activeSelf && fsmScript.currentState.GetType() != typeof(state_wall_isGoingOffWithHarry))
		{
			fsmScript.changeState<state_wall_isGoingOffNoHarry>();
		}
	}
	
	public void turnOn()
	{
		animTriggerIsOn = true;
		// Unlike turnOff, this restarts the going-on sequence whatever the current state is.
		fsmScript.changeState<state_wall_isGoingOnNoHarry>();
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag == "Player")
		{
			harryIsOnPlatform = true;
			// No new shut-down starts if one without the player is already under way or the wall
			// is hidden; the arrows show while the player stands on the switch.
			if(fsmScript.currentState.GetType() != typeof(state_wall_isGoingOffNoHarry) && wallAnim.gameObject.activeSelf)
			{
				arrowsAnim.gameObject.SetActive(true);
				fsmScript.changeState<state_wall_isGoingOffWithHarry>();
			}
		}
	}
	
	void OnTriggerStay(Collider coll)
	{
		if(coll.tag == "Player")
		{
			harryIsOnPlatform = true;
			// Stay also requires the isOn state, so a player still standing here when the wall
			// comes back triggers a new shut-down, while a transition already in progress isn't
			// restarted.
			if(fsmScript.currentState.GetType() != typeof(state_wall_isGoingOffNoHarry) && wallAnim.gameObject.activeSelf && fsmScript.currentState.GetType() == typeof(state_wall_isOn))
			{
				arrowsAnim.gameObject.SetActive(true);
				fsmScript.changeState<state_wall_isGoingOffWithHarry>();
			}
		}
	}
	
	void OnTriggerExit(Collider coll)
	{
		if(coll.tag == "Player")
		{
			harryIsOnPlatform = false;
			// Leaving during a shut-down started by the player cancels it; the state change runs
			// that state's onDeactivate, which stops the blink coroutines it started.
			if(fsmScript.currentState.GetType() == typeof(state_wall_isGoingOffWithHarry))
			{
				arrowsAnim.gameObject.SetActive(false);
				fsmScript.changeState<state_wall_isOn>();
				StopAllCoroutines();
			}
		}
	}
	
	/// <summary>
	/// Alternates floorAnim between onClip and offClip for duration seconds, switching to onClip
	/// first. The gap between toggles is lerped from startRate to endRate, so the blinking speeds
	/// up; with 1, 0.2 and 0.01 the gap at half time is 0.105 s.
	/// </summary>
	public IEnumerator blinkSwitch(float duration, float startRate, float endRate, string offClip, string onClip)
	{
		float startTime = Time.time; // Time.time contains current frame time, so remember starting point
		float currentTime = startTime; // used for scaling (0 to 1) for the playtime
		float currentBlinkTime = Time.time; // stores the time of the last blink
		float currentBlinkRate = 0; // stores the current Rate
		bool blinkIsOn = false;
		
		while(Time.time < startTime + duration)
		{
			currentTime = (Time.time - startTime) / duration;
			if(Time.time > (currentBlinkTime + currentBlinkRate))
			{
				if(blinkIsOn)
				{
					blinkIsOn = false;
					SpriteHelper.playClip(floorAnim, offClip);
				}
				else
				{
					blinkIsOn = true;
					SpriteHelper.playClip(floorAnim, onClip);
				}
				// The last blink time advances by the rate instead of jumping to now, so toggles
				// that fall behind are caught up, one per frame.
				currentBlinkTime += currentBlinkRate;
			}
			// Lerp blink rate from startRate to endRate
			currentBlinkRate = Mathf.Lerp(startRate, endRate, currentTime);
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Uses the same timing as blinkSwitch, but toggles the wall sprite's alpha between
	/// wallAlphaBlink and 1 while keeping its RGB.
	/// </summary>
	public IEnumerator blinkWall(float duration, float startRate, float endRate)
	{
		float startTime = Time.time; // Time.time contains current frame time, so remember starting point
		float currentTime = startTime; // used for scaling (0 to 1) for the playtime
		float currentBlinkTime = Time.time; // stores the time of the last blink
		float currentBlinkRate = 0; // stores the current Rate
		bool blinkIsOn = false;
		while(Time.time < startTime + duration)
		{
			currentTime = (Time.time - startTime) / duration;
			if(Time.time > (currentBlinkTime + currentBlinkRate))
			{
				if(blinkIsOn)
				{
					blinkIsOn = false;
					wallAnim.Sprite.color = new Color(wallAnim.Sprite.color.r, wallAnim.Sprite.color.g, wallAnim.Sprite.color.b, wallAlphaBlink);
				}
				else
				{
					blinkIsOn = true;
					wallAnim.Sprite.color = new Color(wallAnim.Sprite.color.r, wallAnim.Sprite.color.g, wallAnim.Sprite.color.b, 1);
				}
				currentBlinkTime += currentBlinkRate;
			}
			
			// Lerp blink rate from startRate to endRate
			currentBlinkRate = Mathf.Lerp(startRate, endRate, currentTime);
			yield return new WaitForEndOfFrame();
		}
	}
}
