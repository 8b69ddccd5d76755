/*
 * Makes a scientist fall under its own gravity. onActivate sets an upward start speed and a
 * gravity value from LevelManager. Each FixedUpdate, while isDropping is set, multiplies the
 * gravity by marineDropGravityMult and subtracts it from the speed. Once isDropping is cleared
 * elsewhere, it plays the landed clip once and moves to running toward the target when that clip
 * ends.
 */
using UnityEngine;

public class State_Scientist_isDropping : FSM_GameState
{
	FSM_StateManager fsmManager;
	Scientist_Base baseScript;

	float currentYSpeed;
	float currentGravity;
	bool hasLanded;


	public State_Scientist_isDropping()
	{

	}
	
	
	void Awake ()
	{
		baseScript = transform.parent.parent.GetComponent<Scientist_Base>();
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
	}

	
	void FixedUpdate ()
	{
		// droppin anim
		if(baseScript.isDropping == true)
		{
			// Gravity compounds each physics step. For example, gravity 1 with a multiplier of 1.1
			// subtracts 1.1, then 1.21, then 1.331 from the speed, so the fall speeds up faster
			// than linearly.
			currentGravity = currentGravity * LevelManager.Instance.marineDropGravityMult;
			currentYSpeed = currentYSpeed - (currentGravity);
			
			baseScript.transform.position = new Vector3(baseScript.transform.position.x, baseScript.transform.position.y + (currentYSpeed * Time.fixedDeltaTime), baseScript.transform.position.z);
		}
		else if (hasLanded == false)
		{
			// hasLanded makes this branch run once per drop, so the landed clip and its completion
			// handler are set up only once.
			hasLanded = true;
			baseScript.shadowObj.SetActive(true);

			baseScript.setAnimState(Scientist_Base.animStates.isLanded);
			print("isLanded");
			baseScript.mainAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
			{
				print("landed anim finished playing... now switching to run to target");
				fsmManager.changeState<State_Scientist_isRunningToTarget>();
			};
		}
	}
	
	
	public override void onActivate ()
	{
		baseScript.turnOffHelpSigns();

		baseScript.shadowObj.SetActive(false);

		// Cleared again in onDeactivate, so the fall stops as soon as this state is left.
		baseScript.isDropping = true;
		hasLanded = false;

		currentYSpeed = LevelManager.Instance.marineDropLiftUpSpeed;
		currentGravity = LevelManager.Instance.marineDropGravity;
		// anim

		baseScript.transform.rotation = Quaternion.identity;

		baseScript.setAnimState(Scientist_Base.animStates.isDropping);
		baseScript.mainAnimator.Sprite.color = new Color(1,1,1, 1);
	}


	public override void onDeactivate ()
	{
		baseScript.isDropping = false;
	}
}
