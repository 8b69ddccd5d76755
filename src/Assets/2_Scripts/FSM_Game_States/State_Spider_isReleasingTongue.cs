/*
 * Plays the looking clip. When it completes, unless the spider has died meanwhile, it shows the
 * slime chomp, spawns the tongue rope holding the caught scientist, starts the pull-up sound and
 * returns to walking. createTongue places the tongue prefab below the spider and parents the rope
 * start to the spider and the scientist to the rope end. It then puts the scientist into its
 * grabbed state.
 */
using UnityEngine;

public class State_Spider_isReleasingTongue : FSM_GameState
{
	FSM_StateManager fsmManager;
	EnemyMain_Settings_Spider mainScript;


	public State_Spider_isReleasingTongue()
	{

	}


	void Awake ()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager>();
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider>();
	}


	public override void onActivate ()
	{
		mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isLooking);
		mainScript.animator.AnimationCompleted = delegate(tk2dSpriteAnimator A_1, tk2dSpriteAnimationClip A_2)
		{
			// If the spider is dead, the handler does nothing and stays set on the animator.
			if(!mainScript.isDead)
			{
				SteamStats.Instance.scientistHasBeenTouched = true;
				mainScript.slimeChomp.gameObject.SetActive(true);
				mainScript.setAnimState(EnemyMain_Settings_Spider.animStates.isChomping);
				createTongue();
				
				mainScript.currentPullUpSound = SoundManager.Instance.playSoundSFX(mainScript.audioPullupTongue, true, 0, mainScript.transform.position);
				
				fsmManager.changeState<State_Spider_isWalking>();
				mainScript.animator.AnimationCompleted = null;
			}
		};
	}


	public override void onDeactivate ()
	{

	}


	void createTongue ()
	{
		// The tongue spawns 70 units below the spider and 25 units further along z.
		Vector3 pos = new Vector3(mainScript.transform.position.x, mainScript.transform.position.y - 70, mainScript.transform.position.z + 25);
		GameObject obj = Instantiate(mainScript.tongueTransPrefab.gameObject, pos, Quaternion.identity) as GameObject;
		EnemyMain_Tongue_Spider tongue = obj.GetComponent<EnemyMain_Tongue_Spider>();
		mainScript.tongueIsOut = true;
		mainScript.ropeScript = tongue.ropeScript;
		mainScript.tongueScript = tongue;
		tongue.tongueStart.parent = mainScript.transform;
		// The scientist is moved to the spider's x and raised 50 units before being parented to
		// the rope end, so the rope end carries it from then on.
		mainScript.caughtScientist.transform.position = new Vector3(mainScript.transform.position.x, mainScript.caughtScientist.transform.position.y + 50, mainScript.caughtScientist.transform.position.z);
		mainScript.caughtScientist.transform.parent = tongue.tongueEnd;
		mainScript.caughtScientist.fsmManager.changeState<State_Scientist_isGrabbedBySpider>();
	}
}
