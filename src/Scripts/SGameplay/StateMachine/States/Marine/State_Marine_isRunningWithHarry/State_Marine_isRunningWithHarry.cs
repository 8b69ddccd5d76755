/*
 * The marine follows player one and fires. onActivate adds it to player one's
 * allAttachedMarineScripts, plays the run clip and turns on the trigger and collision scripts;
 * onDeactivate undoes each of those. Each frame the sprite turns toward the current velocity.
 * While the marine is behind the player, it moves toward a point behind the player and switches to
 * falling if the ground drops away.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class State_Marine_isRunningWithHarry : FSM_GameState {
	private Marine_Base baseScript;
	private HarryController harryCtrlScript;
	private HarryMovement harryMoveScript;
	private Marine_Trigger triggerScript;
	private Vector3 posNextToHarry;
	/// <summary>
	/// SmoothDamp updates velocity through ref across frames, and updateSpriteDirection reads it.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	private float currentSmoothTime;
	/// <summary>
	/// Chosen once per instance in Start within ±marineDistToHarryRand, so each marine keeps its
	/// own slot beside the player.
	/// </summary>
	private float randPosOffset;
	/// <summary>
	/// Chosen once in [0, marineFollowMaxRandOffset), so marines trail behind by different amounts.
	/// </summary>
	private float randFollowOffset;

	private void Awake(){
		baseScript = transform.parent.parent.GetComponent<Marine_Base>();
		triggerScript = baseScript.gameObject.GetComponent<Marine_Trigger>();
	}

	private void Start(){
		harryCtrlScript = LevelManager.Instance.harryCtrlScript;
		harryMoveScript = LevelManager.Instance.harryMoveScript;
		currentSmoothTime = LevelManager.Instance.marineFollowHarrySoftness;
		randPosOffset = Random.Range(-LevelManager.Instance.marineDistToHarryRand, LevelManager.Instance.marineDistToHarryRand);
		randFollowOffset = Random.Range(0, LevelManager.Instance.marineFollowMaxRandOffset);
	}

	public override void onActivate(){
		baseScript.charCollScript.enabled = true;
		baseScript.setAnimState(Marine_Base.animStates.isRunningWithGun);
		LevelManager.Instance.harryCtrlScript.allAttachedMarineScripts.Add(baseScript);
		// getOffsetMultiplier is called after the list has changed, both here and in onDeactivate.
		baseScript.getOffsetMultiplier();
		baseScript.mainAnimator.Sprite.color = new Color(0, 0, 0, 1);
		triggerScript.enabled = true;
	}

	public override void onDeactivate(){
		harryCtrlScript.allAttachedMarineScripts.Remove(baseScript);
		baseScript.getOffsetMultiplier();
		triggerScript.enabled = false;
		baseScript.charCollScript.enabled = false;
	}

	//Normal Behaviour
	private void Update(){
		updateSpriteDirection();
		runWithHarry();
		getCurrentVelocity();
		updateSpriteAnimation();
	}

	private void getCurrentVelocity(){
	}

	private void updateSpriteAnimation(){
	}

	private void runWithHarry(){
		// Nothing moves while the marine is in front of the player, and the last velocity stays in
		// place for the facing check.
		if (scientistIsBehindHarry()){
			// dir is the opposite of the player's facing. For example, with the player facing
			// right at x 500, a distance of 80 and randPosOffset 10, the target x is 500 - 80 + 10
			// = 430.
			float dir = harryCtrlScript.currentMainAnimator.Sprite.scale.x * -1;
			float dist = LevelManager.Instance.marineDistToHarry * baseScript.currentOffsetMultiplier;

			// The marine's own y is kept, so following moves it only in x and z, and the ground
			// check below handles drops.
			posNextToHarry = new Vector3(harryCtrlScript.transform.position.x + (dir *dist) + randPosOffset, baseScript.transform.position.y, harryCtrlScript.transform.position.z + 5);
			float currentDist = (posNextToHarry - harryCtrlScript.transform.position).magnitude;
			// getCurrentSmoothTime returns 0, so the smooth time is just randFollowOffset and the
			// value read in Start is overwritten.
			currentSmoothTime = getCurrentSmoothTime(currentDist);
			currentSmoothTime += randFollowOffset;

			baseScript.transform.position = Vector3.SmoothDamp(baseScript.transform.position, posNextToHarry, ref velocity, currentSmoothTime);

			float distToGround = baseScript.getDistToGround();
			// The gap to the ground is compared with the player's collision tolerance, and the
			// current state is checked first so that falling is not entered again.
			if (distToGround > harryMoveScript.charCollScript.collisionTolerance){
				if (baseScript.fsmManager.currentState.GetType() != typeof(State_Marine_isFalling)){
					baseScript.fsmManager.changeState<State_Marine_isFalling>();
				}
			}
		}
	}

	private float getCurrentSmoothTime(float currentDist){
		float newTime = 0;

		return newTime;
	}
	
	private void updateSpriteDirection(){
		// The ±5 dead zone keeps the last facing at low speeds. Marine_Trigger uses this scale to
		// place its bullets.
		if (velocity.x > 5f){
			baseScript.mainAnimator.Sprite.scale = new Vector3(1f, 1f, 1f);
		}
		
		if (velocity.x < -5f){
			baseScript.mainAnimator.Sprite.scale = new Vector3(-1f, 1f, 1f);
		}
	}

	/// <summary>
	/// "Behind" means on the side the player faces away from; a player scale between -0.5 and 0.5
	/// gives false.
	/// </summary>
	private bool scientistIsBehindHarry(){
		bool isBehind = false;

		if (harryCtrlScript.currentMainAnimator.Sprite.scale.x > 0.5f){
			if (baseScript.transform.position.x < harryCtrlScript.transform.position.x){
				isBehind = true;
			}
		}

		if (harryCtrlScript.currentMainAnimator.Sprite.scale.x < -0.5f){
			if (baseScript.transform.position.x > harryCtrlScript.transform.position.x){
				isBehind = true;
			}
		}

		return isBehind;
	}
} //End of class
