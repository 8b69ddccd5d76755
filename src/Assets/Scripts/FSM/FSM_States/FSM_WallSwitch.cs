/*
 * Defines the wall switch's states. Each state sits on a child of the FSM_StateManager object,
 * which is a child of the WallSwitchBehaviourAdvanced object, hence the parent and parent.parent
 * lookups in Awake. The cycle runs from init to isOn, then to a going-off state, with or without
 * the player, that blinks the switch and wall and ends in isOff. isOff hides the wall and, after
 * wallDownTime, goes through isGoingOnNoHarry back to isOn if animTriggerIsOn is still set. Timed
 * states stop their coroutines on leaving, which cancels any pending change.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class state_wall_init : FSM_GameState
{
	private FSM_StateManager fsmScript;
	
	private void Awake()
	{
		fsmScript = transform.parent.GetComponent<FSM_StateManager>();
	}
	
	public override void onActivate()
	{
		// init only forwards to isOn, so the on-state's setup is the first that runs.
		fsmScript.changeState<state_wall_isOn>();
	}
	public override void onDeactivate(){}
}

public class state_wall_isOn : FSM_GameState
{
	private WallSwitchBehaviourAdvanced baseScript;
	
	private void Awake()
	{	
		baseScript = transform.parent.parent.GetComponent<WallSwitchBehaviourAdvanced>();
	}
	
	public override void onActivate()
	{
		// The idle loop starts only if none is playing, so re-entering isOn doesn't stack loops;
		// isOff clears this reference when it despawns the sound.
		if(baseScript.currentIdleSFX == null)
		{
			baseScript.currentIdleSFX = SoundManager.Instance.playSoundSFX(baseScript.idleSFX, true, 0.0f, baseScript.transform.position);
		}
		// The wall is reactivated because isOff deactivates it.
		baseScript.wallAnim.gameObject.SetActive(true);
		SpriteHelper.playClip(baseScript.wallAnim, "Divider_Beam");
		SpriteHelper.playClip(baseScript.floorAnim, "Divider_FloorAttachment_WallUp");
	}
	
	public override void onDeactivate()
	{
		
	}
}

public class state_wall_isGoingOffNoHarry : FSM_GameState
{
	private FSM_StateManager fsmScript;
	private WallSwitchBehaviourAdvanced baseScript;
	
	private void Awake()
	{
		fsmScript = transform.parent.GetComponent<FSM_StateManager>();
		baseScript = transform.parent.parent.GetComponent<WallSwitchBehaviourAdvanced>();
	}
	
	public override void onActivate()
	{
		StartCoroutine(turnOffWall());
	}
	
	public override void onDeactivate()
	{
		StopAllCoroutines();
	}
	
	private IEnumerator turnOffWall()
	{
		// The floor blink is started without waiting while the wall blink is awaited. Both use the
		// same duration, so they end together before the change to isOff. Both run on this state
		// component, so onDeactivate stops both.
		StartCoroutine(baseScript.blinkSwitch(baseScript.onOffBlinkDuration, baseScript.slowBlinkRate, baseScript.fastBlinkRate, "Divider_FloorAttachment_Inactive", "Divider_FloorAttachment_WallUp"));
		yield return StartCoroutine(baseScript.blinkWall(baseScript.onOffBlinkDuration, baseScript.slowBlinkRate, baseScript.fastBlinkRate));
		fsmScript.changeState<state_wall_isOff>();
	}
}

public class state_wall_isOff : FSM_GameState
{
	private FSM_StateManager fsmScript;
	private WallSwitchBehaviourAdvanced baseScript;
	
	private void Awake()
	{
		fsmScript = transform.parent.GetComponent<FSM_StateManager>();
		baseScript = transform.parent.parent.GetComponent<WallSwitchBehaviourAdvanced>();
	}
	
	public override void onActivate()
	{
		// The idle loop is despawned and its reference cleared, so the next isOn starts a fresh
		// loop.
		SoundManager.Instance.playSoundSFX(baseScript.offSFX, false, 0.0f, baseScript.transform.position);
		if(baseScript.currentIdleSFX != null)
		{
			SoundManager.Instance.despawnSound(baseScript.currentIdleSFX, "soundsSFX");
			baseScript.currentIdleSFX = null;
		}
		baseScript.arrowsAnim.gameObject.SetActive(false);
		baseScript.wallAnim.gameObject.SetActive(false);
		SpriteHelper.playClip(baseScript.floorAnim, "Divider_FloorAttachment_Inactive");
		StartCoroutine(turnOnAfter());
	}
	
	public override void onDeactivate()
	{
		StopAllCoroutines();
	}
	
	private IEnumerator turnOnAfter()
	{
		yield return new WaitForSeconds(baseScript.wallDownTime);
		// If turnOff cleared the flag meanwhile, the wall stays off until turnOn changes state
		// directly.
		if(baseScript.animTriggerIsOn)
		{
			fsmScript.changeState<state_wall_isGoingOnNoHarry>();
		}
	}
}

public class state_wall_isGoingOffWithHarry : FSM_GameState
{
	private FSM_StateManager fsmScript;
	private WallSwitchBehaviourAdvanced baseScript;
	
	private void Awake()
	{
		fsmScript = transform.parent.GetComponent<FSM_StateManager>();
		baseScript = transform.parent.parent.GetComponent<WallSwitchBehaviourAdvanced>();
	}

	public override void onActivate()
	{
		StartCoroutine(turnOffWall());
	}

	public override void onDeactivate()
	{
		StopAllCoroutines();
	}

	private IEnumerator turnOffWall()
	{
		// Same sequence as isGoingOffNoHarry, but the floor blinks between the two active clips
		// instead of inactive and wall-up.
		StartCoroutine(baseScript.blinkSwitch(baseScript.onOffBlinkDuration, baseScript.slowBlinkRate, baseScript.fastBlinkRate, "Divider_FloorAttachment_Active_2", "Divider_FloorAttachment_Active"));
		yield return StartCoroutine(baseScript.blinkWall(baseScript.onOffBlinkDuration, baseScript.slowBlinkRate, baseScript.fastBlinkRate));
		fsmScript.changeState<state_wall_isOff>();
	}
}

public class state_wall_isGoingOnNoHarry : FSM_GameState
{
	private FSM_StateManager fsmScript;
	private WallSwitchBehaviourAdvanced baseScript;
	
	private void Awake()
	{
		fsmScript = transform.parent.GetComponent<FSM_StateManager>();
		baseScript = transform.parent.parent.GetComponent<WallSwitchBehaviourAdvanced>();
	}
	
	public override void onActivate()
	{
		SoundManager.Instance.playSoundSFX(baseScript.onSFX, false, 0.0f, baseScript.transform.position);
		StartCoroutine(turnOnWall());
	}
	
	public override void onDeactivate()
	{
		StopAllCoroutines();
	}
	
	private IEnumerator turnOnWall()
	{
		// Only the floor blinks while coming back on; the wall appears when isOn activates it.
		yield return StartCoroutine(baseScript.blinkSwitch(baseScript.onOffBlinkDuration, baseScript.slowBlinkRate, baseScript.fastBlinkRate, "Divider_FloorAttachment_Inactive", "Divider_FloorAttachment_WallUp"));
		fsmScript.changeState<state_wall_isOn>();
	}
}

public class state_wall_isGoingOnWithHarry : FSM_GameState
{
	public override void onActivate(){}
	public override void onDeactivate()
	{
		StopAllCoroutines();
	}
}
