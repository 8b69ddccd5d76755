/*
 * Wall switch that blinks while toggling and then turns a wall on or off, with looping idle sound
 * while on. turnOn and turnOff run blinkSwitch, which changes currentState and calls updateStates
 * at the end. updateStates is the one place that shows or hides the wall and starts or stops the
 * idle loop. The player trigger overrides this: entering it turns the wall off, staying in it
 * blocks turning on, and leaving it turns the wall on if the last switch request was "on".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WallSwitchBehaviour : MonoBehaviour {

    public enum switchState { isOn, isOff }
    public switchState currentState;

	public AudioSource turnOnSFX;
	public AudioSource idleSFX;
	public AudioSource turnOffSFX;

	public GameObject wallObj;
	public GameObject wallSpriteObj;
	public GameObject activeStateObj;
	public GameObject inActiveStateObj;

	/// <summary>
	/// Holds the last finished blink request, true for on, so OnTriggerExit knows whether to
	/// restore the wall.
	/// </summary>
	private bool animTriggerIsOn;
	/// <summary>
	/// Set false every physics step while the player is inside the trigger and true again on exit.
	/// It stops the wall from appearing on top of the player.
	/// </summary>
	private bool canTurnOnWall = true;

	// sfx
	private AudioSource currentIdleSound;

	// settings
	public float blinkDuration = 2;

	private void Awake(){
	}

	private void Start(){
		// Sets up the visuals from the state chosen in the inspector. The idle loop starts only in
		// the on state.
		if(currentState == switchState.isOn){

			wallObj.SetActive(true);
			inActiveStateObj.SetActive(false);
			activeStateObj.SetActive(true);
			wallSpriteObj.SetActive(true);

			currentIdleSound = SoundManager.Instance.playSoundSFX(idleSFX, true);
		}

		if(currentState == switchState.isOff){
			
			wallObj.SetActive(false);
			inActiveStateObj.SetActive(true);
			activeStateObj.SetActive(false);
			wallSpriteObj.SetActive(false);
		}
	}

	public void updateStates(){
		if(currentState == switchState.isOn){

			if(currentIdleSound == null){
				currentIdleSound = SoundManager.Instance.playSoundSFX(idleSFX, true);
			}

			wallObj.SetActive(true);
			wallSpriteObj.SetActive(true);

		}else{

			// The turn-off sound plays whenever this branch runs, including when the player walks
			// into an active wall.
			SoundManager.Instance.playSoundSFX(turnOffSFX, false);

			if(currentIdleSound != null){
				SoundManager.Instance.despawnSound(currentIdleSound, "soundsSFX");
				currentIdleSound = null;
			}

			wallObj.SetActive(false);
			wallSpriteObj.SetActive(false);
		}
	}
	
	public void turnOff(){
		print("ANIM: TURN OFF");
		StartCoroutine(blinkSwitch(blinkDuration, 0.2f, 0.01f, false));
	}

	public void turnOn(){
		print("ANIM: TURN ON");
		// The turn-on sound waits 0.3 s, while the blink runs from the start.
		StartCoroutine(playOnSoundAfter());
		StartCoroutine(blinkSwitch(blinkDuration, 0.2f, 0.01f, true));
	}

	private IEnumerator playOnSoundAfter(){
		yield return new WaitForSeconds(0.3f);

		SoundManager.Instance.playSoundSFX(turnOnSFX, false);

		if(currentIdleSound == null){
			currentIdleSound = SoundManager.Instance.playSoundSFX(idleSFX, true);
		}
	}
	
	/// <summary>
	/// Toggles the switch visuals on an interval that lerps from startRate to endRate over
	/// duration. With 2 s, 0.2 and 0.01, the interval is 0.105 s at the 1 s mark. currentBlinkTime
	/// goes up by the interval and not to Time.time, and at most one toggle happens per frame. The
	/// first toggle shows the inactive sprite.
	/// </summary>
	private IEnumerator blinkSwitch(float duration, float startRate, float endRate, bool turnOn){
		
		float startTime = Time.time;
		float currentTime = startTime;
		
		float currentBlinkTime = Time.time;
		float currentBlinkRate = 0;
		
		bool blinkIsOn = false;
		
		while(Time.time < startTime + duration){
			
			currentTime = (Time.time - startTime) / duration;
			currentBlinkRate = Mathf.Lerp(startRate, endRate, currentTime);
			
			if(Time.time > currentBlinkTime + currentBlinkRate){
				
				if(blinkIsOn){
					blinkIsOn = false;
					turnSwitchOn();
				}else{
					blinkIsOn = true;
					turnSwitchOff();
				}
				
				currentBlinkTime += currentBlinkRate;
			}
			
			yield return new WaitForEndOfFrame();
		}

		if(turnOn){
			animTriggerIsOn = true;
			// When the player is in the trigger the wall stays off here, and OnTriggerExit turns
			// it on later because animTriggerIsOn is now true.
			if(canTurnOnWall){
				currentState = switchState.isOn;
				updateStates();
			}
			// The final sprite is set after the blinking, so it does not depend on which toggle
			// the loop ended on.
			turnSwitchOn();
			
		}else{
			animTriggerIsOn = false;
			currentState = switchState.isOff;
			updateStates();

			turnSwitchOff();
		}
	}
	
	
	private void turnSwitchOn(){
		
		activeStateObj.SetActive(true);
		inActiveStateObj.SetActive(false);
	}
	
	private void turnSwitchOff(){
		
		activeStateObj.SetActive(false);
		inActiveStateObj.SetActive(true);
	}

	private void OnTriggerEnter(Collider coll){
		if(coll.tag == "Player"){
			// Touching an active wall turns it off right away, but animTriggerIsOn is left
			// unchanged so the wall can come back on exit.
			if(currentState == switchState.isOn){
				currentState = switchState.isOff;
				updateStates();
			}
		}
	}

	private void OnTriggerStay(Collider coll){
		if(coll.tag == "Player"){
			canTurnOnWall = false;
		}
	}

	private void OnTriggerExit(Collider coll){
		if(coll.tag == "Player"){

			print("TRIGGER EXIT: player exited switch");
			canTurnOnWall = true;

			if(animTriggerIsOn && currentState == switchState.isOff){
				print("TRIGGER EXIT: now trying to turn on switch");
				currentState = switchState.isOn;
				updateStates();
			}
		}
	}


	
}
