/*
 * Holds a laser spitter while the level freeze is on and restores it when freeze ends. Entering
 * swaps to the freeze sprite, stops the enemy's coroutines and halves its energy after saving the
 * old value; each frame it checks the freeze flag, and once cleared it spawns the unfreeze effect,
 * restores the saved energy and returns to the state kept in unFrozenState.
 */
using UnityEngine;

public class State_LaserSpitter_frozen : FSM_GameState
{
	private FSM_StateManager fsmManager;
    private EnemyMain_Settings_LaserSpitter baseScript;
	
	
	void Awake ()
	{
		fsmManager = transform.parent.GetComponent<FSM_StateManager> ();	
		baseScript = transform.parent.parent.GetComponent<EnemyMain_Settings_LaserSpitter> ();
	}

	void Update (){
		if (!LevelManager.Instance.freezeIsOn) {
			PathologicalGames.PoolManager.Pools ["effects"].Spawn (baseScript.unFreezeHitTrans, baseScript.animator.transform.position, new Quaternion (0.0f, 0.0f, 0.0f, 0.0f));
			baseScript.currentEnergyLevel = baseScript.energyLevelBeforeFreeze;
			if(baseScript.unFrozenState.GetType()==typeof(State_LaserSpitter_FollowHarry)){
				fsmManager.changeState<State_LaserSpitter_FollowHarry>();
			}
			if(baseScript.unFrozenState.GetType()==typeof(State_LaserSpitter_moveInFromPortal)){
				fsmManager.changeState<State_LaserSpitter_moveInFromPortal>();
			}
			if(baseScript.unFrozenState.GetType()==typeof(State_LaserSpitter_AttackHarry)){
				// An interrupted attack resumes by following rather than attacking.
				fsmManager.changeState<State_LaserSpitter_FollowHarry>();
			}
			baseScript.hadBeenFrozen = false;
			
		}
	}


	public override void onActivate(){
		baseScript.StopAllCoroutines ();
		baseScript.moveScript.hoverAnimClip.enabled=false;
		baseScript.colliderObj.SetActive(true);
		baseScript.colliderObj.GetComponent<Collider>().enabled=true;
		baseScript.animator.gameObject.SetActive(false);
		baseScript.freezeAnimator.Sprite.scale= baseScript.animator.Sprite.scale;
		baseScript.freezeAnimator.gameObject.SetActive(true);
		baseScript.energyLevelBeforeFreeze = baseScript.currentEnergyLevel;
		// Example: 40 energy becomes 20 while frozen, so half the damage kills it; if it survives,
		// unfreezing sets it back to 40 whatever it took.
		baseScript.currentEnergyLevel = baseScript.currentEnergyLevel / 2.0f;
		baseScript.spawnScript.gameObject.SetActive (false);
	}
	
	public override void onDeactivate(){
		baseScript.freezeAnimator.gameObject.SetActive(false);
		baseScript.moveScript.hoverAnimClip.enabled=true;
		baseScript.animator.gameObject.SetActive(true);
		
	}





}
