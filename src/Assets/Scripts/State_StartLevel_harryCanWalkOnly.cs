/*
 * First start-level step, in which Harry can only walk. Entering disables the camera shake
 * animation, switches Harry's state machine object on, blocks firing and, after 1.5 seconds, shows
 * the movement controls.
 */
using UnityEngine;
using System.Collections;

public class State_StartLevel_harryCanWalkOnly : FSM_GameState
{
	//private
	private StartLevelStateManager 						baseScript; 
	private CameraBehaviour 							camBehaveScript;

	private float 										origSmoothTime;
	private float 										slowSmoothTime = 2.5f;
	
	void Awake () 
	{
		
		baseScript 								= transform.parent.parent.GetComponent<StartLevelStateManager>();
		// Camera.main must carry CameraBehaviour, or camBehaveScript stays null and onActivate
		// throws when it reads smoothTime.
		camBehaveScript							= Camera.main.GetComponent<CameraBehaviour>();
	
	}

	public override void onActivate()
	{
		origSmoothTime								= camBehaveScript.smoothTime;

		
	//disable the camShake Anim
		baseScript.camShakeAnim.enabled				= false;

		// Scripts on an inactive GameObject do not run their Update, so switching this object on
		// lets Harry's states respond.
		LevelManager.Instance.harryCtrlScript.fsmManager.gameObject.SetActive(true);
	
		// Firing stays off until the weapon step sets canFire again.
		LevelManager.Instance.harryCtrlScript.inputScript.canFire		= false;

		StartCoroutine(showMovementControls());

	}

	#region movement tutorial

	IEnumerator fadeCamSmoothTime()
	{
		camBehaveScript.smoothTime	= slowSmoothTime;
		float lerpValue				= 0f;

		while(camBehaveScript.smoothTime > origSmoothTime)
		{	
			lerpValue					+= Time.deltaTime/5f;
			camBehaveScript.smoothTime	= Mathf.Lerp(slowSmoothTime, origSmoothTime, lerpValue);

			yield return new WaitForEndOfFrame();	
		}

		camBehaveScript.smoothTime	= origSmoothTime;
	}

	#endregion

	IEnumerator showMovementControls()
	{
		yield return new WaitForSeconds(1.5f);

		LevelManager.Instance.activateMovementControls(true);


	}

	public override void onDeactivate()
	{

	}

}
