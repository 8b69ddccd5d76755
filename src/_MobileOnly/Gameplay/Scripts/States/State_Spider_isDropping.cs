/*
 * Makes a killed spider fall and tumble until its drop collider lands it and switches it to
 * squashed. onActivate calls extra waves by game mode, picks a random spin direction, releases any
 * caught scientist into its own dropping state, removes the tongue, disables the collider and
 * stops the pull-up sound. Each physics step spins the spider and applies growing gravity.
 */
using UnityEngine;

public class State_Spider_isDropping : FSM_GameState
{
	private EnemyMain_Settings_Spider mainScript;
	private EnemyMain_Move_Spider moveScript;
	private int randRotDir = 1;
	
	//---------- INITIALIZATION ---------------
	
	void Awake ()
	{
		mainScript = transform.parent.parent.GetComponent<EnemyMain_Settings_Spider> ();
		moveScript = transform.parent.parent.GetComponent<EnemyMain_Move_Spider> ();
	}
	
	void FixedUpdate(){
		mainScript.transform.Rotate (Vector3.right, 50.0f*Time.fixedDeltaTime*randRotDir);
		applyGravity ();
	}

	public override void onActivate(){
		mainScript.isInvincible=true;
		if(GameManager.Instance.currentGameMode==GameManager.gameMode.arcade){
			mainScript.callExtraWaves(0);
		}else{
			mainScript.callExtraWavesEndless();
		}

		// Integer Random.Range excludes 2, so 0 and 1 each come half the time and 0 reverses the
		// spin.
		int randDir = Random.Range (0, 2);
		if (randDir == 0) {
			randRotDir=-1;
		}
		mainScript.slimeChomp.gameObject.SetActive (false);
		mainScript.isDead = true;
		if (mainScript.caughtScientist != null) {
			mainScript.caughtScientist.transform.parent = null;
			mainScript.caughtScientist.fsmManager.changeState<State_Scientist_isDropping>();
			mainScript.deleteTongue ();
		}
		mainScript.colliderObj.GetComponent<Collider>().enabled=false;
		mainScript.setAnimState (EnemyMain_Settings_Spider.animStates.isDying);
		mainScript.animator.Sprite.color = new Color(0.0f,0.0f,0.0f,1.0f);
		if(mainScript.currentPullUpSound!=null){
			SoundManager.Instance.despawnSound (mainScript.currentPullUpSound,"soundsSFX");
			mainScript.currentPullUpSound = null;
		}
		
	}

	public override void onDeactivate(){
		//not used
	}

	private void applyGravity(){
		// Gravity itself grows each step: with gravity 10 and multiplier 1.02, speed drops by
		// 10.2, then 10.404, so the fall speeds up faster than under constant gravity.
		moveScript.currentDroppingGravity *= mainScript.droppingSpeedMult;
		moveScript.currentYSpeed-=moveScript.currentDroppingGravity;
		moveScript.transform.position = new Vector3(moveScript.transform.position.x,moveScript.transform.position.y+ moveScript.currentYSpeed*Time.fixedDeltaTime, moveScript.transform.position.z);
	}

	
	//--------------------------------------------
}
